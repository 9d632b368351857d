/*
 * Splits a SnelStart connection string into a user name, a password and a numeric company id, then
 * turns them on request into a SQL Server connection for that company.
 * GetSqlConnectionStringBuilder logs in to the gateway through a new
 * SnelstartGatewayLateBoundWrapper on every call, fetches the company's database settings and maps
 * them onto a SqlConnectionStringBuilder. The three properties can be changed after construction,
 * and each call uses their current values.
 */
using System;
using System.Data.SqlClient;

namespace galvotor.Library.DataProviders.SnelStart.Objects
{
    public class SnelstartGatewayCom
    {
        public SnelstartGatewayCom(string snelStartGateWayConnectionString)
        {
            SnelstartConnectionStringBuilder tb = new SnelstartConnectionStringBuilder
            {
                ConnectionString = snelStartGateWayConnectionString
            };
            var connObj = tb.GetConnectionObject();
            UserName = connObj.UID;
            Password = connObj.PWD;
            var adminIdAsInt = 0;
            // A missing, empty or non-numeric AdminId leaves 0; for example "12a" gives 0, which
            // GetSqlConnectionStringBuilder then rejects.
            int.TryParse(connObj.AdminId, out adminIdAsInt);
            AdminId = adminIdAsInt;
        }
        private string mvarUserName;
        public string UserName
        {
            get
            {
                return mvarUserName;
            }
            set
            {
                mvarUserName = value;
            }
        }

        private string mvarPassword;
        public string Password
        {
            get
            {
                return mvarPassword;
            }
            set
            {
                mvarPassword = value;
            }
        }

        private int mvarAdminId;
        public int AdminId
        {
            get
            {
                return mvarAdminId;
            }
            set
            {
                mvarAdminId = value;
            }
        }

        private string mvarAdminIdDisplayValue;
        public string AdminIdDisplayValue
        {
            get
            {
                return mvarAdminIdDisplayValue;
            }
            set
            {
                mvarAdminIdDisplayValue = value;
            }
        }

        public SqlConnectionStringBuilder GetSqlConnectionStringBuilder()
        {
            // An AdminId of 0 stands for a missing or unparseable id, so no login is tried without
            // all three values.
            if (AdminId == 0 || string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
            {
                throw new ArgumentException();
            }
            else
            {
                var gw = new SnelstartGatewayLateBoundWrapper();
                if (gw.Login(UserName, Password, false))
                {
                    // The int AdminId goes to the Long variant of the lookup, so ids above the
                    // range of a short still work.
                    var settings = gw.GetSettingsForOnlineAdministrationLong(AdminId);
                    // Encrypt is always set, so the SQL Server must offer TLS; a company set to
                    // Windows login, or one without a SQL user name, uses Windows login, otherwise
                    // SQL credentials are used.
                    var builder = new SqlConnectionStringBuilder
                    {
                        DataSource = settings.prpGWayDbSqlServerNameGet,
                        InitialCatalog = settings.prpGWayDbAdministratieNaamGet,
                        Encrypt = true
                    };
                    if (settings.prpGWayDbSqlConnectTypeWindowsGet || string.IsNullOrEmpty(settings.prpGWayDbSqlUserNameGet))
                    {
                        builder.IntegratedSecurity = true;
                    }
                    else
                    {
                        builder.UserID = settings.prpGWayDbSqlUserNameGet;
                        // A null password becomes an empty string, so the builder always gets a
                        // string value.
                        builder.Password = settings.prpGWayDbSqlPasswordGet ?? string.Empty;
                    }
                    return builder;
                }
                // Reached only when Login returns false; the message gives no detail from the
                // gateway.
                throw new Exception("Failed to login to SnelStart Gateway.");
            }
        }
    }
}
