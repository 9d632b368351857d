/*
 * Declares an enum with two download values, Get and Post.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Economic
{
	public enum EconomicDownloadType
	{
		Get,
        Post,
    }
}
