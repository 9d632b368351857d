using System;
using System.Runtime.CompilerServices;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Common.Objects.CodeLists
{
	/// <summary>
	/// This is the table that contains the ISO Currency data.
	/// </summary>
	[LanguageDisplayName("ISO Currency")]
	[LanguageDescription("This is the table that contains the ISO Currency data.")]
	public class OfflineISOCurrency : ICodeListObject
	{
		// Fields //
		private string _id;
		private string _code;
		private string _description;
		private int _digitAfterDecimal;
		private bool _obsolete;

		/// <summary>
		/// Contructor.
		/// </summary>
		public OfflineISOCurrency()
		{
			// New instances default to two decimal places, so any creator that does not set
			// DigitsAfterDecimal gets 2, not 0.
			DigitsAfterDecimal = 2;
		}
		/// <summary>
		/// Unique identifier.
		/// </summary>
		[PrimaryKey(0)]
		public string Id
		{
			get => _id;
			set => _id = value;
		}
		/// <summary>
		/// Code of the currency.
		/// </summary>
		public string Code
		{
			get => _code;
			set => _code = value;
		}
		/// <summary>
		/// Description of the currency.
		/// </summary>
		public string Description
		{
			get => _description;
			set => _description = value;
		}
		/// <summary>
		/// Number of digits after the decimal point.
		/// </summary>
		public int DigitsAfterDecimal
		{
			get => _digitAfterDecimal;
			set => _digitAfterDecimal = value;
		}
		/// <summary>
		/// True marks an entry kept only so older numeric ids still resolve; such entries share
		/// their Code with a current entry.
		/// </summary>
		public bool Obsolete
		{
			get => _obsolete;
			set => _obsolete = value;
		}
		/// <summary>
		/// Builds the display text as "(code) description", for example "(EUR) Euro"; a null Code
		/// or Description leaves that part empty.
		/// </summary>
		public string GetDescription()
		{
			return "(" + Code + ") " + Description;
		}
	}
}
