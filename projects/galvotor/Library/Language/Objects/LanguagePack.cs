using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.Library.Language.Objects
{
	/// <summary>
	/// language pack holden language code and translation items to support the language code
	/// </summary>
	public class LanguagePack : Language
	{
		/// <summary>
		/// List of translation items
		/// </summary>
		[DataMember]
		public List<TranslationItem> TranslationItems { get; set; }
	}
}
