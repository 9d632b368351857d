/*
 * Exposes the contract service's state and services as properties, runs the window during which
 * settings may be edited, checks which integration steps the database session's status allows, and
 * gathers a record's documents. RequestSettingsUnlock and LockSettings set or clear the expiry in
 * lastRefreshTime. Each then reads AreSettingsUnLocked, which drops an expired window and raises
 * SettingsLockChanged when the unlocked state differs from the last one seen. GetFiles drives the
 * document lookup. It tries plugin and record sources in the order the settings give, falls back
 * to enrichment actions, and then filters the result by document type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using galvotor.Common.Objects;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Theme;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Events.EventArguments;
using galvotor.Library.FileHandlers;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Orm;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.Objects.DataTransfer;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.DocumentManager;
using galvotor.OffSite.ServiceLayer.Interfaces.LicenseManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Workflow;
using galvotor.OffSite.ServiceLayer.Session;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        public string ApplicationProductId { get => this.applicationProductId; set => this.applicationProductId = value; }

        public bool HasNoUi { get => this.hasNoUi; set => this.hasNoUi = value; }

        public OffSiteSession CurrentSession { get => this.offSiteSession; set => this.offSiteSession = value; }

        public IDatabaseSession CurrentDatabaseSession { get => this.databaseSession; set => this.databaseSession = value; }

        #region Logging

        /// <summary>
        /// Sends a status text to the status update subscriber, if any. It returns at once when
        /// nobody listens, so callers need no null check of their own.
        /// </summary>
        private void ReportProgress(string status)
        {
            if (this.statusUpdateHandler == null)
            {
                return;
            }

            ProgressEventArgs eventArgs = new ProgressEventArgs(status);
            // BeginInvoke runs the handler asynchronously, so the caller does not wait on it. No
            // callback or state is passed, so the handler's result and exceptions are not observed
            // here.
            this.statusUpdateHandler.BeginInvoke(this, eventArgs, null, null);
        }

        #endregion

        #region IContractService Members

        public IAccountService AccountService { get => this.accountService; }

        public long Version { get => this.contractVersion; }

        public IMappingRegistrationService MappingRegistrationService { get => this.mappingRegistrationService; set => this.mappingRegistrationService = value; }

        public IPluginManager PluginManager { get => this.pluginManager; }

        internal void SetPluginManager(IPluginManager pluginManager)
        {
            this.pluginManager = pluginManager;
        }

        public IPluginSettingsManager PluginSettingsManager { get => this.pluginSettingsManager; }

        public string ContractId { get => this.contractId; set => this.contractId = value; }

        /// <summary>
        /// Builds the path by joining sessionKey with "Export", for example "C:\s" gives
        /// "C:\s\Export". The folder is created on any read where it is missing, so callers can
        /// write into the returned directory straight away.
        /// </summary>
        public DirectoryInfo ExportPath
        {
            get
            {
                String path = Path.Combine(this.sessionKey, "Export");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return new DirectoryInfo(path);
            }
        }

        public OrmTypeInfoContainer OrmTypeInfoContainer { get => this.ormTypeInfoContainer; set => this.ormTypeInfoContainer = value; }

        public ICodeMappingService CodeMappingService { get => this.codeMappingService; }

        /// <summary>
        /// Created on first read and then reused, so every caller after that gets the same queue
        /// instance.
        /// </summary>
        public galvotor.Library.TaskQueue.TaskQueue TaskQueue
        {
            get
            {
                if (this.taskQueue == null)
                {
                    this.taskQueue = new galvotor.Library.TaskQueue.TaskQueue();
                }

                return this.taskQueue;
            }
        }

        public galvotor.Common.ServiceLayer.Interfaces.Profile.IProfileService ProfileService
        {
            get
            {
                if (this.profileService == null)
                {
                    // The profile service is built lazily around this contract service and then
                    // reused; it knows the profile types disk and mail, as the scheduled run's does.
                    this.profileService = new galvotor.Common.ServiceLayer.Profile.ProfileService(new galvotor.OffSite.ServiceLayer.Profile.OffSiteProfileProvider(this));
                    this.profileService.RegisterProfileManager(new galvotor.Common.Profile.ProfileManagers.SMTPTransferSettingsManager(null));
                    this.profileService.RegisterProfileManager(new galvotor.Common.Profile.ProfileManagers.DiskTransferSettingsManager(null));
                }

                return this.profileService;
            }
        }

        public IWorkflowService WorkflowService { get => this.workflowService; }

        public OffSiteContractConfigCollection OffSiteContractConfigCollection { get => this.contractConfigs; }

        public IAuthenticationService AuthenticationService { get => this.authenticationService; set => this.authenticationService = value; }

        /// <summary>
        /// Deserializes the stored JSON on every read, so each call returns a new ThemeSettings
        /// object. It yields null when there is no theme or the theme has no content.
        /// </summary>
        public ThemeSettings ThemeSettings
        {
            get
            {
                if (this.contractTheme?.Content == null)
                {
                    return null;
                }

                return JsonObjectHandler.DeserializeFromJson<ThemeSettings>(this.contractTheme.Content);
            }
        }

        /// <summary>
        /// Null-propagation makes this null when there is no theme or no small logo, rather than
        /// throwing.
        /// </summary>
        public Byte[] ThemeSmallLogoFile
        {
            get
            {
                return this.contractTheme?.SmallLogoFile?.Content;
            }
        }

        /// <summary>
        /// Custom accessors keep subscribers in configChangedHandlers. That delegate is what the
        /// AreSettingsUnLocked getter invokes when the unlocked state changes.
        /// </summary>
        public event EventHandler SettingsLockChanged
        {
            add
            {
                this.configChangedHandlers += value;
            }
            remove
            {
                this.configChangedHandlers -= value;
            }
        }

        /// <summary>
        /// The getter has side effects: it clears an expired window and may raise
        /// SettingsLockChanged. DebuggerHidden keeps the debugger from stepping into it. Example:
        /// the window is set at 10:00 for 30 minutes and read at 10:31; lastRefreshTime is cleared
        /// and the result is false. If the last result was true, subscribers are notified.
        /// </summary>
        [DebuggerHidden]
        public bool AreSettingsUnLocked
        {
            [DebuggerHidden]
            get
            {
                Boolean result = false;
                // The lifted comparison is true only when lastRefreshTime holds a value. So no
                // expiry means the settings stay locked unless the debug rule below applies.
                if (this.lastRefreshTime?.UtcDateTime != null)
                {
                    if (this.lastRefreshTime?.UtcDateTime < DateTimeOffset.UtcNow)
                    {
                        this.lastRefreshTime = null;
                    }
                    else
                    {
                        result = true;
                    }
                }

                // In a debug setup that does not require an unlock, settings count as unlocked
                // even with no window set.
                if (!result && GalvotorSettings.IsDebug && !GalvotorSettings.RequireSettingsUnlock)
                {
                    result = true;
                }

                // isSyncRunning holds the last result reported here. The event fires only on a
                // change, so repeated reads with the same outcome stay silent.
                if (this.isSyncRunning != result)
                {
                    this.isSyncRunning = result;
                    this.configChangedHandlers?.Invoke(this, new EventArgs());
                }

                return result;
            }
        }

        /// <summary>
        /// A value sets the expiry to the current UTC time plus the span. Null clears it, which
        /// locks the settings on the next read of AreSettingsUnLocked.
        /// </summary>
        private void SetSettingsUnlockExpiry(TimeSpan? timeSpamn)
        {
            if (timeSpamn.HasValue)
            {
                this.lastRefreshTime = DateTimeOffset.UtcNow.Add(timeSpamn.Value);
            }
            else
            {
                this.lastRefreshTime = null;
            }
        }

        /// <summary>
        /// Picks one of three paths. In a debug setup without a required unlock, it grants 30
        /// minutes locally and returns Requested. If the system service is online, it asks the
        /// server to unlock this contract for the current user. Otherwise it returns
        /// TimeNotAvailable, except outside the Publish branch, where it grants 30 minutes and
        /// returns Requested.
        /// </summary>
        public SettingsUnlockRequestStateEnum RequestSettingsUnlock()
        {
            SettingsUnlockRequestStateEnum state = SettingsUnlockRequestStateEnum.NotAllowed;
            if (GalvotorSettings.IsDebug && !GalvotorSettings.RequireSettingsUnlock)
            {
                this.SetSettingsUnlockExpiry(new TimeSpan(0, 30, 0));
                state = SettingsUnlockRequestStateEnum.Requested;
            }
            else if (this._ServiceContext.SystemClient != null && this._ServiceContext.SystemClient.IsServiceOnline(false))
            {
                // The server's Result is the length of the unlock window. A successful response
                // without a value means the server refused, which is handled the same as a failed
                // call.
                var response = this._ServiceContext.OffSiteSynchronizationClient.RequestSettingsUnlockForContract(this.ContractId, this.currentUser.UserId);
                if (response != null && response.IsSuccessful)
                {
                    if (response.Result.HasValue)
                    {
                        state = SettingsUnlockRequestStateEnum.UnLocked;
                        // The window length comes from the server, for example a 15-minute result
                        // ends the unlock 15 minutes from now.
                        this.SetSettingsUnlockExpiry(response.Result);
                    }
                    else
                    {
                        state = SettingsUnlockRequestStateEnum.NotAllowed;
                        this.lastRefreshTime = null;
                    }
                }
                else
                {
                    state = SettingsUnlockRequestStateEnum.NotAllowed;
                    this.lastRefreshTime = null;
                }
            }
            else
            {
                state = SettingsUnlockRequestStateEnum.TimeNotAvailable;
                if (GalvotorSettings.Branch != EnvironmentEnum.Publish)
                {
                    this.SetSettingsUnlockExpiry(new TimeSpan(0, 30, 0));
                    state = SettingsUnlockRequestStateEnum.Requested;
                }
            }

            // The read is kept only for its side effect: it syncs the cached state and raises
            // SettingsLockChanged if the state changed. The returned state does not depend on it.
            var unlocked = this.AreSettingsUnLocked;
            return state;
        }

        /// <summary>
        /// The server lock is attempted only when the service is online. Any exception from it is
        /// swallowed, so the local window is still cleared and subscribers are still notified.
        /// </summary>
        public void LockSettings()
        {
            try
            {
                if (this._ServiceContext.SystemClient != null && this._ServiceContext.SystemClient.IsServiceOnline(false))
                {
                    this._ServiceContext.OffSiteSynchronizationClient.LockContract(this.ContractId);
                }
            }
            catch (Exception)
            {
            }

            this.SetSettingsUnlockExpiry(null);
            var unlocked = this.AreSettingsUnLocked;
        }

        #endregion

        #region Integration actions

        /// <summary>
        /// Import needs an active session in the ImportOnly, ExportOnly or Import status.
        /// </summary>
        public bool AllowExecuteImport
        {
            get
            {
                return (this.CurrentDatabaseSession.IsActive &&
                    (this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.ImportOnly
                    || this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.ExportOnly
                    || this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Import));
            }
        }

        /// <summary>
        /// Validation needs an active session in the Import, Validate or Export status.
        /// </summary>
        public bool AllowExecuteValidate
        {
            get
            {
                return (this.CurrentDatabaseSession.IsActive && (
                    this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Import
                    || this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Validate
                    || this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Export));
            }
        }

        /// <summary>
        /// Unlike the two checks above, export does not look at IsActive. It depends only on the
        /// status being Export, Finished or Aborted.
        /// </summary>
        public bool AllowExecuteExport
        {
            get
            {
                return (
                    this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Export
                    || this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Finished
                    || this.CurrentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Aborted);
            }
        }

        #endregion

        public ILicenseService LicenseService { get => this.licenseService; }

        public IDocumentService DocumentService { get => this.documentService; }

        #region Get files

        /// <summary>
        /// The loaded flag, not a null check, marks the cache. A partner id with no matching row is
        /// therefore looked up once and null is returned from then on.
        /// </summary>
        public OfflineCompany ContractPartner
        {
            get
            {
                if (!this.contractPartnerLoaded)
                {
                    this.contractPartnerCache = this.AccountService.AccountDatabase.Session().GetTable<OfflineCompany>().GetById(this.offlineContractConfig.Contract.PartnerId);
                    this.contractPartnerLoaded = true;
                }

                return this.contractPartnerCache;
            }
        }

        /// <summary>
        /// Cached the same way as ContractPartner, so a missing owner row is not queried again.
        /// </summary>
        public OfflineCompany ContractOwner
        {
            get
            {
                if (!this.contractOwnerLoaded)
                {
                    this.contractOwnerCache = this.AccountService.AccountDatabase.Session().GetTable<OfflineCompany>().GetById(this.offlineContractConfig.Contract.ContractOwnerId);
                    this.contractOwnerLoaded = true;
                }

                return this.contractOwnerCache;
            }
        }

        /// <summary>
        /// Finds the plugin for the item's CreatedByContextId, first in pluginCache and then
        /// through the mapping registration service. Only plugins that are found get cached, so an
        /// id with no plugin is looked up again on each call. A null item or a missing plugin gives
        /// an empty queryable.
        /// </summary>
        private IQueryable<dtoOffSiteDocumentWithDataAsStream> GetPluginDocuments<T>(T item, OffSiteDocumentTypeEnum[] documentTypes)
            where T : IContainsCreatedByContextId
        {
            if (item != null)
            {
                if (!this.pluginCache.TryGetValue(item.CreatedByContextId, out IPlugin pluginToHandle))
                {
                    pluginToHandle = this.MappingRegistrationService.GetPluginByPluginIdOrActionId(item.CreatedByContextId);
                    if (pluginToHandle != null)
                    {
                        this.pluginCache.Add(item.CreatedByContextId, pluginToHandle);
                    }
                }

                if (pluginToHandle != null)
                {
                    return pluginToHandle.GetFiles<T>(item, documentTypes);
                }
            }

            return (new List<dtoOffSiteDocumentWithDataAsStream>()).AsQueryable();
        }

        /// <summary>
        /// The enrichment actions that can return files are loaded once, on first use. Actions
        /// match when their Id or their SourceActionId equals actionId. The first match that
        /// returns a non-empty list wins, and later matches are not asked.
        /// </summary>
        private IQueryable<dtoOffSiteDocumentWithDataAsStream> GetEnrichmentDocuments<T>(T item, string actionId, OffSiteDocumentTypeEnum[] documentTypes)
            where T : IContainsCreatedByContextId
        {
            if (item != null)
            {
                if (this.enrichmentActions == null)
                {
                    this.enrichmentActions = this.MappingRegistrationService.GetEnrichmentActions().OfType<IEnrichmentActionWithGetFiles>().ToList();
                }

                IQueryable<dtoOffSiteDocumentWithDataAsStream> fileList = null;
                foreach (var plugin in this.enrichmentActions.Where(action => action.Id == actionId || action.SourceActionId == actionId))
                {
                    fileList = plugin.GetFiles<T>(item, actionId, documentTypes);
                    if (fileList != null && fileList.Any())
                    {
                        return fileList;
                    }
                }
            }

            return (new List<dtoOffSiteDocumentWithDataAsStream>()).AsQueryable();
        }

        /// <summary>
        /// Reads the item's DocumentsFilesReferences text and opens every file it names. Items that
        /// do not carry file references yield an empty result.
        /// </summary>
        private IQueryable<dtoOffSiteDocumentWithDataAsStream> GetRecordDocuments<T>(T item, OffSiteDocumentTypeEnum[] documentTypes)
            where T : IContainsCreatedByContextId
        {
            List<dtoOffSiteDocumentWithDataAsStream> documents = new List<dtoOffSiteDocumentWithDataAsStream>();

            if (item != null && item is IFileReferenceField itemWithFileReference)
            {
                if (!String.IsNullOrEmpty(itemWithFileReference.DocumentsFilesReferences))
                {
                    // "|EmbeddedFile" markers are removed before splitting, and entries are
                    // separated by '>'. Example: "3|C:\docs\a*.pdf|EmbeddedFile>C:\docs\b.txt"
                    // becomes the entries "3|C:\docs\a*.pdf" and "C:\docs\b.txt".
                    String[] references = itemWithFileReference.DocumentsFilesReferences.Replace("|EmbeddedFile", String.Empty).Split('>');
                    foreach (var fileReference in references)
                    {
                        if (!String.IsNullOrWhiteSpace(fileReference))
                        {
                            // A failure inside one entry, such as a missing folder or a locked
                            // file, skips only that entry. The other references are still read.
                            try
                            {
                                OffSiteDocumentTypeEnum documentType;

                                String[] values = fileReference.Split('|');
                                String path = null;
                                String fileReferenceInformation = null;
                                // An entry without '|' has no type part. Despite its name, path
                                // here holds the type text, which is set to File's number so the
                                // parse below yields File. In the example, "C:\docs\b.txt" becomes
                                // a File entry.
                                if (values.Length == 1)
                                {
                                    path = ((Int32)OffSiteDocumentTypeEnum.File).ToString();
                                    fileReferenceInformation = values[0];
                                }
                                else
                                {
                                    path = values[0];
                                    fileReferenceInformation = values[1];
                                }

                                try
                                {
                                    // Text that is not a number falls back to File. A number is
                                    // cast without a range check, so values the enum does not
                                    // define pass through unchanged.
                                    if (Int32.TryParse(path, out int docType))
                                    {
                                        documentType = (OffSiteDocumentTypeEnum)docType;
                                    }
                                    else
                                    {
                                        documentType = OffSiteDocumentTypeEnum.File;
                                    }
                                }
                                catch
                                {
                                    documentType = OffSiteDocumentTypeEnum.File;
                                }

                                // Null documentTypes accepts every type. An empty array accepts
                                // none, which is what a call to GetFiles with no types passes
                                // along.
                                if (documentTypes == null || documentTypes.Any(type => type == documentType))
                                {
                                    String directoryName = Path.GetDirectoryName(fileReferenceInformation);

                                    // References without a directory part are skipped, because the
                                    // directory is needed to search for the file.
                                    if (!String.IsNullOrEmpty(directoryName))
                                    {
                                        DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
                                        // Cuts the directory and one separator off the front to
                                        // leave the name part. "C:\docs\a.pdf" gives "a.pdf". For
                                        // a root such as "C:\" the separator is already present,
                                        // so nothing extra is cut.
                                        String fileNameServerInformation = fileReferenceInformation.Substring((directoryName + (directoryName.EndsWith(@"\") ? String.Empty : @"\")).Length);

                                        if (!String.IsNullOrWhiteSpace(fileNameServerInformation))
                                        {
                                            fileNameServerInformation = fileNameServerInformation.Trim();

                                            // The name part is used as a search pattern, so a
                                            // wildcard such as "a*.pdf" can add several documents
                                            // for one reference.
                                            foreach (FileInfo fileInfo in directoryInfo.GetFiles(fileNameServerInformation))
                                            {
                                                dtoOffSiteDocumentWithDataAsStream addition = new dtoOffSiteDocumentWithDataAsStream();

                                                addition.ContextId = item.CreatedByContextId;
                                                addition.DocumentType = documentType;
                                                addition.ExternalFilePath = fileInfo.Directory.FullName;
                                                addition.FileName = fileInfo.Name;
                                                addition.ReferenceType = item.GetType();
                                                // The stream is opened now and stays open in the
                                                // returned object, so whoever uses the result is
                                                // responsible for closing it. FileShare.ReadWrite
                                                // lets other processes keep writing to the file
                                                // while it is read.
                                                addition.Data = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                                                documents.Add(addition);
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return documents.AsQueryable();
        }

        /// <summary>
        /// Tries the two main sources in the order set by DocumentSourcePriority, each only when
        /// its setting enables it. The second source is used only if the first returns nothing.
        /// Enrichment documents are the last fallback. Null or no item gives an empty queryable.
        /// </summary>
        public IQueryable<dtoOffSiteDocumentWithDataAsStream> GetFiles<T>(T item, string actionId, params OffSiteDocumentTypeEnum[] documentTypes)
            where T : IContainsCreatedByContextId
        {
            if (item != null)
            {
                IQueryable<dtoOffSiteDocumentWithDataAsStream> fileSource = null;

                // With UsePluginThenRecord, plugins are tried first and the record second. Any
                // other priority tries the record first.
                if (this.offSiteSettings.DocumentSourcePriority.Value == OffSiteSettings.DocumentSourcePriorityEnum.UsePluginThenRecord)
                {
                    if (this.offSiteSettings.UsePluginAsDocumentSource.Value)
                    {
                        fileSource = this.GetPluginDocuments<T>(item, documentTypes);
                    }

                    // Any() runs the query to see whether it produced results. Record documents
                    // have their streams open by this point, even when a later step replaces them.
                    if ((fileSource == null || !fileSource.Any()) && this.offSiteSettings.UseRecordAsDocumentSource.Value)
                    {
                        fileSource = this.GetRecordDocuments<T>(item, documentTypes);
                    }
                }
                else
                {
                    if (this.offSiteSettings.UseRecordAsDocumentSource.Value)
                    {
                        fileSource = this.GetRecordDocuments<T>(item, documentTypes);
                    }

                    if (fileSource == null || !fileSource.Any())
                    {
                        if (this.offSiteSettings.UsePluginAsDocumentSource.Value)
                        {
                            fileSource = this.GetPluginDocuments<T>(item, documentTypes);
                        }
                    }
                }

                if (fileSource == null || !fileSource.Any())
                {
                    fileSource = this.GetEnrichmentDocuments<T>(item, actionId, documentTypes);
                }

                if (fileSource != null)
                {
                    // Including File here acts as "all types": the result is returned unfiltered.
                    // Null documentTypes has the same effect.
                    if (documentTypes == null || documentTypes.Any(item1 => item1 == OffSiteDocumentTypeEnum.File))
                    {
                        return fileSource.AsQueryable();
                    }

                    IQueryable<dtoOffSiteDocumentWithDataAsStream> filteredSource = null;

                    // Builds one Where per requested type and unions them. Types [A, B] give the
                    // documents of type A together with those of type B. Each iteration of foreach
                    // has its own type variable, so each lambda keeps its own value.
                    foreach (var type in documentTypes)
                    {
                        if (filteredSource == null)
                        {
                            filteredSource = fileSource.Where(item1 => item1.DocumentType == type).AsQueryable();
                        }
                        else
                        {
                            filteredSource = filteredSource.Union(fileSource.Where(item1 => item1.DocumentType == type).AsQueryable());
                        }
                    }

                    // An empty documentTypes array leaves filteredSource null, so the result is
                    // empty.
                    return filteredSource ?? (new List<dtoOffSiteDocumentWithDataAsStream>()).AsQueryable();
                }
            }

            return (new List<dtoOffSiteDocumentWithDataAsStream>()).AsQueryable();
        }

        #endregion
    }
}
