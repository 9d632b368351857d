/*
 * Post sends requestBody as a JSON body; any other value sends GET.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Unit4Erp
{
	public enum Unit4ErpDownloadType
	{
		Get,
        Post,
    }
}
