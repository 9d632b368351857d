/*
 * Holds the captions and messages of the proxy settings screen as string properties, each backed
 * by its own field. The English wording is attached through LanguageDisplayName. The class has no
 * logic of its own: each getter returns its field and each setter replaces it, so a text stays
 * null until something assigns it. Several property names match ProxySettings members
 * (ByPassForLocal, UseDefaultProxy, HostAndPort, UseDefaultCredentials, UserName, PassWord,
 * DoNotAskAgain), which pairs each label with the setting it describes.
 */
namespace galvotor.Library.Proxies
{
    using galvotor.Library.Language.Objects.Attributes;


    /// <summary>
    /// Every text is a public read-write string, so a caller can replace any label while the
    /// program runs. No setter rejects null or empty values.
    /// </summary>
    public class LanguageItems : galvotor.Library.Language.Objects.LanguageItemsBase
    {
        /// <summary>
        /// Backing field of FrmGalvotorProxyTitle; like the other fields here, it starts as null.
        /// </summary>
        private string _frmgalvotorproxytitle;

        private string _proxysettingsbypassforlocal;

        private string _proxysettingsusedefaultproxy;

        private string _proxysettingshostandport;

        private string _proxysettingshostandportdescription;

        private string _proxysettingsusedefaultcredentials;

        private string _proxysettingsusername;

        private string _proxysettingspassword;

        private string _proxysettingsdonotaskagain;

        private string _proxystartupaconnectioncouldnotbemade;

        private string _proxysettingsrestartforsettingstotakeeffect;

        private string _proxysettingsbuttonsave;

        private string _proxysettingsbuttoncancel;

        private string _proxysettingsbuttonsaveandtest;

        private string _proxysettingstestcorrect;

        private string _proxysettingstestincorrect;

        /// <summary>
        /// Sets no fields, so every text is null until it is assigned through its setter.
        /// </summary>
        public LanguageItems()
        {
        }

        /// <summary>
        /// Window title text. The attribute string is only the English display name and does not
        /// set the field, so the getter still returns null until assigned.
        /// </summary>
        [LanguageDisplayName("General proxy settings for d-basics")]
        public string FrmGalvotorProxyTitle
        {
            get
            {
                return this._frmgalvotorproxytitle;
            }
            set
            {
                this._frmgalvotorproxytitle = value;
            }
        }

        /// <summary>
        /// Caption for ProxySettings.ByPassForLocal, which starts false in a new ProxySettings.
        /// </summary>
        [LanguageDisplayName("Bypass local")]
        public string ProxySettingsByPassForLocal
        {
            get
            {
                return this._proxysettingsbypassforlocal;
            }
            set
            {
                this._proxysettingsbypassforlocal = value;
            }
        }

        /// <summary>
        /// Caption for ProxySettings.UseDefaultProxy, which starts true in a new ProxySettings.
        /// </summary>
        [LanguageDisplayName("Use default proxy")]
        public string ProxySettingsUseDefaultProxy
        {
            get
            {
                return this._proxysettingsusedefaultproxy;
            }
            set
            {
                this._proxysettingsusedefaultproxy = value;
            }
        }

        [LanguageDisplayName("Host and Port")]
        public string ProxySettingsHostAndPort
        {
            get
            {
                return this._proxysettingshostandport;
            }
            set
            {
                this._proxysettingshostandport = value;
            }
        }

        /// <summary>
        /// This label describes the format that SaveGalvotorProxySettings checks by building a Uri
        /// from HostAndPort.
        /// </summary>
        [LanguageDisplayName("Example of format: [http://host[:port]]")]
        public string ProxySettingsHostAndPortDescription
        {
            get
            {
                return this._proxysettingshostandportdescription;
            }
            set
            {
                this._proxysettingshostandportdescription = value;
            }
        }

