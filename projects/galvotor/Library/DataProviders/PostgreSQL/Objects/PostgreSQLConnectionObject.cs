using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.PostgreSQL.Objects
{
    /// <summary>
    /// Settings edited in a property grid and turned into a connection string by
    /// PostgreSQLConnectionStringBuilder. A fresh instance serves as the reference for defaults, so
    /// every field initializer here decides which values the builder leaves out.
    /// </summary>
    public class PostgreSQLConnectionObject
    {
        #region Privates

        /// <summary>
        /// No initializer, so this starts as the enum member with value zero, which is Disable.
        /// Reordering PostgreSQLSSLMode changes this default and what the builder omits.
        /// </summary>
        private PostgreSQLSSLMode _SSLMode;
        /// <summary>
        /// Starts at zero. Zero counts as the default, so a minimum pool size of 0 is never
        /// written.
        /// </summary>
        private int _MinimumPoolSize;

        /// <summary>
        /// Starts at zero, which the property description says disables automatic preparation. The
        /// builder omits it unless another value is set.
        /// </summary>
        private int _MaxAutoPrepare;
        /***
 * Basic Connection
 ***/

        private string _Host = string.Empty;
        /// <summary>
        /// The builder omits 5432 as the default. Any other port, such as 5433, is written.
        /// </summary>
        private int _Port = 5432;
        /// <summary>
        /// The basic connection strings start empty rather than null. The builder calls Equals on
        /// the new value, so keep a non-null initializer here.
        /// </summary>
        private string _Database = string.Empty;
        private string _Username = string.Empty;
        /// <summary>
        /// The builder compares this against the empty default, so a non-empty password is written
        /// into the connection string.
        /// </summary>
        private string _Password = string.Empty;
        /// <summary>
        /// Empty means no password file is given. The builder writes it only when it differs from
        /// the empty default.
        /// </summary>
        private string _Passfile = string.Empty;

        /***
         * Security and Encryption
         ***/


        private string _TrustServerCertificate = "False";
        /// <summary>
        /// Options stored as text are compared with case-sensitive string equality. "false" differs
        /// from "False" and is therefore written.
        /// </summary>
        private string _ClientCertificate = string.Empty;
        /// <summary>
        /// True/false options are kept as the strings "True" and "False". Changing the spelling of
        /// a default changes which values the builder treats as unchanged.
        /// </summary>
        private string _CheckCertificateRevocation = "False";
        /// <summary>
        /// The default is "False". The builder writes it only when the text differs from this
        /// value.
        /// </summary>
        private string _IntegratedSecurity = "False";
        /// <summary>
        /// The default is "False". The builder writes it only when the text differs from this
        /// value.
        /// </summary>
        private string _PersistSecurityInfo = "False";
        /// <summary>
        /// The default is "postgres". An empty string is not equal to it, so an empty value is
        /// written.
        /// </summary>
        private string _KerberosServiceName = "postgres";
        /// <summary>
        /// Empty means the option is not set. It is written only when non-empty.
        /// </summary>
        private string _IncludeRealm = string.Empty;

        /***
         * Pooling
         ***/

        private string _Pooling = "True";
        /// <summary>
        /// Upper bound of the pool. It is written only when it differs from 100.
        /// </summary>
        private int _MaximumPoolSize = 100;
        /// <summary>
        /// The value is in seconds, so the default of 300 means five minutes. It is written only
        /// when it differs from 300.
        /// </summary>
        private int _ConnectionIdleLifetime = 300;
        /// <summary>
        /// The value is in seconds. It is written only when it differs from 10.
        /// </summary>
        private int _ConnectionPruningInterval = 10;

        /***
         * Timeouts and keepalive
         ***/



        private int _Timeout = 15;
        /// <summary>
        /// The value is in seconds, and zero means no limit. Both 0 and 45 are written, because
        /// each differs from 30.
        /// </summary>
        private int _CommandTimeout = 30;
        /// <summary>
        /// -1 defers to CommandTimeout and 0 disables the timeout. Only -1 is omitted, so setting 0
        /// is still written.
        /// </summary>
        private int _InternalCommandTimeout = -1;
        /// <summary>
        /// Keepalive values are held as text. "0" is the default and is omitted, while "00" or an
        /// empty string is not equal to it and is written.
        /// </summary>
        private string _Keepalive = "0";
        /// <summary>
        /// The default is the text "0". The builder writes only values that differ from it.
        /// </summary>
        private string _TcpKeepalive = "0";
        /// <summary>
        /// The value is in milliseconds and the default is the text "0". The builder writes only
        /// values that differ from it.
        /// </summary>
        private string _TcpKeepaliveTime = "0";
        /// <summary>
        /// The value is in milliseconds and the default is the text "0". The builder writes only
        /// values that differ from it.
        /// </summary>
        private string _TcpKeepaliveInterval = "0";


        /***
         * Performance
         ***/


        private int _AutoPrepareMinUsages = 5;
        /// <summary>
        /// The default is empty, unlike the other true/false options, which default to "False".
        /// Setting "False" here differs from the default and is therefore written.
        /// </summary>
        private string _UsePerfCounters = string.Empty;
        /// <summary>
        /// Both buffer sizes default to 8192 bytes. A value of 16384 is written, while 8192 is
        /// omitted.
        /// </summary>
        private int _ReadBufferSize = 8192;
        private int _WriteBufferSize = 8192;
        /// <summary>
        /// The socket buffer sizes are text and empty by default. Empty means the value is
        /// system-dependent and nothing is written.
        /// </summary>
        private string _SocketReceiveBufferSize = string.Empty;
        private string _SocketSendBufferSize = string.Empty;
        /// <summary>
        /// The default is "False". The builder writes it only when the text differs from this
        /// value.
        /// </summary>
        private string _NoResetOnClose = "False";

        /***
         * Misc
         ***/


        private string _ApplicationName = string.Empty;
        /// <summary>
        /// The default is "True", so only a different text, such as "False", is written.
        /// </summary>
        private string _Enlist = "True";
        private string _SearchPath = string.Empty;
        private string _ClientEncoding = string.Empty;
        private string _Timezone = string.Empty;
        /// <summary>
        /// The default is "template1". Any other name, including an empty one, is written.
        /// </summary>
        private string _EFTemplateDatabase = "template1";
        /// <summary>
        /// The default is "False". The builder writes it only when the text differs from this
        /// value.
        /// </summary>
        private string _LoadTableComposites = "False";

        /***
         * Compatibility
         ***/


        private string _ServerCompatibilityMode = "None";
        /// <summary>
        /// The default is "False". The builder writes it only when the text differs from this
        /// value.
        /// </summary>
        private string _ConvertInfinityDateTime = "False";


        #endregion

        /// <summary>
        /// Nothing is set here. All defaults come from the field initializers, which the builder
        /// relies on through its own fresh instance.
        /// </summary>
        public PostgreSQLConnectionObject()
        {
            
        }

        #region Members
        /***
 * Basic Connection
 ***/
        /// <summary>
        /// Specifies the host name of the machine on which the server is running. If the value begins with a slash, it is used as the directory for the Unix-domain socket (specifying a Port is still required).
        /// </summary>
        [DataMember(IsRequired = true, Name = "Host")]
        [DisplayName("01. Host")]
        [Category("01. Basic Connection")]
        [Description("Specifies the host name of the machine on which the server is running. If the value begins with a slash, it is used as the directory for the Unix-domain socket (specifying a Port is still required).")]
        public string Host { get => _Host; set => _Host = value; }

        /// <summary>
        /// The TCP port of the PostgreSQL server.
        /// </summary>
        [DataMember(IsRequired = true, Name = "Port")]
        [DisplayName("02. Port")]
        [Category("01. Basic Connection")]
        [Description("The TCP port of the PostgreSQL server.")]
        public int Port { get => _Port; set => _Port = value; }

        /// <summary>
        /// The PostgreSQL database to connect to. (Same as Username)
        /// </summary>
        [DataMember(IsRequired = true, Name = "Database")]
        [DisplayName("03. Database")]
        [Category("01. Basic Connection")]
        [Description("The PostgreSQL database to connect to. (Same as Username)")]
        public string Database { get => _Database; set => _Database = value; }

        /// <summary>
        /// The username to connect with. Not required if using IntegratedSecurity.
        /// </summary>
        [DataMember(IsRequired = true, Name = "Username")]
        [DisplayName("04. Username")]
        [Category("01. Basic Connection")]
        [Description("The username to connect with. Not required if using IntegratedSecurity.")]
        public string Username { get => _Username; set => _Username = value; }

        /// <summary>
        /// The password to connect with. Not required if using IntegratedSecurity.
        /// </summary>
        [DataMember(IsRequired = true, Name = "Password")]
        [DisplayName("05. Password")]
        [Category("01. Basic Connection")]
        [Description("The password to connect with. Not required if using IntegratedSecurity.")]
        [PasswordPropertyText(true)]
        public string Password { get => _Password; set => _Password = value; }



        /// <summary>
        /// Path to a PostgreSQL password file (PGPASSFILE), from which the password is taken.
        /// </summary>
        [DataMember(Name = "Passfile")]
        [DisplayName("06. Passfile")]
        [Category("01. Basic Connection")]
        [Description("Path to a PostgreSQL password file (PGPASSFILE), from which the password is taken.")]
        public string Passfile { get => _Passfile; set => _Passfile = value; }

        /***
 * Security and Encryption
 ***/
        [DataMember(Name = "SSL Mode")]
        [DisplayName("01. SSL Mode")]
        [Category("02. Security and Encryption")]
        [Description("")]
        public PostgreSQLSSLMode SSLMode { get => _SSLMode; set => _SSLMode = value; }

        /// <summary>
        /// There is no description, so the property grid shows this option with an empty help text.
        /// </summary>
        [DataMember(Name = "Trust Server Certificate")]
        [DisplayName("02. Trust Server Certificate")]
        [Category("02. Security and Encryption")]
        [Description("")]
        public string TrustServerCertificate { get => _TrustServerCertificate; set => _TrustServerCertificate = value; }

        /// <summary>
        /// Location of a client certificate to be sent to the server.
        /// </summary>
        [DataMember(Name = "Client Certificate")]
        [DisplayName("03. Client Certificate")]
        [Category("02. Security and Encryption")]
        [Description("Location of a client certificate to be sent to the server.")]
        public string ClientCertificate { get => _ClientCertificate; set => _ClientCertificate = value; }

        /// <summary>
        /// Whether to check the certificate revocation list during authentication. False by default.
        /// </summary>
        [DataMember(Name = "Check Certificate Revocation")]
        [DisplayName("04. Check Certificate Revocation")]
        [Category("02. Security and Encryption")]
        [Description("Whether to check the certificate revocation list during authentication. False by default.")]
        public string CheckCertificateRevocation { get => _CheckCertificateRevocation; set => _CheckCertificateRevocation = value; }

        /// <summary>
        /// Whether to use integrated security to log in (GSS/SSPI), currently supported on Windows only.
        /// </summary>
        [DataMember(Name = "Integrated Security")]
        [DisplayName("05. Integrated Security")]
        [Category("02. Security and Encryption")]
        [Description("Whether to use integrated security to log in (GSS/SSPI), currently supported on Windows only.")]
        public string IntegratedSecurity { get => _IntegratedSecurity; set => _IntegratedSecurity = value; }

        /// <summary>
        /// Gets or sets a Boolean value that indicates if security-sensitive information, such as the password, is not returned as part of the connection if the connection is open or has ever been in an open state. Since 3.1 only.
        /// </summary>
        [DataMember(Name = "Persist Security Info")]
        [DisplayName("06. Persist Security Info")]
        [Category("02. Security and Encryption")]
        [Description("Gets or sets a Boolean value that indicates if security-sensitive information, such as the password, is not returned as part of the connection if the connection is open or has ever been in an open state. Since 3.1 only.")]
        public string PersistSecurityInfo { get => _PersistSecurityInfo; set => _PersistSecurityInfo = value; }

        /// <summary>
        /// The Kerberos service name to be used for authentication.
        /// </summary>
        [DataMember(Name = "Kerberos Service Name")]
        [DisplayName("07. Kerberos Service Name")]
        [Category("02. Security and Encryption")]
        [Description("The Kerberos service name to be used for authentication.")]
        public string KerberosServiceName { get => _KerberosServiceName; set => _KerberosServiceName = value; }

        /// <summary>
        /// The Kerberos realm to be used for authentication.
        /// </summary>
        [DataMember(Name = "Include Realm")]
        [DisplayName("08. Include Realm")]
        [Category("02. Security and Encryption")]
        [Description("The Kerberos realm to be used for authentication.")]
        public string IncludeRealm { get => _IncludeRealm; set => _IncludeRealm = value; }

        /***
 * Pooling
 ***/
        /// <summary>
        /// Whether connection pooling should be used.
        /// </summary>
        [DataMember(Name = "Pooling")]
        [DisplayName("01. Pooling")]
        [Category("03. Pooling")]
        [Description("Whether connection pooling should be used.")]
        public string Pooling { get => _Pooling; set => _Pooling = value; }

        /// <summary>
        /// The minimum connection pool size.
        /// </summary>
        [DataMember(Name = "Minimum Pool Size")]
        [DisplayName("02. Minimum Pool Size")]
        [Category("03. Pooling")]
        [Description("The minimum connection pool size.")]
        public int MinimumPoolSize { get => _MinimumPoolSize; set => _MinimumPoolSize = value; }

        /// <summary>
        /// The maximum connection pool size.
        /// </summary>
        [DataMember(Name = "Maximum Pool Size")]
        [DisplayName("03. Maximum Pool Size")]
        [Category("03. Pooling")]
        [Description("The maximum connection pool size.")]
        public int MaximumPoolSize { get => _MaximumPoolSize; set => _MaximumPoolSize = value; }

        /// <summary>
        /// The time (in seconds) to wait before closing idle connections in the pool if the count of all connections exceeds Minimum Pool Size. Since 3.1 only.
        /// </summary>
        [DataMember(Name = "Connection Idle Lifetime")]
        [DisplayName("04. Connection Idle Lifetime")]
        [Category("03. Pooling")]
        [Description("The time (in seconds) to wait before closing idle connections in the pool if the count of all connections exceeds Minimum Pool Size. Since 3.1 only.")]
        public int ConnectionIdleLifetime { get => _ConnectionIdleLifetime; set => _ConnectionIdleLifetime = value; }

        /// <summary>
        /// How many seconds the pool waits before attempting to prune idle connections that are beyond idle lifetime (see Connection Idle Lifetime). Since 3.1 only.
        /// </summary>
        [DataMember(Name = "Connection Pruning Interval")]
        [DisplayName("05. Connection Pruning Interval")]
        [Category("03. Pooling")]
        [Description("How many seconds the pool waits before attempting to prune idle connections that are beyond idle lifetime (see Connection Idle Lifetime). Since 3.1 only.")]
        public int ConnectionPruningInterval { get => _ConnectionPruningInterval; set => _ConnectionPruningInterval = value; }

        /***
 * Timeouts and keepalive
 ***/
        /// <summary>
        /// The time to wait (in seconds) while trying to establish a connection before terminating the attempt and generating an error.
        /// </summary>
        [DataMember(Name = "Timeout")]
        [DisplayName("01. Timeout")]
        [Category("04. Timeouts and Keepalive")]
        [Description("The time to wait (in seconds) while trying to establish a connection before terminating the attempt and generating an error.")]
        public int Timeout { get => _Timeout; set => _Timeout = value; }

        /// <summary>
        /// The time to wait (in seconds) while trying to execute a command before terminating the attempt and generating an error. Set to zero for infinity.
        /// </summary>
        [DataMember(Name = "Command Timeout")]
        [DisplayName("02. Command Timeout")]
        [Category("04. Timeouts and Keepalive")]
        [Description("The time to wait (in seconds) while trying to execute a command before terminating the attempt and generating an error. Set to zero for infinity.")]
        public int CommandTimeout { get => _CommandTimeout; set => _CommandTimeout = value; }

        /// <summary>
        /// The time to wait (in seconds) while trying to execute a an internal command before terminating the attempt and generating an error. -1 uses CommandTimeout, 0 means no timeout.
        /// </summary>
        [DataMember(Name = "Internal Command Timeout")]
        [DisplayName("03. Internal Command Timeout")]
        [Category("04. Timeouts and Keepalive")]
        [Description("The time to wait (in seconds) while trying to execute a an internal command before terminating the attempt and generating an error. -1 uses CommandTimeout, 0 means no timeout.")]
        public int InternalCommandTimeout { get => _InternalCommandTimeout; set => _InternalCommandTimeout = value; }

        /// <summary>
        /// The number of seconds of connection inactivity before Npgsql sends a keepalive query.
        /// </summary>
        [DataMember(Name = "Keepalive")]
        [DisplayName("04. Keepalive")]
        [Category("04. Timeouts and Keepalive")]
        [Description("The number of seconds of connection inactivity before Npgsql sends a keepalive query.")]
        public string Keepalive { get => _Keepalive; set => _Keepalive = value; }

        /// <summary>
        /// Whether to use TCP keepalive with system defaults if overrides isn't specified.
        /// </summary>
        [DataMember(Name = "Tcp Keepalive")]
        [DisplayName("05. Tcp Keepalive")]
        [Category("04. Timeouts and Keepalive")]
        [Description("Whether to use TCP keepalive with system defaults if overrides isn't specified.")]
        public string TcpKeepalive { get => _TcpKeepalive; set => _TcpKeepalive = value; }

        /// <summary>
        /// The number of milliseconds of connection inactivity before a TCP keepalive query is sent. Use of this option is discouraged, use KeepAlive instead if possible. Supported only on Windows.
        /// </summary>
        [DataMember(Name = "Tcp Keepalive Time")]
        [DisplayName("06. Tcp Keepalive Time")]
        [Category("04. Timeouts and Keepalive")]
        [Description("The number of milliseconds of connection inactivity before a TCP keepalive query is sent. Use of this option is discouraged, use KeepAlive instead if possible. Supported only on Windows.")]
        public string TcpKeepaliveTime { get => _TcpKeepaliveTime; set => _TcpKeepaliveTime = value; }

        /// <summary>
        /// The interval, in milliseconds, between when successive keep-alive packets are sent if no acknowledgement is received. Tcp KeepAlive Time must be non-zero as well. Supported only on Windows.
        /// </summary>
        [DataMember(Name = "Tcp Keepalive Interval")]
        [DisplayName("07. Tcp Keepalive Interval")]
        [Category("04. Timeouts and Keepalive")]
        [Description("The interval, in milliseconds, between when successive keep-alive packets are sent if no acknowledgement is received. Tcp KeepAlive Time must be non-zero as well. Supported only on Windows.")]
        public string TcpKeepaliveInterval { get => _TcpKeepaliveInterval; set => _TcpKeepaliveInterval = value; }

        /***
 * Performance
 ***/
        /// <summary>
        /// The maximum number SQL statements that can be automatically prepared at any given point. Beyond this number the least-recently-used statement will be recycled. Zero disables automatic preparation.
        /// </summary>
        [DataMember(Name = "Max Auto Prepare")]
        [DisplayName("01. Max Auto Prepare")]
        [Category("05. Performance")]
        [Description("The maximum number SQL statements that can be automatically prepared at any given point. Beyond this number the least-recently-used statement will be recycled. Zero disables automatic preparation.")]
        public int MaxAutoPrepare { get => _MaxAutoPrepare; set => _MaxAutoPrepare = value; }

        /// <summary>
        /// The minimum number of usages an SQL statement is used before it's automatically prepared.
        /// </summary>
        [DataMember(Name = "Auto Prepare Min Usages")]
        [DisplayName("02. Auto Prepare Min Usages")]
        [Category("05. Performance")]
        [Description("The minimum number of usages an SQL statement is used before it's automatically prepared.")]
        public int AutoPrepareMinUsages { get => _AutoPrepareMinUsages; set => _AutoPrepareMinUsages = value; }

        /// <summary>
        /// Makes Npgsql write performance information about connection use to Windows Performance Counters. Read the docs for more info.
        /// </summary>
        [DataMember(Name = "Use Perf Counters")]
        [DisplayName("03. Use Perf Counters")]
        [Category("05. Performance")]
        [Description("Makes Npgsql write performance information about connection use to Windows Performance Counters. Read the docs for more info.")]
        public string UsePerfCounters { get => _UsePerfCounters; set => _UsePerfCounters = value; }

        /// <summary>
        /// Determines the size of the internal buffer Npgsql uses when reading. Increasing may improve performance if transferring large values from the database.
        /// </summary>
        [DataMember(Name = "Read Buffer Size")]
        [DisplayName("04. Read Buffer Size")]
        [Category("05. Performance")]
        [Description("Determines the size of the internal buffer Npgsql uses when reading. Increasing may improve performance if transferring large values from the database.")]
        public int ReadBufferSize { get => _ReadBufferSize; set => _ReadBufferSize = value; }

        /// <summary>
        /// Determines the size of the internal buffer Npgsql uses when writing. Increasing may improve performance if transferring large values to the database.
        /// </summary>
        [DataMember(Name = "Write Buffer Size")]
        [DisplayName("05. Write Buffer Size")]
        [Category("05. Performance")]
        [Description("Determines the size of the internal buffer Npgsql uses when writing. Increasing may improve performance if transferring large values to the database.")]
        public int WriteBufferSize { get => _WriteBufferSize; set => _WriteBufferSize = value; }

        /// <summary>
        /// Determines the size of socket receive buffer. System-dependent
        /// </summary>
        [DataMember(Name = "Socket Receive Buffer Size")]
        [DisplayName("06. Socket Receive Buffer Size")]
        [Category("05. Performance")]
        [Description("Determines the size of socket receive buffer. System-dependent")]
        public string SocketReceiveBufferSize { get => _SocketReceiveBufferSize; set => _SocketReceiveBufferSize = value; }

        /// <summary>
        /// Determines the size of socket send buffer. System-dependent
        /// </summary>
        [DataMember(Name = "Socket Send Buffer Size")]
        [DisplayName("07. Socket Send Buffer Size")]
        [Category("05. Performance")]
        [Description("Determines the size of socket send buffer. System-dependent")]
        public string SocketSendBufferSize { get => _SocketSendBufferSize; set => _SocketSendBufferSize = value; }

        /// <summary>
        /// Improves performance in some cases by not resetting the connection state when it is returned to the pool, at the cost of leaking state. Use only if benchmarking shows a performance improvement
        /// </summary>
        [DataMember(Name = "No Reset On Close")]
        [DisplayName("08. No Reset On Close")]
        [Category("05. Performance")]
        [Description("Improves performance in some cases by not resetting the connection state when it is returned to the pool, at the cost of leaking state. Use only if benchmarking shows a performance improvement")]
        public string NoResetOnClose { get => _NoResetOnClose; set => _NoResetOnClose = value; }

        /***
 * Misc
 ***/
        /// <summary>
        /// The optional application name parameter to be sent to the backend during connection initiation.
        /// </summary>
        [DataMember(Name = "Application Name")]
        [DisplayName("01. Application Name")]
        [Category("06. Misc")]
        [Description("The optional application name parameter to be sent to the backend during connection initiation.")]
        public string ApplicationName { get => _ApplicationName; set => _ApplicationName = value; }

        /// <summary>
        /// Whether to enlist in an ambient TransactionScope.
        /// </summary>
        [DataMember(Name = "Enlist")]
        [DisplayName("02. Enlist")]
        [Category("06. Misc")]
        [Description("Whether to enlist in an ambient TransactionScope.")]
        public string Enlist { get => _Enlist; set => _Enlist = value; }

        /// <summary>
        /// Sets the schema search path.
        /// </summary>
        [DataMember(Name = "Search Path")]
        [DisplayName("03. Search Path")]
        [Category("06. Misc")]
        [Description("Sets the schema search path.")]
        public string SearchPath { get => _SearchPath; set => _SearchPath = value; }

        /// <summary>
        /// Gets or sets the client_encoding parameter. Since 3.1.
        /// </summary>
        [DataMember(Name = "Client Encoding")]
        [DisplayName("04. Client Encoding")]
        [Category("06. Misc")]
        [Description("Gets or sets the client_encoding parameter. Since 3.1.")]
        public string ClientEncoding { get => _ClientEncoding; set => _ClientEncoding = value; }

        /// <summary>
        /// Gets or sets the session timezone, PGTZ environment variable can be used instead. Since 3.3.
        /// </summary>
        [DataMember(Name = "Timezone")]
        [DisplayName("05. Timezone")]
        [Category("06. Misc")]
        [Description("Gets or sets the session timezone, PGTZ environment variable can be used instead. Since 3.3.")]
        public string Timezone { get => _Timezone; set => _Timezone = value; }

        /// <summary>
        /// The database template to specify when creating a database in Entity Framework.
        /// </summary>
        [DataMember(Name = "EF Template Database")]
        [DisplayName("06. EF Template Database")]
        [Category("06. Misc")]
        [Description("The database template to specify when creating a database in Entity Framework.")]
        public string EFTemplateDatabase { get => _EFTemplateDatabase; set => _EFTemplateDatabase = value; }

        /// <summary>
        /// Load table composite type definitions, and not just free-standing composite types.
        /// </summary>
        [DataMember(Name = "Load Table Composites")]
        [DisplayName("07. Load Table Composites")]
        [Category("06. Misc")]
        [Description("Load table composite type definitions, and not just free-standing composite types.")]
        public string LoadTableComposites { get => _LoadTableComposites; set => _LoadTableComposites = value; }

        /***
 * Compatibility
 ***/
        /// <summary>
        /// A compatibility mode for special PostgreSQL server types. Currently 'Redshift' is supported, as well as 'NoTypeLoading', which will bypass the normal type loading mechanism from the PostgreSQL catalog tables and supports a hardcoded list of basic types .
        /// </summary>
        [DataMember(Name = "Server Compatibility Mode")]
        [DisplayName("01. Server Compatibility Mode")]
        [Category("07. Compatibility")]
        [Description("A compatibility mode for special PostgreSQL server types. Currently 'Redshift' is supported, as well as 'NoTypeLoading', which will bypass the normal type loading mechanism from the PostgreSQL catalog tables and supports a hardcoded list of basic types .")]
        public string ServerCompatibilityMode { get => _ServerCompatibilityMode; set => _ServerCompatibilityMode = value; }

        /// <summary>
        /// Makes MaxValue and MinValue timestamps and dates readable as infinity and negative infinity.
        /// </summary>
        [DataMember(Name = "Convert Infinity DateTime")]
        [DisplayName("02. Convert Infinity DateTime")]
        [Category("07. Compatibility")]
        [Description("Makes MaxValue and MinValue timestamps and dates readable as infinity and negative infinity.")]
        public string ConvertInfinityDateTime { get => _ConvertInfinityDateTime; set => _ConvertInfinityDateTime = value; }
        #endregion
    }
}
