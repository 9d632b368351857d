/*
 * Defines the full set of MySQL connection options as plain settable properties, with no logic,
 * validation or defaults of its own. Each property has a DataMember name used for serialization,
 * which sometimes differs from the property name. Each also has DisplayName, Description and
 * Category attributes, which a property grid uses to label, explain and group it under Basic,
 * Network, Encryption or Misc. Every boolean, number and enum option is nullable, so an option
 * left unset stays null and can be told apart from false or zero. The class is the type argument
 * of MySqlConnectionStringBuilder.
 */
using galvotor.Library.DataProviders.Base;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.MySql.Objects
{
    /// <summary>
    /// Nothing here checks ranges or combinations, so values such as a negative Port, or a
    /// MinimumPoolSize above MaximumPoolSize, are stored exactly as set.
    /// </summary>
    public class MySqlConnectionObject
    {
        /// <summary>
        /// Server and Database are free strings with no format check; together with Uid and Pwd
        /// they make up the Basic category.
        /// </summary>
        [DataMember(Name="Server"),Description(""),DisplayName("Server"),Category("Basic") ]
        public string Server { get; set; }
        [DataMember(Name = "Database"),Description(""),DisplayName("Database"),Category("Basic")]
        public string Database { get; set; }
        /// <summary>
        /// The special value named in the Description is only a string here, and no separate
        /// authentication flag exists, so any special meaning comes from whatever reads Uid.
        /// </summary>
        [DataMember(Name ="Uid"),Description("Uid=auth_windows for windows authentication"),DisplayName("Uid"), Category("Basic")]
        public string Uid { get; set; }
        [DataMember(Name ="Pwd"), Description(""), DisplayName("Pwd"), Category("Basic")]
        public string Pwd { get; set; }
        /// <summary>
        /// Port is the only option in the Network category; null means no port was chosen, which
        /// differs from an explicit 0.
        /// </summary>
        [DataMember(Name ="Port"),Description("" ),DisplayName("Port") ,Category("Network")]
        public int? Port { get; set; }
        /// <summary>
        /// Encrypt and SslMode are independent nullable values that this class does not reconcile,
        /// so both may be set at once, for example Encrypt false with SslMode Required.
        /// </summary>
        [DataMember(Name="Encrypt"), Description(""), DisplayName("Encrypt"), Category("Encryption")]
        public bool? Encrypt { get; set; }
        /// <summary>
        /// Takes one of the five SslModeEnum values, None through VerifyFull, or null when unset.
        /// </summary>
        [DataMember(Name = "SslMode"), Description(""), DisplayName("SslMode"), Category("Encryption")]
        public SslModeEnum? SslMode { get; set; }
        /// <summary>
        /// CertificateFile and CertificatePassword are plain strings, and nothing ties them to
        /// CertificateThumbprint, so a file and a thumbprint can both be filled in.
        /// </summary>
        [DataMember(Name = "CertificateFile"), Description(""), DisplayName("CertificateFile"), Category("Encryption")]
        public string CertificateFile { get; set; }
        [DataMember(Name = "CertificatePassword"), Description(""), DisplayName("CertificatePassword"), Category("Encryption")]
        public string CertificatePassword { get; set; }
        /// <summary>
        /// The DataMember name has spaces ('Certificate Store Location') unlike the property name,
        /// so lookups by serialized name need the spaced text; the default in the Description is
        /// text only, and the property starts null.
        /// </summary>
        [DataMember(Name = "Certificate Store Location"), Description("Default:CurrentUser"), DisplayName("Certificate Store Location"), Category("Encryption")]
        public string CertificateStoreLocation { get; set; }
        [DataMember(Name = "Certificate Thumbprint"), Description("         "), DisplayName("Certificate Thumbprint"), Category("Encryption")]
        public string CertificateThumbprint { get; set; }
        [DataMember(Name = "AllowBatch"), Description("                        "), DisplayName("AllowBatch"), Category("Misc")]
        public bool? AllowBatch { get; set; }
        [DataMember(Name = "AllowUserVariables"), Description("                        "), DisplayName("AllowUserVariables"), Category("Misc")]
        public bool? AllowUserVariables { get; set; }
        /// <summary>
        /// AllowZeroDateTime and ConvertZeroDateTime are separate flags that can both be true;
        /// which one wins is left to the code that consumes them.
        /// </summary>
        [DataMember(Name = "AllowZeroDateTime"), Description("Returns a MySqlDateTime object for invalid values and a System.DateTime object for valid values.   "), DisplayName("AllowZeroDateTime"), Category("Misc")]
        public bool? AllowZeroDateTime { get; set; }
        [DataMember(Name = "ConvertZeroDateTime"), Description("Returns System.DateTime.MinValue valued System.DateTime object for invalid values and a System.DateTime object for valid values.              "), DisplayName("ConvertZeroDateTime"), Category("Misc")]
        public bool? ConvertZeroDateTime { get; set; }
        [DataMember(Name = "AutoEnlist"), Description("The use of auto enlist transactionscope (default behaviour) could cause trouble in medium trust environments."), DisplayName("AutoEnlist"), Category("Misc")]
        public bool? AutoEnlist { get; set; }
        [DataMember(Name = "CheckParameters"), Description("Some permissions and value casting related errors reported fixed when using this connection option."), DisplayName("CheckParameters"), Category("Misc")]
        public bool? CheckParameters { get; set; }
        [DataMember(Name = "UseProcedureBodies"), Description("The default behaviour is to read tables mysql.proc/INFORMATION_SCHEMA.ROUTINES and try to map provided command parameter values to the called procedures parameters and type cast values accordingly. This can be troublesome if permissions to the (aforementioned) sproc info tables are insufficient. The driver will not automatically map the parameters so you must manually set parameter types and you must also make sure to add the parameters to the command object in the exact order as appeared in the procedure definition."), DisplayName("UseProcedureBodies"), Category("Misc")]
        public bool? UseProcedureBodies { get; set; }
        /// <summary>
        /// The DataMember key is lowercase 'tablecache' while the property is Tablecache; it pairs
        /// with DefaultTableCacheAge, whose 60-second default exists only in its Description, so
        /// the age stays null unless set.
        /// </summary>
        [DataMember(Name = "tablecache"), Description(""), DisplayName("tablecache"), Category("Misc")]
        public bool? Tablecache { get; set; }
        [DataMember(Name = "DefaultTableCacheAge"), Description("Specifying DefaultTableCacheAge is optional, default value is 60 seconds."), DisplayName("DefaultTableCacheAge"), Category("Misc") ]
        public int? DefaultTableCacheAge { get; set; }
        [DataMember(Name = "UseAffectedRows"), Description(""), DisplayName("UseAffectedRows"), Category("Misc")]
        public bool? UseAffectedRows { get; set; }
        [DataMember(Name = "UseCompression"), Description(""), DisplayName("UseCompression"), Category("Misc")]
        public bool? UseCompression { get; set; }
        [DataMember(Name = "UseUsageAdvisor"), Description(""), DisplayName("UseUsageAdvisor"), Category("Misc")]
        public bool? UseUsageAdvisor { get; set; }
        [DataMember(Name = "UsePerformanceMonitor"), Description(""), DisplayName("UsePerformanceMonitor"), Category("Misc")]
        public bool? UsePerformanceMonitor { get; set; }
        /// <summary>
        /// Pooling, the two pool sizes, ConnectionReset, ConnectionLifeTime and
        /// CacheServerProperties are set independently, so pool sizes can be given while Pooling is
        /// null or false.
        /// </summary>
        [DataMember(Name = "Pooling"), Description("From version 6.2 idle connections are removed from the pool, freeing resources on the client (sockets) and the server (sockets and threads). Do not manually keep (global) connections and open close. Keep connection object creation and disposal as tight as possible, this might be counterintuitive but pooling mechanisms will take care of caching well and your code will be cleaner."), DisplayName("Pooling"), Category("Misc")]
        public bool? Pooling { get; set; }
        [DataMember(Name = "MinimumPoolSize"), Description(""), DisplayName("MinimumPoolSize"), Category("Misc")]
        public int? MinimumPoolSize { get; set; }
        [DataMember(Name = "MaximumPoolSize"), Description(""), DisplayName("MaximumPoolSize"), Category("Misc")]
        public int? MaximumPoolSize { get; set; }
        [DataMember(Name = "ConnectionReset"), Description("Makes an additional round trip to the server when obtaining a connection from the pool and connection state will be reset."), DisplayName("ConnectionReset"), Category("Misc")]
        public bool? ConnectionReset { get; set; }
        /// <summary>
        /// Held as whole seconds in an int, so a five-minute lifetime is stored as 300.
        /// </summary>
        [DataMember(Name = "ConnectionLifeTime"), Description("This is useful in load balancing scenarios when available servers change you don't want 100 constant connections in the pool pointing to only one server. Specified in seconds, the amount of time after connection object creation the connection will be destroyed. Destruction will only happen when connections are returned to pool."), DisplayName("ConnectionLifeTime"), Category("Misc")]
        public int? ConnectionLifeTime { get; set; }
        [DataMember(Name = "CacheServerProperties"), Description("A connection might be long lived in the pool, however the connections server settings are updated (SHOW VARIABLES command) each time returned to the pool. This makes the client use of the connection object up to date with the correct server settings. However this causes a round trip and to optimize pooling performance this behaviour can be turned off."), DisplayName("CacheServerProperties"), Category("Misc")]
        public bool? CacheServerProperties { get; set; }
        /// <summary>
        /// Also whole seconds: a value of 30 asks for a keep-alive packet every 30 seconds, per the
        /// Description.
        /// </summary>
        [DataMember(Name = "Keepalive"), Description("Keep TCP Sockets alive. Number of seconds between each keep-alive package send."), DisplayName("Keepalive"), Category("Misc") ]
        public int? Keepalive { get; set; }
        [DataMember(Name = "OldGuids"), Description("Use BINARY(16) GUIDs"), DisplayName("OldGuids"), Category("Misc")]
        public bool? OldGuids { get; set; }
        /// <summary>
        /// The cache size of 25 named in the Description is not applied here; the property stays
        /// null until set.
        /// </summary>
        [DataMember(Name = "ProcedureCacheSize"), Description("Stored Procedure Cache The default is 25, meaning that stored procedure meta data (such as input/output data types etc) for the latest 25 called procedures will be cached in client memory."), DisplayName("ProcedureCacheSize"), Category("Misc")]
        public int? ProcedureCacheSize { get; set; }
        /// <summary>
        /// Serialized under the lowercase key 'sqlservermode', unlike the capitalised property
        /// name.
        /// </summary>
        [DataMember(Name = "sqlservermode"), Description("Allow square brackets around symbols (instead of backticks). This enables Visual Studio wizards that bracket symbols with [] to work with Connector/Net. This option incurs a performance hit, so should only be used if necessary."), DisplayName("sqlservermode"), Category("Misc")]
        public bool? Sqlservermode { get; set; }
        /// <summary>
        /// The DataMember name is the lowercase spaced phrase 'default command timeout', so it
        /// differs from DefaultCommandTimeout in both case and spacing.
        /// </summary>
        [DataMember(Name = "default command timeout"), Description("Specifying default command timeout. Use this one to specify a default command timeout for the connection. Please note that the property in the connection string does not supercede the individual command timeout property on an individual command object."), DisplayName("default command timeout"), Category("Misc")]
        public int? DefaultCommandTimeout { get; set; }
        /// <summary>
        /// Serialized as 'Connection Timeout' with a space; the value is whole seconds, so 15 waits
        /// fifteen seconds before the attempt fails.
        /// </summary>
        [DataMember(Name = "Connection Timeout"), Description("Specifying connection attempt timeout. Use this one to specify the length in seconds to wait for a server connection before terminating the attempt and receive an error."), DisplayName("Connection Timeout"), Category("Misc")]
        public int? ConnectionTimeout { get; set; }
        /// <summary>
        /// Serialized as 'Ignore Prepare' with a space, unlike the property name.
        /// </summary>
        [DataMember(Name = "Ignore Prepare"), Description("Inactivating prepared statements. Use this one to instruct the provider to ignore any command prepare statements and prevent corruption issues with server side prepared statements."), DisplayName("Ignore Prepare"), Category("Misc")]
        public bool? IgnorePrepare { get; set; }
        /// <summary>
        /// ProtocolEnum members are lowercase, spelling the same words the Description lists; null
        /// leaves the choice unset rather than picking socket.
        /// </summary>
        [DataMember(Name = "Protocol"), Description("Specifying network protocol. Use this one to specify which network protocol to use for the connection. 'socket' is the default value used if the key isn't specified. Value 'tcp' is an equivalent for 'socket'. Use 'pipe' to use a named pipes connection, 'unix' for a Unix socket connection and 'memory' to use MySQL shared memory."), DisplayName("Protocol"), Category("Misc")]
        public ProtocolEnum? Protocol { get; set; }
        /// <summary>
        /// Relevant only when Protocol is memory, but the class does not enforce that pairing.
        /// </summary>
        [DataMember(Name = "Shared Memory Name"), Description("Shared memory protocol (set Protocol to memory."), DisplayName("Shared Memory Name"), Category("Misc")]
        public string SharedMemoryName { get; set; }
        /// <summary>
        /// Pairs with Protocol pipe; the 'mysql' default in the Description is text only, so
        /// PipeName stays null when unset.
        /// </summary>
        [DataMember(Name = "PipeName"), Description("It's possible to explicit set the pipe name used for communication, if not set, 'mysql' is the default value."), DisplayName("PipeName"), Category("Misc")]
        public string PipeName { get; set; }
        /// <summary>
        /// Free text with no check against known character set names.
        /// </summary>
        [DataMember(Name = "CharSet"), Description("Use this one to specify which character set to use to encode queries sent to the server."), DisplayName("CharSet"), Category("Misc")]
        public string CharSet { get; set; }
    }
}
