/*
 * Declares the non-persistent open-item entity for creditors as a CreditorItem subtype that
 * inherits its creditor link and redeclares only Code, with open-item metadata.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Open item of a Creditor")]
	[LanguageDisplayName("Creditor open items")]
	[Entity("ImportCreditorOpenItem", IsPersistent = false,
		DisplayGroup = "Creditors" // This is an argument for a display attribute
		)]
	public class CreditorOpenItem : CreditorItem
	{
		public CreditorOpenItem()
		{
		}
		/// <summary>
		/// Because Code is overridden with a new field, the base CreditorItem field stays null for
		/// open items.
		/// </summary>
		string _Code;
		[LanguageDescription("This is a unique identification of the Creditor open item.")]
		[LanguageDisplayName("Code")]
		[SystemField]
		[PrimaryKey(1)]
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




	}
}
