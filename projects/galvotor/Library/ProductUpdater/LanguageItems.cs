/*
 * Translatable texts for the product updater, each held in a string property whose LanguageItem
 * attribute carries its English text; the ManageProgress group has no placeholders, while every
 * ProductUpdator text except the portal prefix holds one {0} slot for a single value.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.ProductUpdater
{
    /// <summary>
    /// The ManageProgress texts label the steps of an update; the ProductUpdator texts are the lines
    /// of the updater's debug log.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        #region ManageProgress
        /// <summary>
        /// The ManageProgress texts contain no format placeholders, so each can be shown exactly as
        /// stored.
        /// </summary>
        [LanguageItem("Connecting to server")]
        public string ManageProgressConnectingToServer { get; set; }

        [LanguageItem("Getting the download definition")]
        public string ManageProgressGetDownloadDefinition { get; set; }

        [LanguageItem("Checking local file")]
        public string ManageProgressCheckingLocalFile { get; set; }

        [LanguageItem("Checking account file")]
        public string ManageProgressCheckingAccountFile { get; set; }

        [LanguageItem("Downloading file")]
        public string ManageProgressDownloadingFile { get; set; }

        [LanguageItem("Writing file")]
        public string ManageProgressWritingFile { get; set; }

        [LanguageItem("Checking file")]
        public string ManageProgressCheckingFile { get; set; }

        [LanguageItem("Downloading component")]
        public string ManageProgressDownloadingComponent { get; set; }
        #endregion ManageProgress

        #region ProductUpdator
        /// <summary>Prefix of the portal setting written to the debug log.</summary>
        [LanguageItem("Portal API: ")]
        public string ProductUpdatorPortalApiLocation { get; set; }

        /// <summary>
        /// This text and the three below each have exactly one {0} placeholder, so each is filled
        /// with one value per log line; a translation must keep that placeholder.
        /// </summary>
        [LanguageItem("Error message: {0}")]
        public string ProductUpdatorErrorMessage { get; set; }

        [LanguageItem("Source: {0}")]
        public string ProductUpdatorSource { get; set; }

        [LanguageItem("Target site: {0}")]
        public string ProductUpdatorTargetSite { get; set; }

        [LanguageItem("Stack trace: {0}")]
        public string ProductUpdatorStackTrace { get; set; }
        #endregion ProductUpdator
    }
}
