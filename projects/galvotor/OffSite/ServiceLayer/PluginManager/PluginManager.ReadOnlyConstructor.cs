/*
 * Constructs the plugin manager: it takes the account, contract and authentication services and
 * the selected language, stores them in readonly fields, and copies the contract service's Version
 * into a field of its own.
 */
using System;
using galvotor.Library.Encryption;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;
using galvotor.OffSite.ServiceLayer.PluginSettings;
using galvotor.OffSite.Tools;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.ConfigItems;
using galvotor.Library.Assemblies;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;

namespace galvotor.OffSite.ServiceLayer.PluginManager
{
    public partial class PluginManager : IPluginManager
    {
        #region Objects

        private readonly IContractService contractService = null;
        private readonly IAccountService accountService = null;
        private readonly IAuthenticationService authentificationService = null;
        private readonly string selectedLanguage = null;
        /// <summary>
        /// A copy of contractService.Version taken at construction, so later changes to the
        /// contract's version do not reach it.
        /// </summary>
        private readonly long version = 0;


        #endregion

        #region Initialization
        public PluginManager(IAccountService accountService, IContractService contractService, IAuthenticationService authenticationService, string selectedLanguage)
        {
            this.accountService = accountService;
            this.contractService = contractService;
            this.authentificationService = authenticationService;
            this.selectedLanguage = selectedLanguage;
            // Reads Version from the contract service, so a null contractService throws here
            // instead of being stored.
            this.version = contractService.Version;
        }

        #endregion

    }
}
