/*
 * Get and Post choose the HTTP method the paging loop sends.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.AdfinityOnline
{
	public enum AdfinityOnlineDownloadType
	{
		Get,
        Post,
    }
}
