/*
 * Declares an enum with two download values, Get and Post.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.ExactFinancialsRest
{
	public enum ExactFinancialsRestDownloadType
	{
		Get,
        Post,
    }
}
