using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Common.Objects.CodeLists
{
	/// <summary>
	/// This is the table that contains the ISO Country data.
	/// </summary>
	[LanguageDisplayName("ISO Country")]
	[LanguageDescription("This is the table that contains the ISO Country data.")]
	public class OfflineISOCountry : ICodeListObject
	{
		private string _id;
		private string _code;
		private string _name;

		public OfflineISOCountry()
		{
		}

		[PrimaryKey(0)]
		public string Id
		{
			get => _id;
			set => _id = value;
		}

		/// <summary>
		/// Two-letter country code.
		/// </summary>
		public string Code
		{
			get => _code;
			set => _code = value;
		}

		public string Name
		{
			get => _name;
			set => _name = value;
		}

		/// <summary>
		/// Builds "(code) name", for example "(DE) Germany".
		/// </summary>
		public string GetDescription()
		{
			return "(" + Code + ") " + Name;
		}
	}
}
