/*
 * Declares the user-interface texts for the off-site client as one class derived from
 * LanguageItemsBase, with one string property per text and a LanguageItem attribute on each that
 * carries its English wording. Regions group the properties by the screen or control named in
 * them, such as the login, info, support, contract selection and boolean editing screens. The
 * class has no methods; it only declares the properties and their attributes.
 */
using System;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// Each text is an auto-property with a public setter, so its value can be replaced at runtime;
    /// adding a new text means adding a string property together with its LanguageItem attribute.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        #region InfoFormLabelInfoOfflineMode
        /// <summary>
        /// The region name differs from the property prefix; regions only group lines in the editor
        /// and have no effect at runtime.
        /// </summary>
        [LanguageItem(@"Online")]
        public string InfoUpdateConnectionLabelOnlineModeValueTextOnline { get; set; }
        /// <summary>
        /// Online and Offline are two alternative values for the same connection label, so only one
        /// of them fits that label at a time.
        /// </summary>
        [LanguageItem(@"Offline")]
        public string InfoUpdateConnectionLabelOnlineModeValueTextOffline { get; set; }
        #endregion

        #region InfoInitPluginsDataGridViewBase1
        /// <summary>
        /// Column header texts for the grid that lists assemblies with their versions.
        /// </summary>
        [LanguageItem(@"Assembly")]
        public string InfoInitPluginsDataGridViewBase1ColumnAssemblyHeaderText { get; set; }
        [LanguageItem(@"Version")]
        public string InfoInitPluginsDataGridViewBase1ColumnVersionHeaderText { get; set; }
        #endregion

        #region ContractSelectionForm
        [LanguageItem(@"Select a contract: ")]
        public string ContractSelectionSelectContractLabel { get; set; }
        [LanguageItem(@"There are no contracts available.")]
        public string ContractSelectionNoContractsAvailable { get; set; }
        #endregion

        #region LoginForm
        [LanguageItem(@"Invalid credentials")]
        public string LoginLabelInvalidCredentials { get; set; }
        [LanguageItem(@"Password")]
        public string LoginSetTranslationsLabelPassword { get; set; }
        [LanguageItem(@"Username")]
        public string LoginSetTranslationsLabelUsername { get; set; }
        [LanguageItem(@"Remember Me")]
        public string LoginSetTranslationsLabelRememberMe { get; set; }
        [LanguageItem(@"Login")]
        public string LoginSetTranslationsLoginButtonText { get; set; }

        [LanguageItem(@"Forgot password?")]
        public string LoginLinkForgotPasswordText { get; set; }
        /// <summary>
        /// Message text for a failure while opening the forgot password link, kept apart from the
        /// link caption just above.
        /// </summary>
        [LanguageItem(@"An error occurred opening forgot password.")]
        public string LoginLinkForgotPasswordClickError { get; set; }
        #endregion

        #region InfoForm
        [LanguageItem(@"Info")]
        public string InfoFormLabelInfoCaption { get; set; }
        [LanguageItem(@"Version")]
        public string InfoFormLabelVersionCaption { get; set; }
        [LanguageItem(@"Account:")]
        public string InfoFormLabelAccountCaption { get; set; }
        [LanguageItem(@"Contract:")]
        public string InfoFormLabelContractCaption { get; set; }
        [LanguageItem(@"Build date")]
        public string InfoFormLabelBuildDateCaption { get; set; }
        [LanguageItem(@"Online mode")]
        public string InfoFormLabelOnlineModeCaption { get; set; }

        /// <summary>
        /// Link label captions (database folder, log files) sit among the plain label captions of
        /// the same form.
        /// </summary>
        [LanguageItem(@"Open database folder")]
        public string InfoFormLinkLabelAccountDatabase { get; set; }
        [LanguageItem(@"Assemblies")]
        public string InfoFormLabelAssembliesCaption { get; set; }

        [LanguageItem(@"Account config")]
        public string InfoFormLabelAccountConfigCaption { get; set; }
        [LanguageItem(@"Log files")]
        public string InfoFormLinkLabelLogFiles { get; set; }
        #endregion

        #region SupportForm
        [LanguageItem(@"Support")]
        public string SupportFormLabelInfoCaption { get; set; }

        [LanguageItem(@"Tools")]
        public string SupportFormGroupToolsCaption { get; set; }

        [LanguageItem(@"Portal")]
        public string SupportFormGroupPortalCaption { get; set; }
        [LanguageItem(@"Remote support")]
        public string SupportFormGroupRemoteSupportCaption { get; set; }
        [LanguageItem(@"Create backup")]
        public string SupportFormButtonBackupCaption { get; set; }
        [LanguageItem(@"Copy private key to clipboard")]
        public string SupportFormButtonbtnCopyPrivateKeyToClipboardCaption { get; set; }
        [LanguageItem(@"Restore backup")]
        public string SupportFormButtonRestoreCaption { get; set; }
        [LanguageItem(@"Launch ISL Light")]
        public string SupportFormButtonIslLight { get; set; }
        [LanguageItem(@"Clear imported data")]
        public string SupportFormButtonClearDataCaption { get; set; }
        [LanguageItem(@"Compact and repair d-basics databases")]
        public string SupportFormButtonCompactAndRepairCaption { get; set; }
        /// <summary>
        /// A completion message paired with the compact-and-repair button caption above it; the
        /// clean-installation caption and message below follow the same pattern.
        /// </summary>
        [LanguageItem(@"The databases have been compacted and repaired.")]
        public string SupportFormButtonCompactAndRepairEnd { get; set; }
        [LanguageItem(@"Compact installation")]
        public string SupportFormButtonCleanSoftwareCaption { get; set; }
        [LanguageItem(@"The installation has been compacted.")]
        public string SupportFormButtonCleanSoftwareEnd { get; set; }

        /// <summary>
        /// Although its name begins with ManageProgress, this text sits inside the SupportForm
        /// region, which only affects layout in the editor.
        /// </summary>
        [LanguageItem(@"Synchronize data online")]
        public string ManageProgressSynchronizeDataOnline { get; set; }

        [LanguageItem(@"Synchronize settings")]
        public string SupportFormButtonSynchronizeSettingsCaption { get; set; }
        [LanguageItem(@"Show synchronization log")]
        public string SupportFormButtonShowSynchronizationLogCaption { get; set; }
        [LanguageItem(@"Clear synchronization log")]
        public string SupportFormButtonClearSynchronizationLogCaption { get; set; }
        [LanguageItem(@"Request settings unlock")]
        public string SupportFormButtonRequestSettingsUnlockCaption { get; set; }

        [LanguageItem(@"Undo settings unlock")]
        public string SupportFormButtonUndoSettingsUnlockCaption { get; set; }

        [LanguageItem(@"Set d-basics proxy")]
        public string SupportFormButtonSetGalvotorProxyCaption { get; set; }


        /// <summary>
        /// The success text and the offline text are the two outcomes given for synchronizing
        /// settings.
        /// </summary>
        [LanguageItem(@"The settings have been synchronized successfully.")]
        public string SettingsSynchronizedSuccessfully { get; set; }
        [LanguageItem(@"The settings have not been synchronized because the collector is not in an online mode.")]
        public string SettingsNotSynchronizedBecauseOffline { get; set; }

        [LanguageItem(@"The synchronization log has been cleared successfully.")]
        public string SupportFormClearSyncLogSuccesfully { get; set; }

        /// <summary>
        /// The four texts after this one cover each combination of whether the unlock request was
        /// sent and whether the settings ended up locked or unlocked.
        /// </summary>
        [LanguageItem(@"Settings have been locked successfully")]
        public string SupportFormSettingsLockedSuccesfully { get; set; }
        [LanguageItem(@"The unlock request has not been sent, and settings are unlocked.")]
        public string SupportFormSettingsNotSentAndUnLocked { get; set; }
        [LanguageItem(@"The unlock request has not been sent, and settings are still locked.")]
        public string SupportFormSettingsNotSentAndLocked { get; set; }
        [LanguageItem(@"The unlock request has been sent, and settings are unlocked.")]
        public string SupportFormSettingsSentAndUnLocked { get; set; }
        [LanguageItem(@"The unlock request has been sent, and settings are still locked.")]
        public string SupportFormSettingsSentAndLocked { get; set; }


        #endregion

        /// <summary>
        /// These three texts sit outside any region; the account name and contract texts serve
        /// selection screens.
        /// </summary>
        [LanguageItem(@"Account name")]
        public string AccountSelectionAccountName { get; set; }

        [LanguageItem(@"Description")]
        public string ContractSelectionContractDescription { get; set; }
        [LanguageItem(@"Contract number")]
        public string ContractSelectionContractNumber { get; set; }

        #region unlock settings form

        /// <summary>
        /// Plain and verbatim (@) literals give the same text here, since none of these strings
        /// holds a backslash or a quote.
        /// </summary>
        [LanguageItem("Lock")]
        public string UnlockSettingsButtonLockCaption { get; set; }

        [LanguageItem("Unlock")]
        public string UnlockSettingsButtonUnlockCaption { get; set; }

        /// <summary>
        /// The text contains the composite-format placeholder {0}, and TranslatorInformation tells
        /// translators what it stands for. If it is passed to string.Format with the count 3, it
        /// reads 3 invalid mapping(s) removed. A translation must keep {0}: dropping it loses the
        /// count, and a placeholder such as {1} makes string.Format with a single argument throw a
        /// FormatException.
        /// </summary>
        [LanguageItem("{0} invalid mapping(s) removed", TranslatorInformation = "{0} will be  substituted by the number of mappings")]
        public string SupportFormMappingsCleaned { get; set; }

        #endregion

        #region Boolean Value Editing Control

        /// <summary>
        /// Three texts, so the control can show an unset state besides selected and unselected.
        /// </summary>
        [LanguageItem("Unselected")]
        public string BooleanValueEditingControlUnSelected { get; set; }
        [LanguageItem("Selected")]
        public string BooleanValueEditingControlSelected { get; set; }
        [LanguageItem("Not set")]
        public string BooleanValueEditingControlNotSet { get; set; }

        /// <summary>
        /// The button captions for managing and for adding manual items are separate texts within
        /// the same control.
        /// </summary>
        [LanguageItem("Manage manual items")]
        public string BooleanValueEditingControlButtonManageManualItems { get; set; }
        [LanguageItem("Add manual items")]
        public string BooleanValueEditingControlButtonAddManualItems { get; set; }


        #endregion
    }
}
