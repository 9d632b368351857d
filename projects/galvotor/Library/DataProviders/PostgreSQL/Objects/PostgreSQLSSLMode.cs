/*
 * Lists the SSL modes a PostgreSQL connection setting can take.
 */
namespace galvotor.Library.DataProviders.PostgreSQL.Objects
{
    public enum PostgreSQLSSLMode
    {
        Disable,
        Require,
        Prefer
    }
}
