/*
 * Holds the user-interface strings for configuration editors as plain read/write string
 * properties: connection-test texts, proxy settings, delimited-text, spreadsheet and fixed-length
 * file editors, a folder-or-web-service editor and a web-service connection editor. Each property
 * carries a LanguageItem attribute with an English text and has its own private backing field. No
 * field has an initializer, so a value stays null until its setter runs. The class has no logic
 * beyond what LanguageItemsBase supplies, and no method here fills the properties; only the
 * setters change them.
 */
namespace galvotor.Common.UI.Config.Editor
{
    public class LanguageItems : galvotor.Library.Language.Objects.LanguageItemsBase
    {
        #region Fields
        /// <summary>
        /// Every field below backs exactly one property of the same name without the leading
        /// underscore; none has an initializer, so each reads as null until its property is
        /// assigned.
        /// </summary>
        private string _TestAndStandAloneGetConfigItemDisplayName;
        private string _TestAndStandAloneGetConfigItemHelpText;
        private string _ConnectionStringControlButtonText;
        private string _DataConnectionEditorButtonEditText;
        private string _ConfigItemsTextAndButtonControlBaseButtonShowEditorText;
        private string _DataConnectionEditorButtonTestText;
        private string _DataConnectionEditorTestConnectionWasSuccessfulMessage;
        private string _DataConnectionEditorTestConnectionFailedMessage;
        private string _DataConnectionEditorTestConnectionNotImplementedMessage;
        private string _DataConnectionEditorTestConnectionResultDialogTitle;
        private string _ProxySettingsByPassForLocal;
        private string _ProxySettingsUseDefaultProxy;
        private string _ProxySettingsHostAndPort;
        private string _ProxySettingsHostAndPortDescription;
        private string _ProxySettingsUseDefaultCredentials;
        private string _ProxySettingsUserName;
        private string _ProxySettingsPassWord;
        /// <summary>
        /// Five fields in this list, the two grid column captions and the three file-location
        /// labels, back properties whose attribute text is the same word, 'Files'; they are
        /// separate fields, so setting one leaves the others untouched.
        /// </summary>
        private string _TextFileConnectionEditorGridFileLocationsColumnCaption;
        private string _ConnectionStringPopUpConnectionStringLabelText;
        private string _ConnectionDialogTitle;
        private string _ConnectionDialogButtonOkText;
        private string _ConnectionDialogButtonCancelText;
        private string _TextFileConnectionEditorLabelFileLocations;
        private string _TextFileConnectionEditorLabelDelimiter;
        private string _TextFileConnectionEditorLabelQuote;
        private string _TextFileConnectionEditorLabelEscape;
        private string _TextFileConnectionEditorLabelComment;
        private string _TextFileConnectionEditorLabelEncoding;
        private string _ExcelFileConnectionEditorGridFileLocationsColumnCaption;
        private string _ExcelFileConnectionEditorLabelFileLocations;
        private string _TextFileFixedLengthConnectionEditorLabelFileLocations;
        private string _TextFileFixedLengthConnectionEditorLabelLinesPerTextBlock;
        private string _AfasProfitConnectionEditorLabelMode;
        private string _AfasProfitConnectionEditorLabelFile;
        private string _AfasProfitConnectionEditorLabelServer;
        private string _AfasProfitConnectionEditorLabelToken;
        private string _AfasProfitConnectionEditorLabelTables;
        private string _AfasProfitConnectionEditorLabelTable;
        private string _AfasProfitConnectionEditorModeComboBoxFileDescription;
        private string _AfasProfitConnectionEditorModeComboBoxWebDescription;
        private string _AfasProfitConnectionEditorPageSize;
        /// <summary>
        /// The fields from here to the end of the list back the web-service connection editor
        /// strings: endpoint, authentication type and choices, credentials and one custom header
        /// pair.
        /// </summary>
        private string _ODataSAPS4HanaCloudEditorLabelWebserviceEndpoint;
        private string _ODataSAPS4HanaCloudModeBasicAuthenticationType;
        private string _ODataSAPS4HanaCloudModeBasicAuthenticationComboBoxDescription;
        private string _ODataSAPS4HanaCloudModeAPIKeyAuthenticationComboBoxDescription;
        private string _ODataSAPS4HanaCloudModeCustomHeader1AuthenticationComboBoxDescription;
        private string _ODataSAPS4HanaCloudEditorLabelUserName;
        private string _ODataSAPS4HanaCloudConnectionEditorPassword;
        private string _ODataSAPS4HanaCloudEditorLabelAPIKey;
        private string _ODataSAPS4HanaCloudEditorLabelCustomHeader1Key;
        private string _ODataSAPS4HanaCloudEditorLabelCustomHeader1Value;


