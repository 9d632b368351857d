/*
 * Declares an enum with two download values, Get and Post.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.AbasErp
{
	public enum AbasErpDownloadType
	{
		Get,
        Post,
    }
}
