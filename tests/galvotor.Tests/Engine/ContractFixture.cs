using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Users;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.ServiceLayer;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Tests.Accounts;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// The seeded contract (C-1001) of the portal stand-in, opened as the program opens it: the
    /// seeded user logs on, the account is selected into a fresh folder, and a ContractService from
    /// the program's resolver is initialized for the contract with a mapping registration service of
    /// its own (the host creates that one with its mapping context). Needs the portal stand-in running
    /// (PortalFixture).
    /// </summary>
    public sealed class OpenedContract : IDisposable
    {
        public readonly IAuthenticationService Authentication;
        public readonly IAccountService AccountService;
        public readonly IContractService ContractService;
        public readonly OffSiteSettings Settings;
        readonly string accountPath;

        OpenedContract(IAuthenticationService authentication, IAccountService accountService, IContractService contractService, OffSiteSettings settings, string accountPath)
        {
            Authentication = authentication;
            AccountService = accountService;
            ContractService = contractService;
            Settings = settings;
            this.accountPath = accountPath;
        }

        public static string ContractId
        {
            get { return PortalSeed.ContractId.ToString(); }
        }

        /// <summary>
        /// Logs on, selects the account and initializes the contract; with syncProducts the
        /// contract's products are synchronized into the account first, as the starter does before
        /// it starts the product (it then installs them; see PluginsLoadTests.LoadExamplePlugin).
        /// </summary>
        public static OpenedContract Open(bool syncProducts = false)
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            Assert.True(accountService.SelectAccount(AccountServices.AccountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
            if (syncProducts)
            {
                accountService.SynchOfflineContractProductTables(ContractId);
            }

            OffSiteSettings settings;
            IContractService contractService = Initialize(accountService, authentication, new KeySelector(), out settings);
            return new OpenedContract(authentication, accountService, contractService, settings, accountPath);
        }

        /// <summary>
        /// Opens the contract again as the next start of the product does: the account is selected
        /// again (which synchronizes the contract from the portal) and a further ContractService
        /// from the program's resolver is initialized for the contract.
        /// </summary>
        public IContractService OpenAgain(IContractKeySelector keySelector)
        {
            Assert.True(AccountService.SelectAccount(AccountServices.AccountId, accountPath, Authentication, SessionModeEnum.Online, true, () => true, false));
            OffSiteSettings settings;
            return Initialize(AccountService, Authentication, keySelector, out settings);
        }

        static IContractService Initialize(IAccountService accountService, IAuthenticationService authentication, IContractKeySelector keySelector, out OffSiteSettings settings)
        {
            IContractService contractService = AccountServices.Get<IContractService>();
            var user = new User { UserId = authentication.UserId, UserName = authentication.UserName };
            settings = new OffSiteSettings();
            contractService.Initialize(ContractId, null, new OrmTypeInfoContainer(), new[] { typeof(IContractService).Assembly },
                accountService, new MappingRegistrationService(new MappingContainerContext()), authentication, "en", null, user, null,
                ref settings, keySelector);
            return contractService;
        }

        public void Dispose()
        {
            ContractService.Dispose();
            AccountService.Dispose();
            try
            {
                Directory.Delete(accountPath, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Answers the key dialog of a contract without a key as a user who accepts a new key.
        /// </summary>
        sealed class KeySelector : IContractKeySelector
        {
            public string NewKey { get; private set; }

            public DialogResult GetPrivateKey(string currentKeyHash, Func<string, string> hashMethod, bool immediatelyCreateNew = false, string currentKey = null)
            {
                NewKey = CreateNewKey();
                return DialogResult.OK;
            }

            public string CreateNewKey()
            {
                return Guid.NewGuid().ToString("N");
            }
        }
    }
}
