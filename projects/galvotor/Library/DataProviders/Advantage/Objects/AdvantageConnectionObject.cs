/*
 * Holds Advantage database settings as plain get/set properties over private fields, most of which
 * carry defaults. Each property has three kinds of metadata. DisplayName, Category and Description
 * come from System.ComponentModel, and DataMember sets a key name that can differ from the
 * property name, such as "Data Source" or "User ID". The categories split the settings into three
 * groups: connection-string options (1.x), adslocal.cfg values (2.) and an ads.ini value (3.). No
 * setter validates or converts its input, so any string or integer is stored as given.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.Advantage.Objects
{
    public class AdvantageConnectionObject
    {

        /// <summary>
        /// Has no initializer, so it starts as null, as do the other connection-string fields below
        /// without a default.
        /// </summary>
        private string _dataSource;
        /// <summary>
        /// Defaults to CDX, one of the four table types named in the TableType description.
        /// </summary>
        private string _TableType = "CDX";
        private string _UserID;
        private string _Password;
        private string _CommType;
        private string _Compression;
        private string _IncrementUserCount;
        private string _InitialCatalog;
        private string _LockMode;
        private string _Pooling;
        private string _ReadOnly;
        /// <summary>
        /// Held as a string, not an int, even though the description maps numbers to server kinds;
        /// "1" is the value that description gives for LOCAL.
        /// </summary>
        private string _ServerType = "1";
        private string _ShowDeleted;
        private string _StoredProcedureConnection;
        /// <summary>
        /// Starts as the uppercase text "FALSE", matching the TRUE|FALSE form given in its
        /// description, while the other boolean-like fields start as null.
        /// </summary>
        private string _TrimTrailingSpaces = "FALSE";

        /// <summary>
        /// These integer defaults (20, 50, 75, 500 and 1000) match the defaults stated in the
        /// descriptions of the matching adslocal.cfg properties.
        /// </summary>
        private int _CONNECTIONS = 20;
        private int _TABLES = 50;
        private int _INDEXES = 75;
        private int _LOCKS = 500;
        private int _ERROR_LOG_MAX = 1000;
        /// <summary>
        /// Because this is a verbatim string, the value is the three characters C, colon and a
        /// single backslash.
        /// </summary>
        private string _ERROR_ASSERT_LOGS = @"C:\";
        private string _ANSI_CHAR_SET = "USA";
        private string _OEM_CHAR_SET = "USA";
        /// <summary>
        /// Milliseconds, so 20000 is a flush every 20 seconds.
        /// </summary>
        private int _FLUSH_FREQUENCY = 20000;
        /// <summary>
        /// Stored as an int flag rather than a bool: 0 means false and 1 means true, according to
        /// its description.
        /// </summary>
        private int _LOWERCASE_ALL_PATHS = 0;
        /// <summary>
        /// Starts as an empty string rather than null; the description says to leave it empty on a
        /// desktop machine and set it to 1 on a server machine.
        /// </summary>
        private string _MTIER_LOCAL_CONNECTIONS = "";
				/// <summary>
				/// Does nothing itself; all starting values come from the field initializers above.
				/// </summary>
				public AdvantageConnectionObject()
				{

				}
		
        /// <summary>
        /// The numeric prefixes in the display names set the display order, because a property grid
        /// sorts alphabetically within each category by default.
        /// </summary>
        [DisplayName("01. Data Source")]
        [Category("1.1 ConnectionString Main")]
        [DataMember(Name = "Data Source")]
        [Description("")]
        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }
        [DataMember(Name = "TableType")]
        [DisplayName("02. TableType")]
        [Category("1.1 ConnectionString Main")]
        [Description("Supported types: ADT, CDX, VFP, and NTX.")]
        public string TableType
        {
            get { return _TableType; }
            set { _TableType = value; }
        }
        /// <summary>
        /// Numbering restarts at 01 in each category, so the numbers are only unique within one
        /// category.
        /// </summary>
        [DataMember(Name = "User ID")]
        [DisplayName("01. User ID")]
        [Description("")]
        [Category("1.2 ConnectionString Security")]
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        [Category("1.2 ConnectionString Security")]
        [Description("")]
        [DataMember(Name = "Password")]
        [DisplayName("02. Password")]
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        [DisplayName("01. CommType")]
        [DataMember(Name = "CommType")]
        [Description("Valid CommType values are")]
        [Category("1.3 ConnectionString Advanced Options")]
        public string CommType
        {
            get { return _CommType; }
            set { _CommType = value; }
        }
        /// <summary>
        /// The description states that compression is ignored for a local server type, but this
        /// class does not enforce that; the value is stored whatever ServerType holds.
        /// </summary>
        [DisplayName("02. Compression")]
        [DataMember(Name = "Compression")]
        [Category("1.3 ConnectionString Advanced Options")]
        [Description(@"If ServerType is set to LOCAL, the Compression property is ignored. Valid values are ALWAYS, INTERNET, NEVER. Bear in mind that if compression is turned off on the server no compression will take place no matter this client setting.")]
        public string Compression
        {
            get { return _Compression; }
            set { _Compression = value; }
        }
        [DisplayName("03. IncrementUserCount")]
        [Category("1.3 ConnectionString Advanced Options")]
        [Description("True|False" + " " + "Default value for IncrementUserCount is False")]
        [DataMember(Name = "IncrementUserCount")]
        public string IncrementUserCount
        {
            get { return _IncrementUserCount; }
            set { _IncrementUserCount = value; }
        }
        [Description("")]
        [Category("1.3 ConnectionString Advanced Options")]
        [DataMember(Name = "Initial Catalog")]
        [DisplayName("04. Initial Catalog")]
        public string InitialCatalog
        {
            get { return _InitialCatalog; }
            set { _InitialCatalog = value; }
        }
        [Description("COMPATIBLE|PROPRIETARY" + " " + "Applicable to CDX and NTX TableTypes" + " " + "Default value (that will lock tables) is PROPRIETARY")]
        [DataMember(Name = "LockMode")]
        [Category("1.3 ConnectionString Advanced Options")]
        [DisplayName("05. LockMode")]
        public string LockMode
        {
            get { return _LockMode; }
            set { _LockMode = value; }
        }
        [DisplayName("06. Pooling")]
        [Description("True|False" + " " + "Default values for pooling is true, with the options Min Pool Size=0, Max Pool Size=100, Connection Lifetime=0 (in seconds, 0 meaning it will never recycle)")]
        [Category("1.3 ConnectionString Advanced Options")]
        [DataMember(Name = "Pooling")]
        public string Pooling
        {
            get { return _Pooling; }
            set { _Pooling = value; }
        }
        [Category("1.3 ConnectionString Advanced Options")]
        [DisplayName("07. ReadOnly")]
        [DataMember(Name = "ReadOnly")]
        [Description("TRUE|FALSE")]
        public string ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }
        /// <summary>
        /// Any string is accepted, including values outside the four listed in the description.
        /// </summary>
        [DataMember(Name = "ServerType")]
        [Category("1.3 ConnectionString Advanced Options")]
        [Description("LOCAL = 1, REMOTE = 2, LOCAL|REMOTE = 3, AIS = 4")]
        [DisplayName("08. ServerType")]
        public string ServerType
        {
            get { return _ServerType; }
            set { _ServerType = value; }
        }

        /// <summary>
        /// Like LockMode, this applies only to CDX and NTX tables according to its description, and
        /// it is stored regardless of TableType.
        /// </summary>
        [Description("True|False" + " " + "Applicable to CDX and NTX TableTypes. ")]
        [DisplayName("09. ShowDeleted")]
        [DataMember(Name = "ShowDeleted")]
        [Category("1.3 ConnectionString Advanced Options")]
        public string ShowDeleted
        {
            get { return _ShowDeleted; }
            set { _ShowDeleted = value; }
        }
        [DataMember(Name = "StoredProcedureConnection")]
        [DisplayName("10. StoredProcedureConnection")]
        [Description("True|False" + " " + "Default value is false, meaning that the stored procedure will increment the server user count, preventing connections when user count reaches its maximum.")]
        [Category("1.3 ConnectionString Advanced Options")]
        public string StoredProcedureConnection
        {
            get { return _StoredProcedureConnection; }
            set { _StoredProcedureConnection = value; }
        }
        [DisplayName("11. TrimTrailingSpaces")]
        [Description("TRUE|FALSE" + " " + "Fields of type String will have trailing white spaced trimmed on retrieval.")]
        [DataMember(Name = "TrimTrailingSpaces")]
        [Category("1.3 ConnectionString Advanced Options")]
        public string TrimTrailingSpaces
        {
            get { return _TrimTrailingSpaces; }
            set { _TrimTrailingSpaces = value; }
        }
        /// <summary>
        /// The adslocal.cfg settings start here and are integers apart from the path and
        /// character-set names; setters accept zero or negative values unchecked.
        /// </summary>
        [Category("2. Config (adslocal.cfg)")]
        [Description("Number of Connections, Default = 20)")]
        [DataMember(Name = "CONNECTIONS")]
        [DisplayName("01. Connections")]
        public int CONNECTIONS
        {
            get { return _CONNECTIONS; }
            set { _CONNECTIONS = value; }
        }
        [Description("Number of Tables, Default = 50)")]
        [DataMember(Name = "TABLES")]
        [Category("2. Config (adslocal.cfg)")]
        [DisplayName("02. Tables")]
        public int TABLES
        {
            get { return _TABLES; }
            set { _TABLES = value; }
        }
        [DataMember(Name = "INDEXES")]
        [Description("Number of Index Files, Default = 75)")]
        [DisplayName("03. Indexes")]
        [Category("2. Config (adslocal.cfg)")]
        public int INDEXES
        {
            get { return _INDEXES; }
            set { _INDEXES = value; }
        }
        [DataMember(Name = "LOCKS")]
        [DisplayName("04. Locks")]
        [Description("Number of Data Locks,Default = 500)")]
        [Category("2. Config (adslocal.cfg)")]
        public int LOCKS
        {
            get { return _LOCKS; }
            set { _LOCKS = value; }
        }
        [Description(" Maximum Size of Error Log (in KBytes), Default = 1000 KBytes)")]
        [DataMember(Name = "ERROR_LOG_MAX")]
        [Category("2. Config (adslocal.cfg)")]
        [DisplayName("05. Error Log Max")]
        public int ERROR_LOG_MAX
        {
            get { return _ERROR_LOG_MAX; }
            set { _ERROR_LOG_MAX = value; }
        }
        /// <summary>
        /// Changing this path has no effect inside this class; it is only stored and exposed.
        /// </summary>
        [DataMember(Name = "ERROR_ASSERT_LOGS")]
        [Category("2. Config (adslocal.cfg)")]
        [DisplayName("06. Error Assert Logs")]
        [Description(@"Error Log and Assert Log Path, Default = C:\\)")]
        public string ERROR_ASSERT_LOGS
        {
            get { return _ERROR_ASSERT_LOGS; }
            set { _ERROR_ASSERT_LOGS = value; }
        }
        [Description("ANSI Character Set, Default = Use the currently configured ANSI character set that is active on the workstation. If you do not wish to use the ANSI character set that is active on the current workstation, the available ANSI character sets to be used are: Danish, Dutch, Engl(Amer), Engl(UK), Engl(Can), Finnish, French, French Can, German, Duden_DE, Icelandic, Italian, Norwegian, Portuguese, Spanish, Span(Mod), Swedish, Russian, ASCII, Turkish, Polish, Baltic, or Ukrainian)")]
        [DisplayName("07. ANSI Char Set")]
        [DataMember(Name = "ANSI_CHAR_SET")]
        [Category("2. Config (adslocal.cfg)")]
        public string ANSI_CHAR_SET
        {
            get { return _ANSI_CHAR_SET; }
            set { _ANSI_CHAR_SET = value; }
        }
        /// <summary>
        /// Takes a name from the fixed option list in its description, but any string is kept as
        /// given.
        /// </summary>
        [DataMember(Name = "OEM_CHAR_SET")]
        [Category("2. Config (adslocal.cfg)")]
        [Description("OEM/Localized Character Set, Default = USA" + " " + "Options are: USA, DANISH, DUTCH, FINNISH, FRENCH, GERMAN, GREEK437, GREEK851, ICELD850, ICELD861, ITALIAN, NORWEGN, PORTUGUE, SPANISH, SWEDISH, MAZOVIA, PC_LATIN, ISOLATIN, RUSSIAN, NTXCZ852, NTXCZ895, NTXSL852, NTXSL895, NTXHU852, NTXPL852, TURKISH, or BOSNIAN)")]
        [DisplayName("08. OEM Char Set")]
        public string OEM_CHAR_SET
        {
            get { return _OEM_CHAR_SET; }
            set { _OEM_CHAR_SET = value; }
        }
        [DataMember(Name = "FLUSH_FREQUENCY")]
        [Category("2. Config (adslocal.cfg)")]
        [Description("Local File Flush Frequency (in milliseconds), Default = 20000 ms (20 seconds))")]
        [DisplayName("09. Flush Frequency")]
        public int FLUSH_FREQUENCY
        {
            get { return _FLUSH_FREQUENCY; }
            set { _FLUSH_FREQUENCY = value; }
        }
        /// <summary>
        /// Setters accept any int, not just the 0 and 1 options that the description lists.
        /// </summary>
        [DataMember(Name = "LOWERCASE_ALL_PATHS")]
        [Description("Lowercase All Paths" + " " + "Default = 0 (false)" + " " + "Options are: 0 (for false) and 1 (for true)" + " " + "Option to force the Linux Advantage Local Server SO to lowercase all paths and filenames before attempting to access them on disk. This option is ignored by the Advantage Local Server DLL for Windows.)")]
        [DisplayName("10 Lowercase all Paths")]
        [Category("2. Config (adslocal.cfg)")]
        public int LOWERCASE_ALL_PATHS
        {
            get { return _LOWERCASE_ALL_PATHS; }
            set { _LOWERCASE_ALL_PATHS = value; }
        }

        /// <summary>
        /// This is the only property in the ads.ini category, separate from the adslocal.cfg group
        /// above.
        /// </summary>
        [Category("3. Config (ads.ini)")]
        [DisplayName("01. Mtier local connections")]
        [Description("Server config setting, leave empty when collector runs on a desktop machine. set to 1 when collector runs on a server machine. (Resolves error code: 5185 AE_LOCAL_CONN_RESTRICTED)")]
        [DataMember(Name = "MTIER_LOCAL_CONNECTIONS")]
        public string MTIER_LOCAL_CONNECTIONS
        {
            get { return _MTIER_LOCAL_CONNECTIONS; }
            set { _MTIER_LOCAL_CONNECTIONS = value; }
        }
    }

}