        #endregion Fields
        #region Constructors
        /// <summary>
        /// Does nothing beyond the implicit base constructor call; a public parameterless
        /// constructor lets the type be created without arguments, and every property starts unset.
        /// </summary>
        public LanguageItems() { }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// The attribute text holds one composite-format slot, {0}; formatted with 7 it reads
        /// 'ConfigItem 7'. The getter returns only what was last assigned, never the attribute text
        /// itself.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("ConfigItem {0}")]
        public string TestAndStandAloneGetConfigItemDisplayName
        {
            get 
            {
                return _TestAndStandAloneGetConfigItemDisplayName;
            }
            set 
            {
                _TestAndStandAloneGetConfigItemDisplayName = value;
            }
        }

        /// <summary>
        /// Here {0} sits inside single quotes, so formatting with Name gives: This is a help text
        /// for ConfigItem 'Name'.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("This is a help text for ConfigItem '{0}'")]
        public string TestAndStandAloneGetConfigItemHelpText
        {
            get 
            {
                return _TestAndStandAloneGetConfigItemHelpText;
            }
            set 
            {
                _TestAndStandAloneGetConfigItemHelpText = value;
            }
        }
        /// <summary>
        /// 'Edit' is the attribute text of three properties in a row: this caption, the
        /// data-connection editor's edit button and the show-editor button of the text-and-button
        /// control base.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Edit")]
        public string ConnectionStringControlButtonText
        {
            get
            {
                return _ConnectionStringControlButtonText;
            }
            set
            {
                _ConnectionStringControlButtonText = value;
            }
        }
        /// <summary>
        /// Kept apart from the connection-string caption above even though both carry 'Edit', so
        /// either screen's wording can change alone.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Edit")]
        public string DataConnectionEditorButtonEditText
        {
            get
            {
                return _DataConnectionEditorButtonEditText;
            }
            set
            {
                _DataConnectionEditorButtonEditText = value;
            }
        }
        /// <summary>
        /// Third 'Edit' caption; its setter overwrites only its own field.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Edit")]
        public string ConfigItemsTextAndButtonControlBaseButtonShowEditorText
        {
            get
            {
                return _ConfigItemsTextAndButtonControlBaseButtonShowEditorText;
            }
            set
            {
                _ConfigItemsTextAndButtonControlBaseButtonShowEditorText = value;
            }
        }
        /// <summary>
        /// Test-button caption of the same editor whose edit caption is above; the next four
        /// properties supply the texts around the test outcome.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Test")]
        public string DataConnectionEditorButtonTestText
        {
            get
            {
                return _DataConnectionEditorButtonTestText;
            }
            set
            {
                _DataConnectionEditorButtonTestText = value;
            }
        }
        /// <summary>
        /// Success text of a connection test; with the failure and not-implemented texts below it
        /// forms a set of three outcome messages.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Connection was successful")]
        public string DataConnectionEditorTestConnectionWasSuccessfulMessage
        {
            get
            {
                return _DataConnectionEditorTestConnectionWasSuccessfulMessage;
            }
            set
            {
                _DataConnectionEditorTestConnectionWasSuccessfulMessage = value;
            }
        }
        /// <summary>
        /// Failure text of the connection test; it is a fixed sentence with no slot for an error
        /// detail.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Connection failed")]
        public string DataConnectionEditorTestConnectionFailedMessage
        {
            get
            {
                return _DataConnectionEditorTestConnectionFailedMessage;
            }
            set
            {
                _DataConnectionEditorTestConnectionFailedMessage = value;
            }
        }
        /// <summary>
        /// Third outcome text, for a test that has no implementation behind it; like the others it
        /// has no format slot.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Test connection not implemented")]
        public string DataConnectionEditorTestConnectionNotImplementedMessage
        {
            get
            {
                return _DataConnectionEditorTestConnectionNotImplementedMessage;
            }
            set
            {
                _DataConnectionEditorTestConnectionNotImplementedMessage = value;
            }
        }
        /// <summary>
        /// Dialog title kept apart from the three outcome texts; none of the four has a format
        /// slot.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Test Connection")]
        public string DataConnectionEditorTestConnectionResultDialogTitle
        {
            get
            {
                return _DataConnectionEditorTestConnectionResultDialogTitle;
            }
            set
            {
                _DataConnectionEditorTestConnectionResultDialogTitle = value;
            }
        }
        /// <summary>
        /// The proxy settings texts start here: option captions, the host-and-port field with its
        /// format hint, and the credential labels.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Bypass local")]
        public string ProxySettingsByPassForLocal
        {
            get
            {
                return _ProxySettingsByPassForLocal;
            }
            set
            {
                _ProxySettingsByPassForLocal = value;
            }
        }
        /// <summary>
        /// Caption for the use-default-proxy option; it is read independently of the bypass caption
        /// above.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Use default proxy")]
        public string ProxySettingsUseDefaultProxy
        {
            get
            {
                return _ProxySettingsUseDefaultProxy;
            }
            set
            {
                _ProxySettingsUseDefaultProxy = value;
            }
        }
        /// <summary>
        /// Label for the host-and-port field; its format hint is the next property.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Host and Port")]
        public string ProxySettingsHostAndPort
        {
            get
            {
                return _ProxySettingsHostAndPort;
            }
            set
            {
                _ProxySettingsHostAndPort = value;
            }
        }
        /// <summary>
        /// The brackets in this hint mark optional parts: the whole value may be left empty, and
        /// ':port' may be left off after the host.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Example of format: [http://host[:port]]")]
        public string ProxySettingsHostAndPortDescription
        {
            get
            {
                return _ProxySettingsHostAndPortDescription;
            }
            set
            {
                _ProxySettingsHostAndPortDescription = value;
            }
        }
        /// <summary>
        /// Caption for using default credentials, followed by the user name and password labels.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Use default credentials")]
        public string ProxySettingsUseDefaultCredentials
        {
            get
            {
                return _ProxySettingsUseDefaultCredentials;
            }
            set
            {
                _ProxySettingsUseDefaultCredentials = value;
            }
        }
        /// <summary>
        /// 'Username' is written as one word here, while the web-service editor's label further
        /// down reads 'User name'.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Username")]
        public string ProxySettingsUserName
        {
            get
            {
                return _ProxySettingsUserName;
            }
            set
            {
                _ProxySettingsUserName = value;
            }
        }
        /// <summary>
        /// 'Password' also appears later as the text of the web-service password label; the two are
        /// separate properties.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Password")]
        public string ProxySettingsPassWord
        {
            get
            {
                return _ProxySettingsPassWord;
            }
            set
            {
                _ProxySettingsPassWord = value;
            }
        }
        /// <summary>
        /// Column caption of the file grid in the delimited-text editor; the file-location label
        /// further down carries the same word.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Files")]
        public string TextFileConnectionEditorGridFileLocationsColumnCaption
        {
            get
            {
                return _TextFileConnectionEditorGridFileLocationsColumnCaption;
            }
            set
            {
                _TextFileConnectionEditorGridFileLocationsColumnCaption = value;
            }
        }
        /// <summary>
        /// Label text for the connection string in the pop-up, the only property here whose name
        /// refers to a pop-up.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Connection string")]
        public string ConnectionStringPopUpConnectionStringLabelText
        {
            get
            {
                return _ConnectionStringPopUpConnectionStringLabelText;
            }
            set
            {
                _ConnectionStringPopUpConnectionStringLabelText = value;
            }
        }
        /// <summary>
        /// Title and button captions of the connection dialog; like every other property here, each
        /// returns null until it is assigned.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Connection")]
        public string ConnectionDialogTitle
        {
            get
            {
                return _ConnectionDialogTitle;
            }
            set
            {
                _ConnectionDialogTitle = value;
            }
        }
        /// <summary>
        /// Button captions 'Ok' and 'Cancel' for the connection dialog, each stored in its own
        /// property.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Ok")]
        public string ConnectionDialogButtonOkText
        {
            get
            {
                return _ConnectionDialogButtonOkText;
            }
            set
            {
                _ConnectionDialogButtonOkText = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Cancel")]
        public string ConnectionDialogButtonCancelText
        {
            get
            {
                return _ConnectionDialogButtonCancelText;
            }
            set
            {
                _ConnectionDialogButtonCancelText = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Files")]
        public string TextFileConnectionEditorLabelFileLocations
        {
            get
            {
                return _TextFileConnectionEditorLabelFileLocations;
            }
            set
            {
                _TextFileConnectionEditorLabelFileLocations = value;
            }
        }
        /// <summary>
        /// Delimiter, quote, escape and comment labels plus the encoding label of the
        /// delimited-text editor follow, one property each.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Delimiter")]
        public string TextFileConnectionEditorLabelDelimiter
        {
            get
            {
                return _TextFileConnectionEditorLabelDelimiter;
            }
            set
            {
                _TextFileConnectionEditorLabelDelimiter = value;
            }
        }
        /// <summary>
        /// Quote and escape labels sit side by side; each property names a single text setting of
        /// the delimited-text editor.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Quote")]
        public string TextFileConnectionEditorLabelQuote
        {
            get
            {
                return _TextFileConnectionEditorLabelQuote;
            }
            set
            {
                _TextFileConnectionEditorLabelQuote = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Escape")]
        public string TextFileConnectionEditorLabelEscape
        {
            get
            {
                return _TextFileConnectionEditorLabelEscape;
            }
            set
            {
                _TextFileConnectionEditorLabelEscape = value;
            }
        }
        /// <summary>
        /// Comment label; the encoding label that follows closes the group of delimited-text
        /// settings.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Comment")]
        public string TextFileConnectionEditorLabelComment
        {
            get
            {
                return _TextFileConnectionEditorLabelComment;
            }
            set
            {
                _TextFileConnectionEditorLabelComment = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Encoding")]
        public string TextFileConnectionEditorLabelEncoding
        {
            get
            {
                return _TextFileConnectionEditorLabelEncoding;
            }
            set
            {
                _TextFileConnectionEditorLabelEncoding = value;
            }
        }
        /// <summary>
        /// The spreadsheet editor uses the 'Files' wording for both its grid caption and its label,
        /// through two properties of its own.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Files")]
        public string ExcelFileConnectionEditorGridFileLocationsColumnCaption
        {
            get
            {
                return _ExcelFileConnectionEditorGridFileLocationsColumnCaption;
            }
            set
            {
                _ExcelFileConnectionEditorGridFileLocationsColumnCaption = value;
            }
        }
        /// <summary>
        /// Second 'Files' text of the spreadsheet editor, this one for its label rather than its
        /// grid column.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Files")]
        public string ExcelFileConnectionEditorLabelFileLocations
        {
            get
            {
                return _ExcelFileConnectionEditorLabelFileLocations;
            }
            set
            {
                _ExcelFileConnectionEditorLabelFileLocations = value;
            }
        }
        /// <summary>
        /// The fixed-length text editor's file label, again 'Files'; the next property labels its
        /// lines-per-block setting.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Files")]
        public string TextFileFixedLengthConnectionEditorLabelFileLocations
        {
            get
            {
                return _TextFileFixedLengthConnectionEditorLabelFileLocations;
            }
            set
            {
                _TextFileFixedLengthConnectionEditorLabelFileLocations = value;
            }
        }
        /// <summary>
        /// Unlike the other labels this text has no spaces, 'LinesPerTextBlock', so it reads the
        /// same as the setting's name.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("LinesPerTextBlock")]
        public string TextFileFixedLengthConnectionEditorLabelLinesPerTextBlock
        {
            get
            {
                return _TextFileFixedLengthConnectionEditorLabelLinesPerTextBlock;
            }
            set
            {
                _TextFileFixedLengthConnectionEditorLabelLinesPerTextBlock = value;
            }
        }
        /// <summary>
        /// The following properties label the editor that can read either a folder of text files or
        /// a web service: mode, file, server, token and tables.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Mode")]
        public string AfasProfitConnectionEditorLabelMode
        {
            get
            {
                return _AfasProfitConnectionEditorLabelMode;
            }
            set
            {
                _AfasProfitConnectionEditorLabelMode = value;
            }
        }
        /// <summary>
        /// File label; the server and token labels follow as separate properties.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("File")]
        public string AfasProfitConnectionEditorLabelFile
        {
            get
            {
                return _AfasProfitConnectionEditorLabelFile;
            }
            set
            {
                _AfasProfitConnectionEditorLabelFile = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Server")]
        public string AfasProfitConnectionEditorLabelServer
        {
            get
            {
                return _AfasProfitConnectionEditorLabelServer;
            }
            set
            {
                _AfasProfitConnectionEditorLabelServer = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Token")]
        public string AfasProfitConnectionEditorLabelToken
        {
            get
            {
                return _AfasProfitConnectionEditorLabelToken;
            }
            set
            {
                _AfasProfitConnectionEditorLabelToken = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Tables")]
        public string AfasProfitConnectionEditorLabelTables
        {
            get
            {
                return _AfasProfitConnectionEditorLabelTables;
            }
            set
            {
                _AfasProfitConnectionEditorLabelTables = value;
            }
        }
        /// <summary>
        /// Carries the same text 'Tables' as the property just above, so the two labels show the
        /// same word until one of them is assigned.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Tables")]
        public string AfasProfitConnectionEditorLabelTable
        {
            get
            {
                return _AfasProfitConnectionEditorLabelTable;
            }
            set
            {
                _AfasProfitConnectionEditorLabelTable = value;
            }
        }
        /// <summary>
        /// Together with the next property this gives the two mode choices of that editor,
        /// file-based and web-service input.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Use Folder with text files as input")]
        public string AfasProfitConnectionEditorModeComboBoxFileDescription
        {
            get
            {
                return _AfasProfitConnectionEditorModeComboBoxFileDescription;
            }
            set
            {
                _AfasProfitConnectionEditorModeComboBoxFileDescription = value;
            }
        }
        /// <summary>
        /// Second mode choice; its text names a web service where the first names a folder of text
        /// files.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Use Web service as input")]
        public string AfasProfitConnectionEditorModeComboBoxWebDescription
        {
            get
            {
                return _AfasProfitConnectionEditorModeComboBoxWebDescription;
            }
            set
            {
                _AfasProfitConnectionEditorModeComboBoxWebDescription = value;
            }
        }
        /// <summary>
        /// Label text naming two settings at once, page size and buffer size, joined by a slash.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Pagesize / Buffersize")]
        public string AfasProfitConnectionEditorPageSize
        {
            get
            {
                return _AfasProfitConnectionEditorPageSize;
            }
            set
            {
                _AfasProfitConnectionEditorPageSize = value;
            }
        }
        /// <summary>
        /// The remaining properties serve the web-service connection editor: the endpoint label,
        /// the authentication-type label and choices, then the credential and custom-header labels.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Webservice endpoint")]
        public string ODataSAPS4HanaCloudEditorLabelWebserviceEndpoint
        {
            get
            {
                return _ODataSAPS4HanaCloudEditorLabelWebserviceEndpoint;
            }
            set
            {
                _ODataSAPS4HanaCloudEditorLabelWebserviceEndpoint = value;
            }
        }
        /// <summary>
        /// Despite the 'Basic' in its name, its text labels the authentication-type selector as a
        /// whole.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Authentication type")]
        public string ODataSAPS4HanaCloudModeBasicAuthenticationType
        {
            get
            {
                return _ODataSAPS4HanaCloudModeBasicAuthenticationType;
            }
            set
            {
                _ODataSAPS4HanaCloudModeBasicAuthenticationType = value;
            }
        }
        /// <summary>
        /// First of three authentication choices, alongside API key and custom header 1.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Basic authentication")]
        public string ODataSAPS4HanaCloudModeBasicAuthenticationComboBoxDescription
        {
            get
            {
                return _ODataSAPS4HanaCloudModeBasicAuthenticationComboBoxDescription;
            }
            set
            {
                _ODataSAPS4HanaCloudModeBasicAuthenticationComboBoxDescription = value;
            }
        }
        /// <summary>
        /// Second authentication choice, 'API key' with a lower-case k.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("API key")]
        public string ODataSAPS4HanaCloudModeAPIKeyAuthenticationComboBoxDescription
        {
            get
            {
                return _ODataSAPS4HanaCloudModeAPIKeyAuthenticationComboBoxDescription;
            }
            set
            {
                _ODataSAPS4HanaCloudModeAPIKeyAuthenticationComboBoxDescription = value;
            }
        }

        /// <summary>
        /// The '1' numbers the custom header; the key and value labels at the end belong to this
        /// choice.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Custom header 1")]
        public string ODataSAPS4HanaCloudModeCustomHeader1AuthenticationComboBoxDescription
        {
            get
            {
                return _ODataSAPS4HanaCloudModeCustomHeader1AuthenticationComboBoxDescription;
            }
            set
            {
                _ODataSAPS4HanaCloudModeCustomHeader1AuthenticationComboBoxDescription = value;
            }
        }
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("User name")]
        public string ODataSAPS4HanaCloudEditorLabelUserName
        {
            get
            {
                return _ODataSAPS4HanaCloudEditorLabelUserName;
            }
            set
            {
                _ODataSAPS4HanaCloudEditorLabelUserName = value;
            }
        }
        /// <summary>
        /// Same text as the proxy password label but a separate property.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Password")]
        public string ODataSAPS4HanaCloudConnectionEditorPassword
        {
            get
            {
                return _ODataSAPS4HanaCloudConnectionEditorPassword;
            }
            set
            {
                _ODataSAPS4HanaCloudConnectionEditorPassword = value;
            }
        }
        /// <summary>
        /// Differs from the API key choice above only in letter case: 'API Key' against 'API key'.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("API Key")]
        public string ODataSAPS4HanaCloudEditorLabelAPIKey
        {
            get
            {
                return _ODataSAPS4HanaCloudEditorLabelAPIKey;
            }
            set
            {
                _ODataSAPS4HanaCloudEditorLabelAPIKey = value;
            }
        }
        /// <summary>
        /// Key and value labels for the single custom header pair.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Custom header 1 key")]
        public string ODataSAPS4HanaCloudEditorLabelCustomHeader1Key
        {
            get
            {
                return _ODataSAPS4HanaCloudEditorLabelCustomHeader1Key;
            }
            set
            {
                _ODataSAPS4HanaCloudEditorLabelCustomHeader1Key = value;
            }
        }
        /// <summary>
        /// Last property of the class; like all the others it only stores and returns the string it
        /// was given.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageItem("Custom header 1 value")]
        public string ODataSAPS4HanaCloudEditorLabelCustomHeader1Value
        {
            get
            {
                return _ODataSAPS4HanaCloudEditorLabelCustomHeader1Value;
            }
            set
            {
                _ODataSAPS4HanaCloudEditorLabelCustomHeader1Value = value;
            }
        }
        #endregion Properties



    }
}
