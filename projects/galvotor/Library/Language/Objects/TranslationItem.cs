using System.Collections.Generic;

namespace galvotor.Library.Language.Objects
{
	/// <summary>
	/// Translation item including class details and list of properties to be translated
	/// </summary>
	public class TranslationItem
	{
		/// <summary>
		/// Class name where item is found
		/// </summary>
		public string MemberClassName { get; set; }

		/// <summary>
		/// member name on class
		/// </summary>
		public string MemberName { get; set; }

		/// <summary>
		/// Attributes in member
		/// </summary>
		public List<MemberAttribute> MemberAttribute { get; set; }

		/// <summary>
		/// is the item deleted (no longer is to be used)
		/// </summary>
		public bool IsDeleted { get; set; }

		/// <summary>
		/// Newtonsoft.Json calls ShouldSerialize&lt;Name&gt; by convention. A null or empty
		/// attribute list is left out of the JSON.
		/// </summary>
		public bool ShouldSerializeMemberAttribute()
		{
			return this.MemberAttribute != null && this.MemberAttribute.IsNotEmpty();
		}
	}
}
