/*
 * Adds FTP-only options to the shared host, port, credential and path settings of
 * FileTransferSettings. The constructor sets the defaults: a five-minute timeout, port 21, passive
 * mode on, SSL off and an empty remote path.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using galvotor.Common.Profile.Interfaces;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    [LanguageDisplayName("FTP")]
    [DataContract]
    public class FTPTransferSettings : FileTransferSettings
    {
        public FTPTransferSettings()
        {
            this.Timeout = new TimeSpan(0, 0, 300);
            this.PortNumber = 21;
            this.EnableSSL = false;
            this.UsePassiveMode = true;
            this.RemotePath = string.Empty;
            this.DisableServerCertificateCheck = false;
        }

        [LanguageDisplayName("Passive mode")]
        [DataMember]
        public bool UsePassiveMode { get; set; }

        /// <summary>
        /// This property has no DataMember attribute, so it is not part of the serialized settings
        /// and must be assigned at run time.
        /// </summary>
        public IWebProxy Proxy { get; set; }

        [LanguageDisplayName("Enable SSL")]
        [DataMember]
        public bool EnableSSL { get; set; }

        [LanguageDisplayName("Disable server certificate check")]
        [DataMember]
        public bool DisableServerCertificateCheck { get; set; }
    }
}
