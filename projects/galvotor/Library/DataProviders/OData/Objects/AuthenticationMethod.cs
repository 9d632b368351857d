/*
 * Names the four authentication choices for a connection, numbered zero to three.
 */
namespace galvotor.Library.DataProviders.OData.Objects
{
    public enum AuthenticationMethod
    {
	    DefaultNetworkCredentials = 0,
		DefaultCredentials = 1,
		NetworkCredentials = 2,
		OAuth = 3
	}
}
