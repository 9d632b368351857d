/*
 * Declares the currency entity in the General display group. It holds a code key plus a free-text
 * description and an ISO code, all stored as plain strings with no validation.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Currency")]
	[LanguageDisplayName("Currencies")]
	[Entity("ImportCurrency", IsPersistent = false, DisplayGroup = "General")]
	public class Currency : CompanyTableBase
	{
		public Currency() { }


		/// <summary>
		/// Replaces the Code storage of CompanyTableBase with this class's own field.
		/// </summary>
		string _Code;

		[LanguageDescription("This field identifies a currency")]
		[LanguageDisplayName("Currency code")]
		[PrimaryKey(1)]
		[SystemField]
		public override string Code
		{
			get
			{
				return this._Code;
			}
			set
			{
				this._Code = value;
			}
		}

		string _Description;
		[LanguageDescription("The description of a currency")]
		[LanguageDisplayName("Currency description")]
		[SystemField]
		public virtual string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				this._Description = value;
			}
		}

		/// <summary>
		/// Stored exactly as assigned; the setter checks neither length nor format.
		/// </summary>
		string _IsoCode3;
		[LanguageDescription("Currency ISO code")]
		[LanguageDisplayName("Currency ISO code")]
		[SystemField]
		public virtual string IsoCode3
		{
			get
			{
				return this._IsoCode3;
			}
			set
			{
				this._IsoCode3 = value;
			}
		}

	}
}
