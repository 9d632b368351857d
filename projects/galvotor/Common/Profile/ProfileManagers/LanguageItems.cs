/*
 * Defines the localizable texts used by the transfer settings managers. The managers select a
 * property through a lambda, for example (LanguageItems x) => x.FTPConnectionTestOk. They pass it
 * to LanguageManager.GetLanguageItemTranslation or AddInfoMessage. The property therefore serves
 * as the key, and the LanguageItem attribute holds its text.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.Profile.ProfileManagers
{
    /// <summary>
    /// Renaming a property breaks every lambda that selects it. The names are compile-checked, so
    /// such breaks are found at build time.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        [LanguageItem("Path can not be empty")]
        public string DiskTransferSettingsManagerEmptyPath { get; set; }

        [LanguageItem("Path contains invalid characters")]
        public string DiskTransferSettingsManagerInvalidCharactersInPath { get; set; }

        [LanguageItem("Invalid path")]
        public string DiskTransferSettingsManagerInvalidPath { get; set; }

        [LanguageItem("Path does not exist")]
        public string DiskTransferSettingsManagerPathDoesNotExist { get; set; }

        [LanguageItem("Test mail body")]
        public string SMTPTransferSettingsManagerTestProfileBody { get; set; }

        [LanguageItem("Test mail subject")]
        public string SMTPTransferSettingsManagerTestProfileSubject { get; set; }

        [LanguageItem("Test mail has been sent")]
        public string SMTPTransferSettingsManagerTestProfileSuccessInfo { get; set; }

        [LanguageItem("Endpoint is not valid")]
        public string WebserviceSettingsManagerInvalidEndpointUrl { get; set; }

        [LanguageItem("SFTP connection ok")]
        public string SFTPConnectionTestOk { get; set; }

        [LanguageItem("FTP connection ok")]
        public string FTPConnectionTestOk { get; set; }

        [LanguageItem("FTPS connection ok")]
        public string FTPSConnectionTestOk { get; set; }

        [LanguageItem("Fingerprint added")]
        public string FingerprintAdded { get; set; }
    }
}
