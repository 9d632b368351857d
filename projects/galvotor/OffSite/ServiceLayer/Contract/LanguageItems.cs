/*
 * Holds the user-facing texts for the contract service's main dialog, on top of LanguageItemsBase.
 * Each string property is paired with its default English text through the LanguageItem attribute.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public class LanguageItems : LanguageItemsBase
    {
        public LanguageItems()
        {
            
        }

        #region Main Dialog

        /// <summary>
        /// Status labels for the collecting step, covering running, finished and failed.
        /// </summary>
        [LanguageItem("Collecting ...")]
        public string ImportContentDoImportStatusLabelCollecting { get; set; }

        [LanguageItem("Collected in")]
        public string ImportContentDoImportStatusLabelCollectedIn { get; set; }

        [LanguageItem("Error while collecting! See log for details.")]
        public string ImportContentDoImportStatusLabelErrorWhileCollecting { get; set; }

        /// <summary>
        /// Two messages for a wrong private key; the second also asks the user to restart online.
        /// </summary>
        [LanguageItem("Incorrect private key.")]
        public string IncorrectPrivateKey { get; set; }

        [LanguageItem("Incorrect private key.  Restart the application in an online mode.")]
        public string IncorrectPrivateKeyNotOnline { get; set; }

        #endregion

    }
}
