/*
 * Declares three transaction kinds: Invoice, CreditNote and Unknown.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
	public enum TransactionType
    {
        Invoice,
	    CreditNote,
	    Unknown
    }
}
