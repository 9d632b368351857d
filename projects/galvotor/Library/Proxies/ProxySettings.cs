/*
 * Plain data holder for one proxy configuration, which ProxyManager serialises to JSON and
 * encrypts. The defaults lean on the system: UseDefaultProxy and UseDefaultCredentials start true,
 * ByPassForLocal and DoNotAskAgain start false, and the strings start null.
 */
namespace galvotor.Library.Proxies
{
    using galvotor.Library.Language.Objects.Attributes;


    public class ProxySettings
    {
        /// <summary>
        /// Initialised here rather than in the constructor, so every new instance starts with the
        /// default proxy turned on.
        /// </summary>
        private bool _usedefaultproxy = true;

        private bool _bypassforlocal;

        private string _hostandport;

        private bool _usedefaultcredentials = true;

        private string _username;

        /// <summary>
        /// Held as plain text in memory; it reaches disk only inside the encrypted JSON that
        /// ProxyManager writes.
        /// </summary>
        private string _password;

        /// <summary>
        /// Starts false; ProxySettings only stores the flag and does nothing with it itself.
        /// </summary>
        private bool _donotaskagain;

        public ProxySettings()
        {
        }

        public bool UseDefaultProxy
        {
            get
            {
                return this._usedefaultproxy;
            }
            set
            {
                this._usedefaultproxy = value;
            }
        }

        public bool ByPassForLocal
        {
            get
            {
                return this._bypassforlocal;
            }
            set
            {
                this._bypassforlocal = value;
            }
        }

        [LanguageDisplayName("http://Host[:Port]")]
        public string HostAndPort
        {
            get
            {
                return this._hostandport;
            }
            set
            {
                this._hostandport = value;
            }
        }

        public bool UseDefaultCredentials
        {
            get
            {
                return this._usedefaultcredentials;
            }
            set
            {
                this._usedefaultcredentials = value;
            }
        }

        public string UserName
        {
            get
            {
                return this._username;
            }
            set
            {
                this._username = value;
            }
        }

        public string PassWord
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        public bool DoNotAskAgain
        {
            get
            {
                return this._donotaskagain;
            }
            set
            {
                this._donotaskagain = value;
            }
        }
    }
}
