/*
 * Fixes BaseDbConnectionStringBuilder to MySqlConnectionObject options, adding no members of its
 * own.
 */
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.MySql.Objects
{
    public class MySqlConnectionStringBuilder : BaseDbConnectionStringBuilder<MySqlConnectionObject>
    {
    }
}
