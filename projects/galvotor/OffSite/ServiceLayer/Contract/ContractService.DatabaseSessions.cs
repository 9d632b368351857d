/*
 * Sets up and maintains a contract's offline database and its sessions. InitializeContract
 * rebuilds ORM registration and tables, replaces any session with a new one guarded by a lock
 * file, and stops if another active session exists. Otherwise it upgrades the schema, reconciles
 * the stored database id with the synchronization server and reloads settings. ChangePrivateKey
 * re-keys the contract only while the service is online, and it confirms the new hash with the
 * server before writing the encrypted key file. The public methods create workflow-bound or
 * generic database sessions and pass import, auto-execution and validation work to the plugin
 * manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.ContextInterfaces;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Logging;
using galvotor.Library.Messages;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Session;
using IQToolkit.Data;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        /// <summary>
        /// Returns true only after the server has accepted the new key's hash. Every other path
        /// throws: offline, no selector, a dialog result other than OK or Ignore, or a failed or
        /// mismatched server reply.
        /// </summary>
        private bool ChangePrivateKey(IContractKeySelector contractKeySelector, bool immediatelyCreateNew)
        {
            if (_ServiceContext.SystemClient.IsServiceOnline(false))
            {
                if (contractKeySelector != null)
                {
                    DialogResult keyDialogResult;
                    // In debug builds the selector is given the internal development key, and
                    // otherwise null.
                    if (Library.OffSiteEnvironment.GalvotorSettings.IsDebug)
                    {
                        keyDialogResult = contractKeySelector.GetPrivateKey(offlineContractConfig.Contract.PrivateKeyHash, HashPrivateKey, immediatelyCreateNew, Library.OffSiteEnvironment.GalvotorSettings.GalvotorInternalDevelopmentPrivateKey);
                    }
                    else
                    {
                        keyDialogResult = contractKeySelector.GetPrivateKey(offlineContractConfig.Contract.PrivateKeyHash, HashPrivateKey, immediatelyCreateNew, null);
                    }

                    if (keyDialogResult == DialogResult.OK || keyDialogResult == DialogResult.Ignore)
                    {
                        EncryptPrivateData(contractKeySelector.NewKey);
                        CommunicationSynchronisationResultWrapper<string> hashResult = _ServiceContext.SynchronizationClient.SetPrivateKeyHash(contractId, HashPrivateKey(contractKeySelector.NewKey));
                        
                        // The hash the server returns must equal the local hash of the new key. A
                        // successful call that echoes a different hash falls through to the
                        // IncorrectPrivateKey exception, and neither the key file nor the cached
                        // hash is changed.
                        if (hashResult.IsSuccessful && hashResult.Result == HashPrivateKey(contractKeySelector.NewKey))
                        {
                            // The file at privateKeyFilePath is overwritten rather than appended, so
                            // it holds only the encrypted value under the newest key.
                            using (StreamWriter keyFileWriter = new StreamWriter(privateKeyFilePath, false))
                            {
                                keyFileWriter.Write(EncryptPrivateData(contractKeySelector.NewKey));
                            }

                            // The cached hash is updated only after the key file has been written,
                            // so both refer to the same key.
                            offlineContractConfig.Contract.PrivateKeyHash = hashResult.Result;
                            return true;
                        }
                    }                    
                }

                throw new Exception(LanguageManager.GetTranslatedItem((LanguageItems x) => x.IncorrectPrivateKey, selectedLanguage));
            }

            throw new Exception(LanguageManager.GetTranslatedItem((LanguageItems x) => x.IncorrectPrivateKeyNotOnline, selectedLanguage));
        }

        /// <summary>
        /// Order matters. The ORM cache is cleared before the entity types are registered again.
        /// The old session is closed before a new one is opened. sessionKey must be set by
        /// OpenSession before UpdateDatabaseId sends it to the server.
        /// </summary>
        private void InitializeContract()
        {
            ormTypeInfoContainer.ClearCache();
            RegisterOrmTypes();
            CreateContractTables();
            mappingRegistrationService.Clear();

            SessionHelper.CloseSession(storage, ref offSiteSession, ref lockFileStream, ref lockFilePath, ref sessionKey);

            OffSiteSession otherActiveSession = null;
            try
            {
                OpenSession(out otherActiveSession);
            }
            catch
            {
                // A failure while opening (the lock file or the session lookup) ends the
                // initialization, before the schema upgrade and the removal of stored sessions.
                throw;
            }

            // A non-null otherActiveSession is another active session on this database;
            // initialization stops here and reports who holds it and when it started.
            if (otherActiveSession == null)
            {
                UpgradeDatabaseSchema();
            }
            else
            {
                throw new Exception(string.Format("{0}@{1} started the session at {2}.", otherActiveSession.WindowsUser,
                                                  otherActiveSession.ComputerName, otherActiveSession.StartTime));
            }

            // All stored session rows are removed, including the stale one from before, so
            // SaveSession leaves only the current session. This runs only after the other-session
            // check has passed.
            storage.ExecuteNonQuery("delete from OffSiteDatabaseSession;");
            // The bool result is ignored here, so a failed id sync does not stop initialization.
            UpdateDatabaseId();
            SessionHelper.SaveSession(ref offSiteSession, storage);

            // isPluginsLoaded keeps the settings sync to the first initialization of this service
            // instance. Later re-initializations skip it.
            if (!isPluginsLoaded)
            {
                SynchronizeSettings(true, false);
                isPluginsLoaded = true;
            }

            GetProductSettings(ref offSiteSettings);
            // Product settings are read again after the contract configs are loaded, and
            // OrmTypeInfoCompileId is taken from that second read.
            contractConfigs = GetOffSiteContractConfigCollectionByContractId(ContractId);
            GetProductSettings(ref offSiteSettings);
            OrmTypeInfoContainer.CompilationId = offSiteSettings.OrmTypeInfoCompileId.Value;
            pluginSettingsManager.Refresh();
            codeMappingService.Init(this);
        }

        /// <summary>
        /// Returns false when no id is stored or when a differing id can't be confirmed. Returns
        /// true when the stored id already matches the config, or when the server echoes back the
        /// same GUID. Guid.Parse throws FormatException if the stored value isn't a GUID string.
        /// </summary>
        private bool UpdateDatabaseId()
        {
            OffSiteKeyValuePair storedDatabaseId = storage.Session().GetTable<OffSiteKeyValuePair>().Where(x => x.Id == DatabaseIdIdentifier).FirstOrDefault();
            if (storedDatabaseId != null)
            {
                if (offlineContractConfig.Contract.DatabaseId != storedDatabaseId.Value)
                {
                    if (_ServiceContext.SystemClient.IsServiceOnline(false))
                    {
                        CommunicationSynchronisationResultWrapper<Guid?> databaseIdResult = _ServiceContext.SynchronizationClient.SetDatabaseId(contractId, storedDatabaseId.Value, sessionKey);

                        if (databaseIdResult.IsSuccessful)
                        {
                            if (databaseIdResult.Result == Guid.Parse(storedDatabaseId.Value))
                            {
                                offlineContractConfig.Contract.DatabaseId = storedDatabaseId.Value;
                                return true;
                            }
                        }

                        return false;
                    }

                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// CreateSession fills offSiteSession, sessionKey and lockFilePath through ref. After that,
        /// the lock file is created or truncated and kept open in lockFileStream until
        /// CloseSession.
        /// </summary>
        private void OpenSession(out OffSiteSession otherActiveSession)
        {
            SessionHelper.CreateSession(accountService, ref offSiteSession, AuthenticationService, ref sessionKey, ContractDatabase, ref lockFilePath);
            lockFileStream = new FileStream(lockFilePath, FileMode.Create, FileAccess.ReadWrite);

            // The other-session lookup runs after the lock file is open, using the new session and
            // its key.
            otherActiveSession = SessionHelper.GetOtherActiveSession(storage, offSiteSession, sessionKey);
        }

        public IDatabaseSession GetDatabaseSessionById(string id)
        {
            return SessionHelper.GetDatabaseSessionById(id, this);
        }

        /// <summary>
        /// The workflow id is taken from the current session if there is one, and otherwise from
        /// the default workflow. Any exception falls back to a generic session. This includes one
        /// rethrown by CreateOrUpdateDatabaseSessionForWorkflow after its rollback, so the method
        /// always returns the databaseSession field.
        /// </summary>
        public IDatabaseSession CreateDatabaseSession()
        {
            try
            {
                var workflowId = databaseSession?.WorkflowId ?? workflowService.GetDefaultWorkflow()?.Id;

                if (workflowId is null)
                    databaseSession = SessionHelper.CreateDatabaseSession(this, ref databaseSession, null);
                else
                    CreateOrUpdateDatabaseSessionForWorkflow(workflowId);
            }
            catch (Exception e)
            {
                Logger.Instance.Error("No default workflow has been selected. A generic database session has been created,", e);
                databaseSession = SessionHelper.CreateDatabaseSession(this, ref databaseSession, null);
            }
            return databaseSession;
        }


        /// <summary>
        /// The workflow lookup and session creation share one transaction on the contract database.
        /// Any failure rolls back and rethrows to the caller.
        /// </summary>
        public void CreateOrUpdateDatabaseSessionForWorkflow(string workflowId)
        {
            IDbEntityProvider provider = this.ContractDatabase.Session();
            try
            {
                provider.BeginTransaction();
                // An unknown workflowId yields null, and that null is passed on to the helper as
                // the workflow.
                var workflow = workflowService.GetWorkflows().Where(x => x.Id == workflowId).FirstOrDefault();
                databaseSession = SessionHelper.CreateDatabaseSessionForWorkflow(this, ref databaseSession, workflow);
                provider.CommitTransaction();
            }
            catch
            {
               provider.RollBackTransaction();
               throw;
            }

            
        }

        public ActionExecutionResultWrapper AutoExecuteDatabaseSession()
        {
            return pluginManager.AutoExecuteDatabaseSession();
        }

        /// <summary>
        /// Registers every type in the OffSiteCodeMapping assembly that carries EntityAttribute,
        /// including an attribute inherited from a base type. ForceRegisterOrmType is used because
        /// InitializeContract has just cleared the cache.
        /// </summary>
        private void RegisterOrmTypes()
        {
            foreach (Type entityType in typeof(OffSiteCodeMapping).Assembly.GetTypes())
            {
                if (Attribute.GetCustomAttribute(entityType, typeof(galvotor.Library.Orm.TypeInfo.EntityAttribute), true) != null)
                {
                    OrmTypeInfoContainer.ForceRegisterOrmType(entityType);
                }
            }
        }

        /// <summary>
        /// Returns a wrapper with no errors when the import mappings are valid. The missing-field
        /// list is not used.
        /// </summary>
        public BaseLocalizableResultWrapper ValidateImportMapping()
        {
            BaseLocalizableResultWrapper result = new BaseLocalizableResultWrapper();

            IList<IField> missingImportFields;
            ILocalizedString errorMessage;
            if (!PluginManager.ValidateImportMappings(out errorMessage, out missingImportFields, null))
            {
                result.AddErrorMessage(errorMessage);
                // The warning is logged in German regardless of selectedLanguage, while the
                // localized message itself goes into the result.
                Logger.Instance.Warn(errorMessage.GetString("de"));
            }

            return result;
        }

        /// <summary>
        /// Failures in the plugin import are caught and not rethrown. They are reported as
        /// progress, logged, and added to ErrorList, so callers must check the result.
        /// </summary>
        public ActionExecutionResultWrapper DoImport()
        {
            ActionExecutionResultWrapper result = new ActionExecutionResultWrapper();

            ReportProgress(LanguageManager.GetTranslatedItem((LanguageItems x) => x.ImportContentDoImportStatusLabelCollecting, selectedLanguage));

            DateTime collectStartTime = DateTime.UtcNow;

            try
            {
                PluginManager.ExecuteImport();
                string importMessageCollectedTemplate = "{0} {1}";
                // The elapsed TimeSpan follows the translated label. A three-and-a-half-second
                // import, for example, shows the label followed by "00:00:03.5000000".
                ReportProgress(string.Format(importMessageCollectedTemplate, LanguageManager.GetTranslatedItem((LanguageItems x) => x.ImportContentDoImportStatusLabelCollectedIn, selectedLanguage), DateTime.UtcNow - collectStartTime));
            }
            catch (Exception e)
            {
                LocalizedString<LanguageItems> importCollectingFailed = new LocalizedString<LanguageItems>((LanguageItems x) => x.ImportContentDoImportStatusLabelErrorWhileCollecting);

                ReportProgress(importCollectingFailed.GetString(selectedLanguage));
                _ServiceContext.Logger.Error("Error while collection", e);
                result.ErrorList.Add(new LocalizableErrorMessage(importCollectingFailed));
            }

            return result;
        }

        /// <summary>
        /// Returns the plugin manager's validation result as it is.
        /// </summary>
        public ActionExecutionResultWrapper ExportData()
        {
            return PluginManager.ExecuteValidate();
        }
    }
}
