/*
 * Post sends requestText as a JSON body; any other value sends GET.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.SnelStart
{
	public enum SnelStartDownloadType
	{
		Get,
        Post,
    }
}
