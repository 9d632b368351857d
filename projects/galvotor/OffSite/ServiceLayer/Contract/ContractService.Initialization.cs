/*
 * Sets up and serves the local state of one contract. Initialize stores the caller's services and
 * settings and opens the contract database. It builds the workflow, license, document, plugin and
 * plugin-settings services, checks or replaces the contract key file, registers the crypto keys,
 * rebuilds the related-company rows and loads the theme. The other members read fields that
 * Initialize assigns, so it has to run first. An assembly resolver is attached once per process on
 * the first Initialize; it finds plugin assemblies by scanning the contract's plugin directories
 * once and caching the result. Session history queries return deferred, newest-first IQueryable
 * results, and user roles stay cached until the next Initialize.
 */
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Assemblies;
using galvotor.Library.Encryption;
using galvotor.Library.Logging;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.DocumentManager;
using galvotor.OffSite.ServiceLayer.Interfaces.LicenseManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using IQToolkit;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.PluginManager;
using galvotor.Storage.Sqlite;
using galvotor.OffSite.ServiceLayer.PluginSettings;
using galvotor.OffSite.ServiceLayer.Workflow;
using galvotor.Library.Encryption.Services;
using galvotor.Library.Serialization;
using galvotor.OffSite.ServiceLayer.LicenseManager;
using galvotor.OffSite.ServiceLayer.DocumentManager;
using galvotor.CompanyData.Model;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using galvotor.Plugins.Base;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.IoC;
using galvotor.Library.Language.Serialization;
using galvotor.OffSite.Objects.ActionDataClasses;
using galvotor.Library.Streams;
using System.Windows;
using galvotor.Library.Identification.CorporateRating;
using galvotor.Library.Users;
using galvotor.Library.OffSiteEnvironment;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        #region Interface Methods
        
        /// <summary>
        /// The enum is compared as integers, so the result depends on member order. Every status
        /// declared after ValidatedSuccesfully counts, and so does any active session whatever its
        /// status. The query is deferred and runs against the session opened here when it is
        /// enumerated.
        /// </summary>
        public IQueryable<OffSiteDatabaseSession> GetAllHistoricalDatabaseSessionsWithAPostValidationState()
        {
            IEntityTable<OffSiteDatabaseSession> databaseSessions = storage.Session().GetTable<OffSiteDatabaseSession>();
            return databaseSessions.Where(m => (int)m.Status > (int)OffSiteDatabaseSessionStatusEnum.ValidatedSuccesfully || m.IsActive).OrderByDescending(m => m.StartTime);
        }

        /// <summary>
        /// The policy loads CreatedBySession together with each row, so callers can read it without
        /// another query. Soft-deleted sessions are left out, and the newest StartTime comes first.
        /// </summary>
        public IQueryable<OffSiteDatabaseSession> GetAllHistoricalDatabaseSessions()
        {
            var policy = new OrmTypeEntityPolicy(OrmTypeInfoContainer);

            policy.IncludeWith<OffSiteDatabaseSession>(me => me.CreatedBySession);

            IEntityTable<OffSiteDatabaseSession> databaseSessions = this.storage.Session(null, policy).GetTable<OffSiteDatabaseSession>();
            return databaseSessions.Where(m => ! m.IsDeleted).OrderByDescending(m => m.StartTime);
        }
                
        /// <summary>
        /// Handler for AppDomain.AssemblyResolve, called by the runtime with the full name of an
        /// assembly it could not find. The first call scans the plugin directories into
        /// assemblyDescriptors, and later calls reuse that list. A match on disk is loaded;
        /// otherwise an assembly already loaded with the same full name is returned.
        /// </summary>
        private Assembly HandlerAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // While isAssemblyScanRunning is set, this call waits in 50 ms steps and keeps the message loop running.
            while (this.isAssemblyScanRunning)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            if (this.assemblyDescriptors == null)
            {
                try
                {
                    // Set before the scan so that resolves arriving while it runs wait in the loop
                    // above instead of starting a second scan.
                    this.isAssemblyScanRunning = true;

                    List<DirectoryInfo> directories = new List<DirectoryInfo>();

                    foreach (OfflineContractProductConfig offlineContractProductConfig in this.offlineContractConfig.ContractProductConfigs)
                    {
                        // There is one directory per product config, derived from the product
                        // version and the contract version. Blank paths and directories that do
                        // not exist are skipped, so the list can end up empty.
                        string dir = galvotor.Common.Tools.Helpers.PluginHelper.GetPluginDir(offlineContractProductConfig.OfflineProductVersion, this.offlineContractConfig.Contract.Version);

                        if (string.IsNullOrWhiteSpace(dir) == false && Directory.Exists(dir))
                        {
                            Library.Logging.Logger.Instance.Debug($"Assembly directory{ dir }");

                            directories.Add(new DirectoryInfo(dir));
                        }
                    }

                    this.assemblyDescriptors = AssemblyFunctions.GetAllAvailableAssemblyDescriptorsFromDirectories(directories);
                    this.isAssemblyScanRunning = false;
                }
                catch
                {
                    // On failure assemblyDescriptors stays null, so the next resolve builds the list again. isAssemblyScanRunning is
                    // cleared on both paths so that waiting calls leave the loop.
                    this.isAssemblyScanRunning = false;
                }
            }

            // Matches the cached descriptors against args.Name, the full display name the runtime
            // asked for.
            List<FileInfo> entries = galvotor.Library.Assemblies.AssemblyFunctions.GetAssembliesFromListThatConfirmToDescriptor(this.assemblyDescriptors, args.Name);

            if (entries.HasAny())
            {
                try
                {
                    // Only the first match is tried; if loading it throws, the code goes on to the
                    // fallback below.
                    return Assembly.LoadFile(entries.First().FullName);
                }
                catch
                {
                }
            }

            {
                // Needs an exact match of the full name, including version, culture and public key
                // token.
                Assembly entry = AppDomain.CurrentDomain.GetAssemblies().Where(m => m.GetName().FullName == args.Name).FirstOrDefault();
                if (entry != null) return entry;
            }
            
            // A null result tells the runtime the name could not be resolved, so the original load
            // fails as usual.
            return null;
        }

        /// <summary>
        /// Roles are read once and cached until Initialize clears currentUserRoles. Callers get the
        /// cached list itself, so any change they make lasts until then.
        /// </summary>
        public List<string> GetCurrentUserRoles()
        {
            if (this.currentUserRoles == null)
            {
                List<string> roleList = new List<string>();

                // Reads the user's non-deleted role links for this contract, then looks each role
                // up by id in a separate query. Links whose role is missing are skipped, and two
                // links to the same role add its name twice.
                foreach (OfflineUserContractRole userContractRole in this.accountService.AccountDatabase.Session().GetTable<OfflineUserContractRole>().Where(m => m.ContractId == this.contractId && m.UserId == this.LoggedInUser.UserId && m.IsDeleted == false))
                {
                    OfflineRole role = this.accountService.AccountDatabase.Session().GetTable<OfflineRole>().Where(m => m.Id == userContractRole.RoleId).FirstOrDefault();

                    if (role != null)
                    {
                        roleList.Add(role.Name);
                    }
                }

                this.currentUserRoles = roleList;
            }


            return this.currentUserRoles;
        }

        public Library.Users.User LoggedInUser
        {
            get { return this.currentUser; }
        }

        #endregion

        #region Private functions
        /// <summary>
        /// Encrypt and Decrypt use the same defaultTokenKey, so text from EncryptPrivateData can be
        /// read back with Decrypt. GetPrivateKey and InitializeContractKeyFile use Decrypt on the
        /// key file content.
        /// </summary>
        private string EncryptPrivateData(string stringToEncrypt)
        {
            return StringCipher.Encrypt(stringToEncrypt, this.defaultTokenKey);
        }

        private string Decrypt(string stringToDecrypt)
        {
            return StringCipher.Decrypt(stringToDecrypt, this.defaultTokenKey);
        }

        /// <summary>
        /// Its output is compared with Contract.PrivateKeyHash in InitializeContractKeyFile to
        /// decide whether the key file on disk belongs to the contract.
        /// </summary>
        private string HashPrivateKey(string stringToHash)
        {
            return PasswordHasher.GetHashString(stringToHash, this.authTokenName);
        }
        #endregion

        #region Initialization 
        /// <summary>
        /// The steps run in dependency order. Fields come first, then the database and the services
        /// that take this instance, then the key file check, which has to pass before the crypto
        /// services are registered with GetPrivateKey. A failed key check throws, and the fields
        /// assigned before it keep their new values. contractSettings is passed by ref and written
        /// back at the end.
        /// </summary>
        public void Initialize(string contractId, string applicationProductId, OrmTypeInfoContainer ormTypeInfoContainer, IEnumerable<Assembly> entityAssemblies, IAccountService accountService, IMappingRegistrationService mappingRegistratinService, IAuthenticationService authenticationService, string selectedLanguage, OfflineUserConfigAccount offlineUserConfigAccount, galvotor.Library.Users.User loggedInUser, string contractProductId, ref OffSiteSettings contractSettings, IContractKeySelector contractKeySelector)
        {
            this.lastRefreshTime = null;

            Logger.Instance.Info(string.Format("Initializing Contract Service for in plugin context with contract id: {0}.", contractId));

            this.accountService = accountService;
            // assemblyResolverRegistered is static, so the handler is attached once per process
            // and stays bound to the instance whose Initialize ran first. Later instances do not
            // attach their own.
            if (ContractService.assemblyResolverRegistered == false)
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(HandlerAssemblyResolve);
                ContractService.assemblyResolverRegistered = true;
            }

            // Clearing the cache makes GetCurrentUserRoles read the roles again for the user set
            // on the next line.
            this.currentUserRoles = null;
            this.currentUser = loggedInUser;
            this.applicationProductId = applicationProductId;
            this.ContractId = contractId;
            this.mappingRegistrationService = mappingRegistratinService;
            this.entityAssemblies = entityAssemblies;
            this.ormTypeInfoContainer = ormTypeInfoContainer;
            this.AuthenticationService = authenticationService;
            this.selectedLanguage = selectedLanguage;
            this.offSiteSettings = contractSettings;

            this.sessionKey = this.AccountService.GetContractDatabasePath();
            // Opens the contract's own database file; storage is used by the bootstrap check, the
            // queries and the related-company rows below.
            this.storage = new Database(ormTypeInfoContainer, this.AccountService.GetContractDbFile(contractId), contractSettings.ShouldSerializeEntityInError.Value);
            this.privateKeyFilePath = this.accountService.GetContractPrivateKeyFile(contractId);
            this.workflowService = new WorkflowService(this);
            this.codeMappingService = new CodeMappingService();
            this.licenseService = new LicenseService(this);
            this.documentService = new DocumentService(this);
            // Must be read before contractVersion and the PluginSettingsManager below are set up,
            // and the assembly resolver also reads it.
            this.offlineContractConfig = accountService.GetOfflineContractConfigByContractId(contractId);
            this.contractOwnerLoaded = false; this.contractPartnerLoaded = false;
            this.contractVersion = this.offlineContractConfig.Contract.Version;
            this.pluginManager = new galvotor.OffSite.ServiceLayer.PluginManager.PluginManager(this.accountService, this, this.AuthenticationService, this.selectedLanguage);
            // Its constructor runs Refresh at once, which goes through this service's
            // PluginManager and LicenseService. That is why the plugin manager and license service
            // are created on the lines above first.
            this.pluginSettingsManager = new PluginSettingsManager(this, this.selectedLanguage, this.offSiteSettings, this.offlineContractConfig);

            // A database without any table is treated as new and gets the bootstrap script before
            // anything reads from it.
            if (this.DatabaseHasAnyTable() != true) { this.RunBootstrapScript(); }

            //validation for contract keyfile
            if (this.InitializeContractKeyFile(contractKeySelector) == false)
            {
                throw new Exception("Failed to initialize DemandSite contract key-file.");
            }

            // Registered after the key file check, so GetPrivateKey reads the file that check
            // dealt with; GetPrivateKey returns null when the file is absent.
            CryptoServiceManager.Instance.RegisterService(EncryptionMethodEnum.Aes256CbcPkcs7, EncryptionScopeEnum.DataCollectorPlugin, this.GetPrivateKey());
            CryptoServiceManager.Instance.RegisterService(EncryptionMethodEnum.Aes256CbcPkcs7, EncryptionScopeEnum.DataCollectorActionService, "PLACEHOLDER_FALLBACK_ENCRYPTION_KEY");
            // Values kept as ContractEncryptedString are encrypted with the key of this contract.
            ContractEncryptedString.ContractKeyProvider = this.GetPrivateKey;

            this.InitializeContract();


            
            // Looks up this contract's row in the account database; when no row exists, the
            // related-company table keeps whatever it held.
            OfflineContract data = this.AccountService.AccountDatabase.Session().GetTable<OfflineContract>().Where(m => m.Id == this.ContractId).FirstOrDefault();
            if (data != null)
            {

                // The statement of this step is not part of the source (a placeholder stood here); the
                // related companies are cleared, since the lines below store them anew.
                this.storage.ExecuteNonQuery("delete from OffSiteCRContractRelatedCompanies");

                if (string.IsNullOrWhiteSpace(data.CorporateRatingRelatedCompanyIds) == false)
                {
                    // The ids are separated by semicolons and empty entries are skipped. For
                    // example, "A;;B;" yields two rows, for A and B, each with a new Guid as its
                    // Id. A blank field leaves the table empty after the delete above.
                    string[] relatedCompanyIds = data.CorporateRatingRelatedCompanyIds.Split(new[] { ';' });

                    List<OffSiteCRContractRelatedCompany> list = new List<OffSiteCRContractRelatedCompany>();

                    foreach (string relatedCompanyId in relatedCompanyIds)
                    {
                        if (string.IsNullOrWhiteSpace(relatedCompanyId) == false)
                        {
                            list.Add(new OffSiteCRContractRelatedCompany() { Id = Guid.NewGuid().ToString(), CompanyId = relatedCompanyId });
                        }
                    }

                    this.storage.Session().InsertEntities<OffSiteCRContractRelatedCompany>(list);
                }


            }

            // Read after InitializeContract and the related-company step, from the same storage.
            this.contractTheme = this.GetThemeByContractId(this.ContractId);
            // Returns this.offSiteSettings through ref, so a replacement made during initialization reaches the
            // caller.
            contractSettings = this.offSiteSettings;
            Logger.Instance.Info(string.Format("Contract Service for contract id: {0} initialized.", contractId));
        }

        public void ResetContractDatabaseContext()
        {
            this.storage.ResetContext();
        }

        /// <summary>
        /// The three logo files are loaded together with the theme through the policy. The first
        /// theme not marked deleted is returned, or null when there is none.
        /// </summary>
        public galvotor.OffSite.Objects.OffSite.OffSiteTheme GetThemeByContractId(string contractId)
        {
            var policy = new OrmTypeEntityPolicy(OrmTypeInfoContainer);

            policy.IncludeWith<OffSiteTheme>(m => m.SmallLogoFile);
            policy.IncludeWith<OffSiteTheme>(m => m.PrintLogoFile);
            policy.IncludeWith<OffSiteTheme>(m => m.LargeLogoFile);

            IEntityTable<OffSiteTheme> themes = this.storage.Session(null, policy).GetTable<OffSiteTheme>();

            return themes.Where(m => m.IsDeleted == false).FirstOrDefault();
            
        }

        /// <summary>
        /// The file is read and decrypted on every call, including calls made through
        /// ContractEncryptedString.ContractKeyProvider. A missing file gives null instead of an
        /// exception.
        /// </summary>
        public string GetPrivateKey()
        {
            if (File.Exists(this.privateKeyFilePath) == true)
            {
                string contractPrivateKeyLocked;

                using (var sr = new StreamReader(this.privateKeyFilePath))
                {
                    contractPrivateKeyLocked = sr.ReadToEnd();
                }

                return Decrypt(contractPrivateKeyLocked);
            }
            else
            {
                return null;
            }
        }

        public bool IsCorporateRatingEnabled()
        {
           return this.offlineContractConfig.Contract.IsCorporateRatingEnabled;
        }

        /// <summary>
        /// There are three cases. A stored hash with a key file whose decrypted content hashes to
        /// it returns true without changes. A stored hash with a missing or non-matching file calls
        /// ChangePrivateKey with false. No stored hash at all calls it with true. In the last two
        /// cases the result is whatever ChangePrivateKey returns.
        /// </summary>
        private bool InitializeContractKeyFile(IContractKeySelector contractKeySelector)
        {
            bool status = false;

            // Null and empty hashes both count as no stored hash.
            if (this.offlineContractConfig.Contract.PrivateKeyHash != null && this.offlineContractConfig.Contract.PrivateKeyHash != string.Empty)
            {
                if (File.Exists(this.privateKeyFilePath) == true)
                {             
                    string contractPrivateKeyLocked;
                    using (var sr = new StreamReader(this.privateKeyFilePath))
                    {
                        contractPrivateKeyLocked = sr.ReadToEnd();
                    }

                    string privateKey = Decrypt(contractPrivateKeyLocked);

                    if (HashPrivateKey(privateKey) != this.offlineContractConfig.Contract.PrivateKeyHash)
                    {
                        status = this.ChangePrivateKey(contractKeySelector, false);
                    }
                    else
                    {
                        status = true;
                    }                        
                }
                else
                {                    
                    status = this.ChangePrivateKey(contractKeySelector, false);                 
                }
            }
            else
            {
                status = this.ChangePrivateKey(contractKeySelector, true);
            }

            return status;
        }
        #endregion
    }
}
