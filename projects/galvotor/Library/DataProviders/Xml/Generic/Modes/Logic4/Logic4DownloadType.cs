/*
 * Declares an enum with two download values, Get and Post.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Logic4
{
	public enum Logic4DownloadType
	{
		Get,
        Post,
    }
}
