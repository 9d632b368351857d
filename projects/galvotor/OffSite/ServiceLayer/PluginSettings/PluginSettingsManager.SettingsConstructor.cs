/*
 * Constructs the plugin settings manager, storing the contract service, the selected language, the
 * contract's OffSite settings and its offline contract configuration in readonly fields that stay
 * fixed after construction.
 */
using galvotor.Library.ConfigItems;
using galvotor.Library.Encryption;
using galvotor.Library.Logging;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;
using galvotor.OffSite.Tools;
using galvotor.Common.Objects.Account.Collections;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
    public class PluginSettingsManager : IPluginSettingsManager
    {
        #region Objects
        private readonly IContractService contractService = null;
        private readonly string selectedLanguage = null;
        private readonly OffSiteSettings contractSettings = null;
        private readonly OfflineContractConfig offlineContractConfig = null;
        #endregion


        #region Initialization
        /// <summary>
        /// No argument is checked or read here, so any of them may be null and is stored as given.
        /// </summary>
        public PluginSettingsManager(IContractService contractService, string selectedLanguage, OffSiteSettings contractSettings, OfflineContractConfig offlineContractConfig)
        {
            this.contractService = contractService;
            this.selectedLanguage = selectedLanguage;
            this.contractSettings = contractSettings;
            this.offlineContractConfig = offlineContractConfig;
        }
        #endregion
    }
}
