/*
 * SSL mode and network protocol choices, held as nullable options by MySqlConnectionObject.
 */
namespace galvotor.Library.DataProviders.MySql.Objects
{
    public enum SslModeEnum
    {
        None,
        Preferred,
        Required,
        VerifyCA,
        VerifyFull
    }
    public enum ProtocolEnum
    {
          socket,
          pipe,
          tcp,
          memory,
          unix
    }
}
