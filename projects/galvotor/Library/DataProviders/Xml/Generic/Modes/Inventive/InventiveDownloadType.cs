/*
 * Declares an enum with two download values, Get and Post.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Inventive
{
	public enum InventiveDownloadType
	{
		Get,
        Post,
    }
}
