/*
 * Provides the single factory object through which generic DbProviderFactory code creates this
 * provider's commands, connections, builders, adapters, parameters and permissions. The
 * constructor is private, so Instance is the only factory there is.
 */
using System.Security.Permissions;
using System.Data.Common;

namespace fendevio.data.oledb
{
    public sealed class OleDbFactory : DbProviderFactory
    {
        public static readonly OleDbFactory  Instance = new OleDbFactory();

        private OleDbFactory() {}
        
        // interface - override
        public override bool               CanCreateDataSourceEnumerator         { get { return false;}}
        /// <summary>
        /// Each Create method returns a new default object; the factory keeps no state and applies
        /// no settings.
        /// </summary>
        public override DbCommand          CreateCommand                         ()   { return new OleDbCommand();           }
        public override DbCommandBuilder   CreateCommandBuilder                  ()   { return new OleDbCommandBuilder();    }
        public override DbConnection       CreateConnection                      ()   { return new OleDbConnection();        }
        public override DbConnectionStringBuilder CreateConnectionStringBuilder  ()   { return new OleDbConnectionStringBuilder();}
        public override DbDataAdapter      CreateDataAdapter                     ()   { return new OleDbDataAdapter();       }
        public override DbParameter        CreateParameter                       ()   { return new OleDbParameter();         }
        public override System.Security.CodeAccessPermission CreatePermission    (PermissionState  state)
                                           { return new OleDbPermission (state);    }
    }
}
