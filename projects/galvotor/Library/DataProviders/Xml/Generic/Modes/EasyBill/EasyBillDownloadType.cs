/*
 * Declares two download kinds: List and DownloadDataInBase64String.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.EasyBill
{
	public enum EasyBillDownloadType
	{
		List,
		DownloadDataInBase64String,
    }
}
