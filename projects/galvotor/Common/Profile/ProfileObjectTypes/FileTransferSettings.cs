/*
 * Abstract base for the FTP and SFTP settings, holding their shared host, port, timeout,
 * credentials and remote path. This constructor sets no values, so each subclass sets its own
 * defaults.
 */
using System;
using System.Runtime.Serialization;
using galvotor.Common.Profile.Interfaces;
using galvotor.Library.Encryption;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    [DataContract]
    public abstract class FileTransferSettings : IFileTransferSettings
    {
        protected FileTransferSettings()
        {
        }

        [LanguageDisplayName("Hostname")]
        [DataMember]
        public string HostName { get; set; }

        [DataMember]
        [LanguageDisplayName("Port number")]
        public int PortNumber { get; set; }

        [DataMember]
        [LanguageDisplayName("Timeout")]
        public TimeSpan Timeout { get; set; }

        [LanguageDisplayName("Username")]
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Typed as ContractEncryptedString rather than string. Neither this class nor its
        /// subclasses assign it, so it stays null until it is set.
        /// </summary>
        [DataMember]
        [LanguageDisplayName("Password")]
        public ContractEncryptedString UserPassword { get; set; }

        [LanguageDisplayName("Remote path")]
        [DataMember]
        public string RemotePath { get; set; }
    }
}
