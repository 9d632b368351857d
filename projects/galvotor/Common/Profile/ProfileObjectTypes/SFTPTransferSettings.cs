/*
 * Adds SFTP options to the shared FileTransferSettings: key-based login, an expected server
 * fingerprint and an optional proxy. The constructor sets a five-minute timeout, port 22, an empty
 * remote path and key file, and an empty passphrase object. The proxy fields keep their type
 * defaults until they are set.
 */
using System;
using System.Runtime.Serialization;
using galvotor.Common.Profile.Interfaces;
using galvotor.Library.Encryption;
using galvotor.Library.Enums;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Attributes.Profiles.UI;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    [DataContract]
    [LanguageDisplayName("SFTP")]
    public class SFTPTransferSettings : FileTransferSettings
    {
        public SFTPTransferSettings()
        {
            this.Timeout = new TimeSpan(0, 0, 300);
            this.PortNumber = 22;
            this.RemotePath = string.Empty;
            this.PrivateKeyFile = string.Empty;
            // Created empty so that the passphrase is never null on a new instance. UserPassword
            // and ProxyPassword, by contrast, stay null until assigned.
            this.PrivateKeyPassphrase = new ContractEncryptedString();
            this.DisableServerCertificateCheck = false;
        }

        [DataMember]
        [LanguageDisplayName("Private key file")]
        public string PrivateKeyFile { get; set; }

        [LanguageDisplayName("Private key pass phrase")]
        [DataMember]
        public ContractEncryptedString PrivateKeyPassphrase { get; set; }

        [DataMember]
        [LanguageDisplayName("Use Putty for transfer")]
        public bool UsePutty { get; set; }

        [LanguageDisplayName("Disable server certificate check")]
        [DataMember]
        public bool DisableServerCertificateCheck { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts null rather than empty as PrivateKeyFile
        /// does.
        /// </summary>
        [DataMember]
        [MultiLine]
        [LanguageDisplayName("FingerPrint Server")]
        public string ServerFingerPrint { get; set; }

        /// <summary>
        /// Off by default. ProxyType, ProxyHost, ProxyPort, ProxyUser and ProxyPassword likewise
        /// start at the enum's zero value, null or zero.
        /// </summary>
        [LanguageDisplayName("Use Proxy")]
        [DataMember]
        public bool UseProxy { get; set; }

        [DataMember]
        [LanguageDisplayName("Proxy Type")]
        public ProfileProxyTypeEnum ProxyType { get; set; }

        [LanguageDisplayName("Proxy Host")]
        [DataMember]
        public string ProxyHost { get; set; }

        [LanguageDisplayName("Proxy Port")]
        [DataMember]
        public int ProxyPort { get; set; }

        [LanguageDisplayName("Proxy User")]
        [DataMember]
        public string ProxyUser { get; set; }

        [DataMember]
        [LanguageDisplayName("Proxy Password")]
        public ContractEncryptedString ProxyPassword { get; set; }
    }
}
