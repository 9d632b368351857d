/*
 * Holds the endpoint address, login and certificate-check switch for calling a web service, each
 * as a plain property over its own private field. Unlike the transfer settings, it has no
 * DataContract or DataMember attributes, and only DisableServerCertificateCheck has a display
 * name.
 */
using galvotor.Common.Profile.Interfaces;
using galvotor.Library.Encryption;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    public class WebserviceSettings
    {
        public WebserviceSettings()
        {
        }

        private string _endPoint;

        public string EndPoint
        {
            get { return this._endPoint; }
            set { this._endPoint = value; }
        }

        private string _userName;

        public string UserName
        {
            get { return this._userName; }
            set { this._userName = value; }
        }

        private ContractEncryptedString _password;

        /// <summary>
        /// The constructor sets no values, so this starts null and the other fields start null or
        /// false.
        /// </summary>
        public ContractEncryptedString Password
        {
            get { return this._password; }
            set { this._password = value; }
        }

        private bool _disableServerCertificateCheck;

        [LanguageDisplayName("Disable server certificate check")]
        public bool DisableServerCertificateCheck
        {
            get { return this._disableServerCertificateCheck; }
            set { this._disableServerCertificateCheck = value; }
        }
    }
}
