/*
 * Describes sending a file by SMTP mail: server, credentials, sender, recipient lists, subject,
 * body and priority. Unlike the FTP and SFTP settings, it implements the interfaces directly
 * instead of deriving from FileTransferSettings, so it repeats the host, port, timeout and
 * credential members. The constructor sets a one-minute timeout, port 25, a plain-text body and
 * SSL off. It also creates all four address lists empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Profile.PropertyTypes;
using galvotor.Common.Profile.Tools;
using galvotor.Library.Encryption;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    [DataContract]
    [LanguageDisplayName("Mail (SMTP)")]
    public class SMTPTransferSettings : IFileTransferSettings, IConnectionWithCertificateCheck
    {
        public SMTPTransferSettings()
        {
            this.Timeout = new TimeSpan(0, 0, 60);
            this.PortNumber = 25;
            this.EnableSSL = false;
            this.IsBodyHtml = false;
            // The lists are created here so that callers can add addresses without null checks.
            // MailFrom is not set and starts null.
            this.MailReplyToList = new List<MailAddress>();
            this.MailToList = new List<MailAddress>();
            this.MailCCList = new List<MailAddress>();
            this.MailBccList = new List<MailAddress>();
            this.DisableServerCertificateCheck = false;
        }

        [DataMember]
        [LanguageDisplayName("Enable ssl")]
        public bool EnableSSL { get; set; }

        [LanguageDisplayName("From")]
        [DataMember]
        public MailAddress MailFrom { get; set; }

        [LanguageDisplayName("Reply to")]
        [DataMember]
        public List<MailAddress> MailReplyToList { get; set; }

        /// <summary>
        /// This is a public field rather than a property. The constructor never sets it, so it
        /// starts at the enum's zero value, MailPriority.Normal.
        /// </summary>
        [DataMember]
        [LanguageDisplayName("Priority")]
        public System.Net.Mail.MailPriority Priority;

        [DataMember]
        [LanguageDisplayName("To")]
        public List<MailAddress> MailToList { get; set; }

        [LanguageDisplayName("Cc")]
        [DataMember]
        public List<MailAddress> MailCCList { get; set; }

        [DataMember]
        [LanguageDisplayName("Bcc")]
        public List<MailAddress> MailBccList { get; set; }

        [LanguageDisplayName("Subject")]
        [DataMember]
        public string Subject { get; set; }

        [LanguageDisplayName("Body")]
        [DataMember]
        public string Body { get; set; }

        [LanguageDisplayName("Body is HTML")]
        [DataMember]
        public bool IsBodyHtml { get; set; }

        [LanguageDisplayName("Hostname")]
        [DataMember]
        public string HostName { get; set; }

        [LanguageDisplayName("Port number")]
        [DataMember]
        public int PortNumber { get; set; }

        [LanguageDisplayName("Timeout")]
        [DataMember]
        public TimeSpan Timeout { get; set; }

        [DataMember]
        [LanguageDisplayName("Username")]
        public string UserName { get; set; }

        [DataMember]
        [LanguageDisplayName("Password")]
        public ContractEncryptedString UserPassword { get; set; }

        [LanguageDisplayName("Disable server certificate check")]
        [DataMember]
        public bool DisableServerCertificateCheck { get; set; }

        /// <summary>
        /// Reports DisableServerCertificateCheck unchanged: true when that is set, false otherwise.
        /// It is get-only and has no DataMember attribute, so it is not serialized.
        /// </summary>
        public bool ShouldCertificateCheckBeDisabled
        {
            get
            {
                if (this.DisableServerCertificateCheck)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
