/*
 * Declares the non-persistent creditor invoice entity as a CreditorItem subtype that inherits
 * CreditorCode and Creditor and redeclares only Code, with invoice-specific metadata.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Invoice of a creditor")]
	[LanguageDisplayName("Creditor invoice items")]
	[Entity("ImportCreditorInvoice", IsPersistent = false,
		DisplayGroup = "Creditor Invoices" // This is an argument for a display attribute
		)]
	public class CreditorInvoice : CreditorItem
	{
		public CreditorInvoice()
		{
		}
		/// <summary>
		/// This is a separate backing field: values set through an invoice land here and leave the
		/// base CreditorItem field unset.
		/// </summary>
		string _Code;
		[LanguageDescription("This is a unique identification of the creditor invoice.")]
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
