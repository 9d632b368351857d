/*
 * Declares the service layer's translatable texts as properties of a LanguageItemsBase subclass,
 * with a shared instance that is built on first use. Instance asks LanguageManager for a Texts
 * object in the fallback language and keeps it in a static field, so every later read returns that
 * same object. The constant CREATE_DATBASESESSION_ERROR sits outside this mechanism: it is a plain
 * format string that is not translated.
 */
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.ServiceLayer.Resources.Locale
{
    /// <summary>
    /// Texts of the service layer (progress of the settings synchronization and of the uploads);
    /// each property holds a translatable text and its attribute gives the default English wording.
    /// </summary>
    public class Texts : LanguageItemsBase
    {
        /// <summary>
        /// Format text for the log line written when the database session cannot be read; {0} is
        /// the exception message.
        /// </summary>
        public const string CREATE_DATBASESESSION_ERROR = "Could not read the database session, a new one is created: {0}";

        /// <summary>
        /// Cached texts object; it stays null until Instance is first read.
        /// </summary>
        private static Texts instance;

        /// <summary>
        /// The texts in the fallback language, read once.
        /// </summary>
        public static Texts Instance
        {
            // Loads on the first read and hands back the cached object on every read after that.
            get
            {
                if (instance == null)
                {
                    // The language code is fixed to the fallback one, so Instance does not follow
                    // the language selected elsewhere.
                    instance = LanguageManager.Language<Texts>(LanguageManager.FallbackLanguageCode);
                }
                return instance;
            }
        }

        /// <summary>
        /// The texts from here to SynchronisationGetKeys name the items fetched during the settings
        /// synchronization, one text per item kind.
        /// </summary>
        [LanguageItem("Start synchronisation")]
        public string StartSynchronisation { get; set; }

        [LanguageItem("Synchronising versions")]
        public string StartSynchronisationGetVersions { get; set; }

        [LanguageItem("Synchronising automatic executions")]
        public string StartSynchronisationGetAutoExecutions { get; set; }

        [LanguageItem("Synchronising action kinds")]
        public string StartSynchronisationGetActionKinds { get; set; }

        [LanguageItem("Synchronising mappings")]
        public string SynchronisationGetMappings { get; set; }

        [LanguageItem("Synchronising value expressions")]
        public string SynchronisationGetValueExpressions { get; set; }

        [LanguageItem("Synchronising code mappings")]
        public string SynchronisationGetCodeMappings { get; set; }

        [LanguageItem("Synchronising code lists")]
        public string SynchronisationGetCodeLists { get; set; }

        [LanguageItem("Synchronising dashboards")]
        public string SynchronisationGetDashboards { get; set; }

        [LanguageItem("Synchronising packages")]
        public string SynchronisationGetPackages { get; set; }

        [LanguageItem("Synchronising reports")]
        public string SynchronisationGetReports { get; set; }

        [LanguageItem("Synchronising custom fields")]
        public string SynchronisationGetCustomFields { get; set; }

        [LanguageItem("Synchronising custom field assignments")]
        public string SynchronisationGetCustomFieldsAssignments { get; set; }

        [LanguageItem("Synchronising news")]
        public string SynchronisationGetNews { get; set; }

        [LanguageItem("Synchronising themes")]
        public string SynchronisationGetThemes { get; set; }

        [LanguageItem("Synchronising keys")]
        public string SynchronisationGetKeys { get; set; }

        /// <summary>
        /// These three texts cover the steps that send or read the communication log and the
        /// execution state, rather than fetch settings.
        /// </summary>
        [LanguageItem("Sending the communication log")]
        public string SynchronisationSendCommunicationLog { get; set; }

        [LanguageItem("Reading the execution state")]
        public string SynchronisationGetExecutionState { get; set; }

        [LanguageItem("Sending the execution state")]
        public string SynchronisationSendExecutionState { get; set; }

        /// <summary>
        /// File name pattern of the log files that are uploaded.
        /// </summary>
        [LanguageItem("*log*")]
        public string fpUploaded { get; set; }

        [LanguageItem("Uploading")]
        public string ctpUpload { get; set; }

        /// <summary>
        /// The default wording ends in a space, so text placed right after it stays separated by
        /// one blank.
        /// </summary>
        [LanguageItem("Compressing ")]
        public string cpaCompress { get; set; }

        [LanguageItem("Searching alternative servers")]
        public string cpaSearchAlternativeServers { get; set; }

        /// <summary>
        /// Captions of the two upload kinds, log files and the database, set apart from the
        /// progress texts above.
        /// </summary>
        [LanguageItem("Log files upload")]
        public string dcLogFileUpload { get; set; }

        [LanguageItem("Database upload")]
        public string dcDbUpload { get; set; }
    }
}
