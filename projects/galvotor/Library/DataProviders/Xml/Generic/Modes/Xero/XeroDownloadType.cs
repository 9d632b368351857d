/*
 * Declares an enum with two download values, Get and Post.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Xero
{
	public enum XeroDownloadType
	{
		Get,
        Post
    }
}
