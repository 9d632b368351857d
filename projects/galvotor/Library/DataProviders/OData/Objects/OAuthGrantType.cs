/*
 * Names two OAuth grant types: authorization code (0) and client credentials (1).
 */
namespace galvotor.Library.DataProviders.OData.Objects
{
	public enum OAuthGrantType
	{
		GrantTypeAuthorizationCode = 0,
        GrantTypeClientCredentials = 1
	}
}
