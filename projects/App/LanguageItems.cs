/*
 * Defines the localizable texts of the offline application as string properties on a
 * LanguageItemsBase subclass. Each property carries a LanguageItem attribute that holds its
 * English default text. The texts cover the login state, service-unavailable and error messages,
 * product-version checks, the progress steps of the update-and-start sequence, and account
 * database messages.
 */
namespace galvotor.OffSite.Application
{
    using galvotor.Library.Language.Objects;
    using galvotor.Library.Language.Objects.Attributes;

    /// <summary>
    /// Each property's attribute text is its English default. The regions only group properties and
    /// have no effect on the compiled class.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        #region CollectorUiMainForm
        [LanguageItem("Not logged in")]
        public string CollectorUiMainFormUpdateFormTextLogin { get; set; }
        #endregion CollectorUiMainForm

        #region CoreApplicationMainForm
        [LanguageItem("The WebService is currently unavailable. The service will now continue in Offline-modus. Check your Internet Connection, or contact the d-basics HelpDesk.")]
        public string CoreApplicationMainFormInitializeMessageBoxServiceIsOnlineServiceUnavailableText { get; set; }

        [LanguageItem("Service Unavailable")]
        public string CoreApplicationMainFormInitializeMessageBoxServiceIsOnlineServiceUnavailableCaption { get; set; }

        [LanguageItem("Unexpected error")]
        public string UnexpectedError { get; set; }
        #endregion CoreApplicationMainForm

        #region UpdaterAndStarter

        /// <summary>
        /// The offline variant differs from the online one only by an appended line break (\r\n)
        /// and a request to go online. Both take two composite-format arguments, {0} and {1}, in
        /// that order.
        /// </summary>
        [LanguageItem("Some products don't have the correct version {0}: {1}\r\nPlease go online to synchronize products")]
        public string AssertProductsAvailableForContractVersionMessageOffline { get; set; }

        [LanguageItem("Some products don't have the correct version {0}: {1}")]
        public string AssertProductsAvailableForContractVersionMessageOnline { get; set; }
        #endregion UpdaterAndStarter

        [LanguageItem("Selecting and updating account")]
        public string ManageProgressSelectingAndUpdatingAccount { get; set; }
            [LanguageItem("Selecting contract")]
            public string ManageProgressSelectingContract { get; set; }

        [LanguageItem("Starting")]
        public string ManageProgressStarting { get; set; }

        [LanguageItem("Checking online software version")]
        public string ManageProgressCheckingOnlineSoftwareVersion { get; set; }

        [LanguageItem("Checking and updating client software")]
        public string ManageProgressCheckingAndUpdatingClientSoftware { get; set; }

        [LanguageItem("Done Checking and updating client software")]
        public string ManageProgressDoneCheckingAndUpdatingClientSoftware { get; set; }

        [LanguageItem("Starting application")]
        public string ManageProgressStartingAapplication { get; set; }

        [LanguageItem("Checking and synchronizing software")]
        public string ManageProgressCheckingAndSynchronizingSoftware { get; set; }

        [LanguageItem("Connecting To Server.")]
        public string ManageProgressConnectingToServer { get; set; }

        #region UpdaterAndStarter
        [LanguageItem("Something is wrong with the account database.  In order to resolve the issue, the program needs to be online.  Please make sure the program is online, and log back into the program.")]
        public string AccountDatabaseIssueNeedsToBeOnline { get; set; }
        #endregion UpdaterAndStarter

        #region configuration
        [LanguageItem("Account database")]
        public string AccountDatabase { get; set; }
        #endregion configuration

    }
}
