/*
 * Declares an enum with two download values, Get and Post.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.VismaEAccounting
{
	public enum VismaEAccountingDownloadType
	{
		Get,
        Post,
    }
}
