/*
 * Holds the user-facing texts for the file transfer settings: field labels, help texts, validation
 * messages, FTP mode choices and the names of the disk, FTP, FTPS, SFTP and email actions. Each
 * string property carries a LanguageItem attribute whose argument is its default English text. The
 * class assigns no values itself. Texts containing {0} are composite-format strings, so each needs
 * one argument wherever it is formatted.
 */
using System.Linq;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Plugins.Base.FileTransfer
{
    public class LanguageItems : LanguageItemsBase
    {
        /// <summary>
        /// Only calls the parameterless base constructor and adds no setup of its own.
        /// </summary>
        public LanguageItems() : base()
        {
        }

        /// <summary>
        /// The text speaks of the transfer method {0}, so the argument fills in that method's name.
        /// </summary>
        [LanguageItem("Check this item to send export files using file transfer method {0}")]
        public string FileTransferActionConfigItemHelpText { get; set; }

        /// <summary>
        /// Used with the host help text below, and {0} again takes one argument. For example, an
        /// argument of FTP gives "FTP host".
        /// </summary>
        [LanguageItem("{0} host")]
        public string FileTransferConfigBaseHostConfigItemDisplayName { get; set; }
        [LanguageItem("Enter IP address or host name of the {0} server")]
        public string FileTransferConfigBaseHostConfigItemHelpText { get; set; }

        /// <summary>
        /// The user name and password labels have no placeholder, so they can be shown as they are
        /// without formatting.
        /// </summary>
        [LanguageItem("User name")]
        public string FileTransferConfigBaseUserNameConfigItemDisplayName { get; set; }
        [LanguageItem("Enter a user name")]
        public string FileTransferConfigBaseUserNameConfigItemHelpText { get; set; }

        [LanguageItem("Password")]
        public string FileTransferConfigBasePasswordConfigItemDisplayName { get; set; }
        [LanguageItem("Enter a password")]
        public string FileTransferConfigBasePasswordConfigItemHelpText { get; set; }

        /// <summary>
        /// The port texts follow the same single-argument pattern as the host texts.
        /// </summary>
        [LanguageItem("{0} port number")]
        public string FileTransferConfigBasePortConfigItemDisplayName { get; set; }
        [LanguageItem("Enter port number used by the {0} server")]
        public string FileTransferConfigBasePortConfigItemHelpText { get; set; }

        [LanguageItem("Enable SSL")]
        public string FileTransferConfigBaseEnableSslConfigItemDisplayName { get; set; }
        [LanguageItem("Indicate if the server uses Secure Socket Layer")]
        public string FileTransferConfigBaseEnableSslConfigItemHelpText { get; set; }

        [LanguageItem("Remote path")]
        public string FileTransferConfigBaseRemotePathConfigItemDisplayName { get; set; }
        [LanguageItem("Enter a remote path where the files should be uploaded")]
        public string FileTransferConfigBaseRemotePathConfigItemHelpText { get; set; }

        [LanguageItem("File delivery location")]
        public string FileTransferConfigDiskConfigItemFileDeliveryLocationConfigItemDisplayName { get; set; }

        /// <summary>
        /// These validation messages pair with boolean, integer and string checks. Each one names a
        /// single kind of failure.
        /// </summary>
        [LanguageItem("Value is not a boolen")]
        public string FileTransferConfigItemValidateAsBoolValidationMessage { get; set; }

        /// <summary>
        /// The integer check has two separate messages, so "not an integer" and "not a positive
        /// integer" can be reported apart.
        /// </summary>
        [LanguageItem("Value is not an integer")]
        public string FileTransferConfigItemValidateAsIntValidationMessageNotAnInteger { get; set; }
        [LanguageItem("Value is not a positive integer")]
        public string FileTransferConfigItemValidateAsIntValidationMessageNotAPositiveInteger { get; set; }

        [LanguageItem("Value is not a string")]
        public string FileTransferConfigItemValidateAsStringValidationMessageNotAString { get; set; }
        /// <summary>
        /// This is a separate message for an empty required string, distinct from a value that is
        /// not a string at all.
        /// </summary>
        [LanguageItem("Value is required")]
        public string FileTransferConfigItemValidateAsStringValidationMessageStringValueIsRequired { get; set; }
        
        /// <summary>
        /// The display text and help text for the FTP connection mode setting.
        /// </summary>
        [LanguageItem("FTP mode")]
        public string FileTransferConfigFtpConfigItemFtpModeConfigItemDisplayMode { get; set; }
        [LanguageItem("Determines if the FTP connection should operate in passive or active mode")]
        public string FileTransferConfigFtpConfigItemFtpModeConfigItemHelpText { get; set; }
        
        /// <summary>
        /// The Passive and Active labels are the two list choices offered by the FTP mode setting.
        /// </summary>
        [LanguageItem("Passive")]
        public string FileTransferConfigFtpModeConfigItemListItemLabelFtpModePassive { get; set; }

        [LanguageItem("Active")]
        public string FileTransferConfigFtpModeConfigItemListItemLabelFtpModeActive { get; set; }
        
        /// <summary>
        /// The SFTP items cover host key verification and private-key login.
        /// </summary>
        [LanguageItem("Host key finger print")]
        public string FileTransfereConfigSftpConfigItemSshHostKeyFingerprintConfigItemHelpText { get; set; }

        [LanguageItem("Host key finger print")]
        public string FileTransferConfigSftpConfigItemSshHostKeyFingerprintConfigItemDisplayName { get; set; }
        
        [LanguageItem("Private key pass phrase")]
        public string FileTransferConfigSftpConfigItemSshPrivateKeyPassphraseConfigItemDisplayName { get; set; }

        [LanguageItem("Private key path")]
        public string FileTransferConfigSftpConfigItemSshPrivateKeyPassphraseConfigItemHelpText { get; set; }

        [LanguageItem("Private key path")]
        public string FileTransferConfigSftpConfigItemSshPrivateKeyPathConfigItemDisplayName { get; set; }
        
        /// <summary>
        /// The email items supply sender and recipient addresses for the email transfer action.
        /// </summary>
        [LanguageItem("From address")]
        public string FileTransferConfigSmtpConfigMailFromConfigItemDisplayName { get; set; }
        [LanguageItem("Enter an email address. This is used as the from address for outgoing emails")]
        public string FileTransferConfigSmtpConfigMailFromConfigItemHelpText { get; set; }

        [LanguageItem("To address")]
        public string FileTransferConfigSmtpConfigMailToConfigItemDisplayName { get; set; }
        [LanguageItem("Enter an email address. This is used as the to address for outgoing emails")]
        public string FileTransferConfigSmtpConfigMailToConfigItemHelpText { get; set; }

        /// <summary>
        /// Display names for the transfer actions, one per delivery method: disk, FTP, FTPS, SFTP
        /// and email.
        /// </summary>
        [LanguageItem("Disk")]
        public string FileTransferDiskTransferActionDisplayName { get; set; }

        [LanguageItem("FTP")]
        public string FileTransferFtpTransferActionDisplayName { get; set; }

        [LanguageItem("FTPS")]
        public string FileTransferFtpsTransferActionDisplayName { get; set; }

        [LanguageItem("SFTP")]
        public string FileTransferSftpTransferActionDisplayName { get; set; }

        [LanguageItem("EMail")]
        public string FileTransferSmtpTransferActionDisplayName { get; set; }

        /// <summary>
        /// The shared action name, as opposed to the per-method display names above.
        /// </summary>
        [LanguageItem("Send export result")]
        public string FileTransferBaseFileTransferActionName { get; set; }
    }

}
