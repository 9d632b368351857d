/*
 * Declares two row kinds: WithForeignCurrency and WithoutForeignCurrency.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
	public enum RowInfoType
    {
        WithForeignCurrency,
	    WithoutForeignCurrency,
    }
}
