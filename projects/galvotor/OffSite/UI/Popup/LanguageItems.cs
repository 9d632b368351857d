/*
 * Holds the display strings for the account database folder selector and the contract key selector
 * popups. Each string property carries its English default text in its LanguageItem attribute.
 * Several texts contain numbered placeholders, so whoever fills them in must supply one argument
 * per index.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.UI.Popup {
	public class LanguageItems : LanguageItemsBase {
		[LanguageItem("Select an account database folder")]
		public string CollectorUiPopupAccountDatabasePathSelectorText {
			get;
			set;
		}

		/// <summary>
		/// Error text for when the selector has no account to work with.
		/// </summary>
		[LanguageItem("ERROR: No account selected")]
		public string CollectorUiPopupAccountDatabasePathSelectorUpdateFormThemeableLabel1TextAccountSummaryNull {
			get;
			set;
		}

		[LanguageItem("Select an existing database (Recommended)")]
		public string CollectorUiPopupAccountDatabasePathSelectorOptionSelectExisting {
			get;
			set;
		}

		[LanguageItem("Create a new account database")]
		public string CollectorUiPopupAccountDatabasePathSelectorOptionCreateNew {
			get;
			set;
		}

		[LanguageItem("Promote the current database to active")]
		public string CollectorUiPopupAccountDatabasePathSelectorOptionPromoteExisting {
			get;
			set;
		}

		/// <summary>
		/// Takes two arguments: the first is shown as the account name, the second as the quoted
		/// option the user should choose when no database exists. If filled with string.Format,
		/// passing only one argument throws FormatException because {1} has no value.
		/// </summary>
		[LanguageItem("There's no folder configured to the database for account '{0}'. \r\nPlease select an existing account database folder for this account. If no database exists for this account then choose '{1}'.")]
		public string CollectorUiPopupAccountDatabasePathSelectorUpdateFormThemeableLabel1TextAccountDatabasePathNull {
			get;
			set;
		}

		/// <summary>
		/// Takes three arguments in the order folder, account and option to choose. The order
		/// differs from the previous text, where the account comes first, so the arguments cannot
		/// be reused in the same order.
		/// </summary>
		[LanguageItem("The folder '{0}' to the database for account '{1}' is not valid. \r\nPlease select the database folder for this account. If no database exists for this account then choose '{2}'.")]
		public string CollectorUiPopupAccountDatabasePathSelectorUpdateFormThemeableLabel1TextWhenOk {
			get;
			set;
		}

		/// <summary>
		/// Both this text and the next check a folder picked for a new database. This one covers a
		/// folder that does not exist, the next a folder that is not a new account folder.
		/// </summary>
		[LanguageItem("Selected folder doesn't exist, please specify a new folder.")]
		public string CollectorUiPopupAccountDatabasePathSelectorSelectNewDatabasePathLabelErrorDirectoryUnavailable {
			get;
			set;
		}

		[LanguageItem("Folder is not a new account folder, please specify a new folder.")]
		public string CollectorUiPopupAccountDatabasePathSelectorSelectNewDatabasePathLabelErrorDirectoryPathAlreadyInUse {
			get;
			set;
		}

		/// <summary>
		/// A UNC path has the form \\server\share, not a mapped drive letter.
		/// </summary>
		[LanguageItem("When selecting network path, make sure this is an UNC Path.")]
		public string NetworkDriveMustBeUNCPath {
			get;
			set;
		}

		/// <summary>
		/// Error for a folder picked as an existing database that does not pass as an account
		/// folder.
		/// </summary>
		[LanguageItem("Folder is not a valid account folder. Please specify a different folder.")]
		public string CollectorUiPopupAccountDatabasePathSelectorSelectExistingDatabasePathLabelErrorFolderInvalid {
			get;
			set;
		}

		[LanguageItem("Unlock")]
		public string CollectorUiPopupAccountDatabasePathSelectorButtonUnlock {
			get;
			set;
		}

		[LanguageItem("An unlock request has been sent.  Please contact the service desk to proceed.")]
		public string CollectorUiPopupAccountDatabasePathSelectorButtonUnlockClicked {
			get;
			set;
		}

		/// <summary>
		/// Takes two arguments: the user's name first, then the path that user reported.
		/// </summary>
		[LanguageItem("The user '{0}' has indicated that he uses the path '{1}'.")]
		public string CollectorUiPopupAccountDatabasePathSelectorUpdateFormExistingUserIndication {
			get;
			set;
		}

		[LanguageItem("Contract key")]
		public string CollectorUiPopupContractKeySelectorText {
			get;
			set;
		}

		/// <summary>
		/// Tells the user that creating a new key makes data locked with the old key unreadable.
		/// </summary>
		[LanguageItem("This computer has no key for the contract's data. Please enter the contract's private key, or create a new key (data locked with the old key can then no longer be read).")]
		public string CollectorUiPopupContractKeySelectorLabelText {
			get;
			set;
		}

		[LanguageItem("Create a new key")]
		public string CollectorUiPopupContractKeySelectorButtonNewKey {
			get;
			set;
		}

		/// <summary>
		/// Shown when the entered key does not match the contract's key.
		/// </summary>
		[LanguageItem("The key does not match the contract's key.")]
		public string CollectorUiPopupContractKeySelectorLabelErrorKeyInvalid {
			get;
			set;
		}
	}
}
