/*
 * Holds the connection and login settings of one company database as plain properties, each backed
 * by its own private field. No member validates, converts or links values: a setter stores what it
 * is given and the getter returns it, so unset strings stay null, flags false and numbers zero.
 * SnelstartGatewayCom reads five properties of these same names to build a SQL connection: the
 * server name, the database name, the Windows flag, the SQL user name and the SQL password. The
 * other properties are only carried along here.
 */
using System;

namespace galvotor.Library.DataProviders.SnelStart.Objects
{
    public class GWayLoginSettingsWrapper
    {
        public GWayLoginSettingsWrapper()
        {

        }

        private string mvarprpGWayDbAdministratieNaamGet;
        /// <summary>
        /// Used as the initial catalog, the database name on the SQL Server given by
        /// prpGWayDbSqlServerNameGet.
        /// </summary>
        public string prpGWayDbAdministratieNaamGet
        {
            get
            {
                return mvarprpGWayDbAdministratieNaamGet;
            }
            set
            {
                mvarprpGWayDbAdministratieNaamGet = value;
            }
        }

        private bool mvarprpGWayDbTypeJetGet;
        public bool prpGWayDbTypeJetGet
        {
            get
            {
                return mvarprpGWayDbTypeJetGet;
            }
            set
            {
                mvarprpGWayDbTypeJetGet = value;
            }
        }


        private  string mvarprpGWayDbTypeOmschrijvingGet;
        public string prpGWayDbTypeOmschrijvingGet
        {
            get
            {
                return mvarprpGWayDbTypeOmschrijvingGet;
            }
            set
            {
                mvarprpGWayDbTypeOmschrijvingGet = value;
            }
        }


        private  string mvarprpGWayDbJetFolderGet;
        public string prpGWayDbJetFolderGet
        {
            get
            {
                return mvarprpGWayDbJetFolderGet;
            }
            set
            {
                mvarprpGWayDbJetFolderGet = value;
            }
        }


        private  string mvarprpGWayDbSqlServerNameGet;
        /// <summary>
        /// Becomes the DataSource of the SqlConnectionStringBuilder that SnelstartGatewayCom
        /// builds.
        /// </summary>
        public string prpGWayDbSqlServerNameGet
        {
            get
            {
                return mvarprpGWayDbSqlServerNameGet;
            }
            set
            {
                mvarprpGWayDbSqlServerNameGet = value;
            }
        }


        private  bool mvarprpGWayDbSqlConnectTypeWindowsGet;
        /// <summary>
        /// When true, SnelstartGatewayCom turns on integrated security and does not use the SQL
        /// user name or password below.
        /// </summary>
        public bool prpGWayDbSqlConnectTypeWindowsGet
        {
            get
            {
                return mvarprpGWayDbSqlConnectTypeWindowsGet;
            }
            set
            {
                mvarprpGWayDbSqlConnectTypeWindowsGet = value;
            }
        }


        private  string mvarprpGWayDbSqlUserNameGet;
        /// <summary>
        /// A null or empty value also leads SnelstartGatewayCom to integrated security, even when
        /// the Windows flag is false, so both settings must be filled in for SQL login.
        /// </summary>
        public string prpGWayDbSqlUserNameGet
        {
            get
            {
                return mvarprpGWayDbSqlUserNameGet;
            }
            set
            {
                mvarprpGWayDbSqlUserNameGet = value;
            }
        }


        private  string mvarprpGWayDbSqlPasswordGet;
        /// <summary>
        /// Only read when SQL login is chosen; a null value is then passed on as an empty password.
        /// </summary>
        public string prpGWayDbSqlPasswordGet
        {
            get
            {
                return mvarprpGWayDbSqlPasswordGet;
            }
            set
            {
                mvarprpGWayDbSqlPasswordGet = value;
            }
        }


        private  string mvarprpGWayAdmiUserNameGet;
        public string prpGWayAdmiUserNameGet
        {
            get
            {
                return mvarprpGWayAdmiUserNameGet;
            }
            set
            {
                mvarprpGWayAdmiUserNameGet = value;
            }
        }


        private  string mvarprpGWayAdmiUserPasswordGet;
        public string prpGWayAdmiUserPasswordGet
        {
            get
            {
                return mvarprpGWayAdmiUserPasswordGet;
            }
            set
            {
                mvarprpGWayAdmiUserPasswordGet = value;
            }
        }

        private short mvarOnlineAdministrationIdGet;
        /// <summary>
        /// A 16-bit value, so it only holds ids up to 32767; OnlineAdministrationIdLongGet below is
        /// a separate int and is not kept in step with this one.
        /// </summary>
        public Int16 OnlineAdministrationIdGet
        {
            get
            {
                return mvarOnlineAdministrationIdGet;
            }
            set
            {
                mvarOnlineAdministrationIdGet = value;
            }
        }

        private string mvarOnlineAdministrationNameGet;
        public string OnlineAdministrationNameGet
        {
            get
            {
                return mvarOnlineAdministrationNameGet;
            }
            set
            {
                mvarOnlineAdministrationNameGet = value;
            }
        }

        private int mvarOnlineAdministrationIdLongGet;
        /// <summary>
        /// Separate from the short id above; setting one leaves the other unchanged.
        /// </summary>
        public int OnlineAdministrationIdLongGet
        {
            get
            {
                return mvarOnlineAdministrationIdLongGet;
            }
            set
            {
                mvarOnlineAdministrationIdLongGet = value;
            }
        }
    }
}
