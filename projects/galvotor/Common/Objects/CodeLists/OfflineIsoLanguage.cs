/*
 * Holds one language record for a code list: an Id used as primary key, a name and a native name,
 * ISO 639 codes in several forms, notes and a language family. All members are plain get/set
 * properties over private fields, left null until a caller sets them. Code2_IsoCode_639_1U and
 * GetDescription build display text from the two-letter code.
 */
using System;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Common.Objects.CodeLists
{
	/// <summary>
	/// This is the table that contains the ISO Language data.
	/// </summary>
	[LanguageDisplayName("ISO Language")]
	[LanguageDescription("This is the table that contains the ISO Language data.")]
	public class OfflineIsoLanguage : ICodeListObject
	{
		private string _id;
		private string _name;
		private string _nativeName;
		private string _code2_IsoCode_639_1;
		private string _code3_IsoCode_639_2T;
		private string _code3_IsoCode_639_2B;
		private string _code_3IsoCode_639_3;
		private string _code_4_IsoCode_639_6;
		private string _notes;
		private string _languageFamily;

		public OfflineIsoLanguage()
		{}
		/// <summary>
		/// Marked as primary key at position 0 for the ORM type information; the empty constructor
		/// does not fill it, so it stays null until set.
		/// </summary>
		[PrimaryKey(0)]
		public string Id
		{
			get => _id;
			set => _id = value;
		}
		public string Name
		{
			get => _name;
			set => _name = value;
		}
		public string NativeName
		{
			get => _nativeName;
			set => _nativeName = value;
		}
		public string Code2_IsoCode_639_1
		{
			get => _code2_IsoCode_639_1;
			set => _code2_IsoCode_639_1 = value;
		}
		public string Code3_IsoCode_639_2T
		{
			get => _code3_IsoCode_639_2T;
			set => _code3_IsoCode_639_2T = value;
		}
		public string Code3_IsoCode_639_2B
		{
			get => _code3_IsoCode_639_2B;
			set => _code3_IsoCode_639_2B = value;
		}
		public string Code_3IsoCode_639_3
		{
			get => _code_3IsoCode_639_3;
			set => _code_3IsoCode_639_3 = value;
		}
		public string Code_4_IsoCode_639_6
		{
			get => _code_4_IsoCode_639_6;
			set => _code_4_IsoCode_639_6 = value;
		}
		public string Notes
		{
			get => _notes;
			set => _notes = value;
		}
		public string LanguageFamily
		{
			get => _languageFamily;
			set => _languageFamily = value;
		}
		/// <summary>
		/// Returns null when the two-letter code is null; upper-casing uses the invariant
		/// culture, so the result does not depend on the current culture.
		/// </summary>
		public string Code2_IsoCode_639_1U => Code2_IsoCode_639_1?.ToUpperInvariant();
		/// <summary>
		/// Joins the two-letter code and Name, so code "de" with Name "German" gives "(de) German".
		/// A null code or Name joins as empty text, so a record with neither set gives "() ".
		/// </summary>
		public string GetDescription()
		{
			return "(" + Code2_IsoCode_639_1 + ") " + Name;
		}
	}
}