        /// <summary>
        /// Caption for ProxySettings.UseDefaultCredentials; the UserName and PassWord captions
        /// below label the explicit credentials that go with it.
        /// </summary>
        [LanguageDisplayName("Use default credentials")]
        public string ProxySettingsUseDefaultCredentials
        {
            get
            {
                return this._proxysettingsusedefaultcredentials;
            }
            set
            {
                this._proxysettingsusedefaultcredentials = value;
            }
        }

        [LanguageDisplayName("Username")]
        public string ProxySettingsUserName
        {
            get
            {
                return this._proxysettingsusername;
            }
            set
            {
                this._proxysettingsusername = value;
            }
        }

        /// <summary>
        /// Only the caption text; the password value itself is ProxySettings.PassWord, which
        /// ProxyManager stores inside its encrypted settings file.
        /// </summary>
        [LanguageDisplayName("Password")]
        public string ProxySettingsPassWord
        {
            get
            {
                return this._proxysettingspassword;
            }
            set
            {
                this._proxysettingspassword = value;
            }
        }

        /// <summary>
        /// Caption for the DoNotAskAgain flag, which defaults to false in ProxySettings.
        /// </summary>
        [LanguageDisplayName("Do not ask again")]
        public string ProxySettingsDoNotAskAgain
        {
            get
            {
                return this._proxysettingsdonotaskagain;
            }
            set
            {
                this._proxysettingsdonotaskagain = value;
            }
        }

        /// <summary>
        /// Message for a failed connection at startup; the setter stores any string as given,
        /// including null.
        /// </summary>
        [LanguageDisplayName("A connection could not be made.  Please check if the proxy settings are correct.")]
        public string ProxyStartupAConnectionCouldNotBeMade
        {
            get
            {
                return this._proxystartupaconnectioncouldnotbemade;
            }
            set
            {
                this._proxystartupaconnectioncouldnotbemade = value;
            }
        }

        /// <summary>
        /// Text telling the user to restart the application; it is a plain string like the others,
        /// and the setter does not check its content.
        /// </summary>
        [LanguageDisplayName("Please restart the application to apply the changed settings.")]
        public string ProxySettingsRestartForSettingsToTakeEffect
        {
            get
            {
                return this._proxysettingsrestartforsettingstotakeeffect;
            }
            set
            {
                this._proxysettingsrestartforsettingstotakeeffect = value;
            }
        }

        /// <summary>
        /// The Save, Cancel and Save and test button captions follow; they are independent strings
        /// with no link between them.
        /// </summary>
        [LanguageDisplayName("Save")]
        public string ProxySettingsButtonSave
        {
            get
            {
                return this._proxysettingsbuttonsave;
            }
            set
            {
                this._proxysettingsbuttonsave = value;
            }
        }

        [LanguageDisplayName("Cancel")]
        public string ProxySettingsButtonCancel
        {
            get
            {
                return this._proxysettingsbuttoncancel;
            }
            set
            {
                this._proxysettingsbuttoncancel = value;
            }
        }

        [LanguageDisplayName("Save and test")]
        public string ProxySettingsButtonSaveAndTest
        {
            get
            {
                return this._proxysettingsbuttonsaveandtest;
            }
            set
            {
                this._proxysettingsbuttonsaveandtest = value;
            }
        }

        /// <summary>
        /// Text for a successful connection test; ProxySettingsTestIncorrect below covers the case
        /// where the server is not reached.
        /// </summary>
        [LanguageDisplayName("The connection test has completed successfully.")]
        public string ProxySettingsTestCorrect
        {
            get
            {
                return this._proxysettingstestcorrect;
            }
            set
            {
                this._proxysettingstestcorrect = value;
            }
        }

        /// <summary>
        /// Text for an unreachable server; its English wording warns that a failed test does not by
        /// itself mean the settings are wrong.
        /// </summary>
        [LanguageDisplayName("The server was not reached.  This doesn't necessarily mean that the settings are incorrect.")]
        public string ProxySettingsTestIncorrect
        {
            get
            {
                return this._proxysettingstestincorrect;
            }
            set
            {
                this._proxysettingstestincorrect = value;
            }
        }
    }
}
