/*
 * Declares the contract-level service that plugins reach through IPluginContext.ContractService.
 * It bundles the account, mapping, plugin, workflow, document and license sub-services with
 * database session handling, configuration lookups, import, validate and export runs, reporting
 * and upload helpers. Implementations must also be disposable and carry the settings-lock
 * contract, so whoever creates one owns its disposal. Initialize receives every dependency and the
 * contract identifiers in one call, and takes the contract settings by ref so that it can hand
 * back a different settings object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Theme;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Common.WCFClients;
using galvotor.Library.Attributes;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Events.EventArguments;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.SynchronizationObjects.Enums;
using galvotor.Library.TaskQueue;
using galvotor.Library.Users;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.DataTransfer;
using galvotor.OffSite.Objects.Helpers;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.Objects.OffSite.TabularData;
using galvotor.OffSite.Objects.Tasks;
using galvotor.OffSite.ServiceLayer.Interfaces.DocumentManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.OffSite.ServiceLayer.Interfaces.Workflow;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.Storage;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Contract
{
    [SuppressMessage("ReSharper", "ArrangeTypeMemberModifiers")]
    public interface IContractService : IIoC, IDisposable, galvotor.Common.ServiceLayer.Interfaces.ISettingsLockService
    {
        /// <summary>
        /// Reloaded uses the plain EventHandler signature, so handlers receive no details about
        /// what was reloaded.
        /// </summary>
        event EventHandler Reloaded;

        event StatusUpdateHandler OnUpdateStatus;

        string ContractId { get; set; }

        User LoggedInUser { get; }

        /// <summary>
        /// Settable, so the storage behind contract data can be swapped after Initialize; code that
        /// kept the earlier IStorage reference still holds the old instance.
        /// </summary>
        IStorage ContractDatabase { get; set; }

        /// <summary>
        /// contractSettings is passed by ref, so the caller's variable itself, not just the object
        /// it points to, may be replaced; pass a local variable, since C# does not allow a property
        /// as a ref argument.
        /// </summary>
        void Initialize(string contractId, string applicationProductId, OrmTypeInfoContainer ormTypeInfoContainer, IEnumerable<Assembly> entityAssemblies,
                        IAccountService accountService, IMappingRegistrationService mappingRegistratinService, IAuthenticationService authenticationService,
                        string selectedLanguage, OfflineUserConfigAccount offlineUserConfigAccount, User loggedInUser, string contractProductId,
                        ref OffSiteSettings contractSettings, IContractKeySelector contractKeySelector);

        void ResetContractDatabaseContext();

        string GetPrivateKey();

        OfflineContractConfig GetContractConfig();

        IMappingRegistrationService MappingRegistrationService { get; }

        IAccountService AccountService { get; }

        IAuthenticationService AuthenticationService { get; }

        IPluginManager PluginManager { get; }

        ICodeMappingService CodeMappingService { get; }

        IProfileService ProfileService { get; }

        IWorkflowService WorkflowService { get; }

        galvotor.OffSite.ServiceLayer.Interfaces.LicenseManager.ILicenseService LicenseService { get; }

        IDocumentService DocumentService { get; }

        List<string> GetCurrentUserRoles();

        /// <summary>
        /// Takes any number of commands and reports their outcome in one
        /// ActionExecutionResultWrapper, the same parameter and result types as
        /// IPluginManager.ExecuteExportActions.
        /// </summary>
        ActionExecutionResultWrapper ExecuteSendActions(IEnumerable<ActionExecutionCommand> actionExecutionCommands);

        IPluginSettingsManager PluginSettingsManager { get; }

        BaseLocalizableResultWrapper ValidateImportMapping();

        ActionExecutionResultWrapper DoImport();

        /// <summary>
        /// Reference to the TypeInfoCollection that exists only a single time for a running application.
        /// </summary>
        OrmTypeInfoContainer OrmTypeInfoContainer { get; set; }

        OffSiteContractConfigCollection OffSiteContractConfigCollection { get; }

        ActionExecutionResultWrapper AutoExecuteDatabaseSession();

        /// <summary>
        /// Both flags default to false, so a bare call requests a non-forced synchronization
        /// outside of closing.
        /// </summary>
        void SynchronizeSettings(bool force = false, bool onClosing = false);

        ActionExecutionResultWrapper ExportData();

        void LoadPlugins(OffSiteWorkflow workflow);

        void Reload(bool createNewDatabaseSession);

        void UpdateCustomFields(List<OffSiteCustomFieldDefinition> customFields);
        IEnumerable<OffSiteNewsItem> GetNewsItems();

        void UpdatePluginConfiguration();
        
        IDatabaseSession CurrentDatabaseSession { get; set; }

        IDatabaseSession GetDatabaseSessionById(string id);

        /// <summary>
        /// Both historical session queries return IQueryable, so callers can add filters, ordering
        /// or paging before the query is executed.
        /// </summary>
        IQueryable<OffSiteDatabaseSession> GetAllHistoricalDatabaseSessionsWithAPostValidationState();

        IQueryable<OffSiteDatabaseSession> GetAllHistoricalDatabaseSessions();

        OffSiteSession CurrentSession { get; set; }

        IDatabaseSession CreateDatabaseSession();

        void CreateOrUpdateDatabaseSessionForWorkflow(string workflowId);

        DirectoryInfo ExportPath { get; }

        bool IsMappingContainerUsedInActions(List<string> listOfActions, string mappingcontainerName);

        /// <summary>
        /// alreadyProcessed is optional and null when omitted; the result has the same IList of
        /// IField type that GetImportedFields returns.
        /// </summary>
        IList<Library.Orm.TypeInfo.IField> GetSourceFields(List<string> listOfActionsToCheck, IList<Library.Orm.TypeInfo.IField> alreadyProcessed = null);

        IList<Library.Orm.TypeInfo.IField> GetImportedFields(List<string> listOfActionsToCheck);

        List<string> GetAllActiveActionIds();

        IEnumerable<BaseTask> GetAllTasks();

        /// <summary>
        /// Gets the product settings.
        /// </summary>
        /// <remarks>If the settings already exist the existing ones are returned. If not, the provided ones are returned.</remarks>
        void GetProductSettings<T>(ref T settings) where T : IConfigItemContainer;

        OffSiteSettings GetOffSiteSettings();

        /// <summary>
        /// Each of the four narrower lookups takes a subset of the identifiers that
        /// GetConfigurations takes in full: contract id, product id, contract product id and parent
        /// id.
        /// </summary>
        List<OffSiteConfigTree> GetConfigurationsByContractAndContractProductId(string contractId, string contractProductId);

        List<OffSiteConfigTree> GetConfigurationsByContractAndProductId(string contractId, string productId);

        List<OffSiteConfigTree> GetConfigurationsByContractId(string contractId);

        /// <summary>
        /// Takes a contract product id and a parent id, as its parameter names state.
        /// </summary>
        List<OffSiteConfigTree> GetConfigurationsByContractIdAndParentId(string contractProductId, string parentId);

        List<OffSiteConfigTree> GetConfigurations(string contractId,
                                                  string productId,
                                                  string contractProductId,
                                                  string parentId);

        ThemeSettings ThemeSettings { get; }

        byte[] ThemeSmallLogoFile { get; }

        /// <summary>
        /// These three flags have no setter on this interface, so callers can only query whether
        /// import, validate or export may run.
        /// </summary>
        bool AllowExecuteImport { get; }

        bool AllowExecuteValidate { get; }

        bool AllowExecuteExport { get; }

        long Version { get; }

        TaskQueue TaskQueue { get; }

        IQueryable<OffSiteMapping> GetOfflineMapping(string contractProductId);

        IQueryable<OffSiteValueExpression> GetOfflineValueExpressions(string contractProductId);

        void UpdateMappings();

        void UpdateValueExpressions();

        void SaveOffSiteDbDataQuery(OffSiteDbDataQuery offSiteDbDataQuery);

        void SaveOffSiteTabularDataQuery(OffSiteTabularDataQuery offSiteTabularDataQuery);

        /// <summary>
        /// The filter is an expression tree rather than a delegate, so the query provider can
        /// translate it instead of running it in memory.
        /// </summary>
        List<OffSiteTabularDataQuery> GetOffSiteTabularDataQueries(System.Linq.Expressions.Expression<Func<OffSiteTabularDataQuery, bool>> filter);

        void UpdateCodeMappings();

        void UpdateKeyRegistrations();

        BaseLocalizableResultWrapper CompileCustomTypes(string trialId, bool trialRun);

        /// <summary>
        /// documentTypes is a params array, so callers may list any number of document types,
        /// including none; T must implement IContainsCreatedByContextId.
        /// </summary>
        IQueryable<dtoOffSiteDocumentWithDataAsStream> GetFiles<T>(T item, string actionId, params OffSiteDocumentTypeEnum[] documentTypes) where T : Common.Objects.IContainsCreatedByContextId;

        /// <summary>
        /// upload defaults to false in both the single-item and the batch form of the communication
        /// log insert.
        /// </summary>
        void InsertItemIntoCommunicationLog<T>(T item, bool upload = false);

        void InsertIntoCommunicationLog<T>(IEnumerable<T> items, bool upload = false);

        void CleanUp();

        JoinProvider GetJoinProvider(IEnumerable<string> keys);

        JoinProviderIqToolkit GetJoinProviderIqToolkit(IEnumerable<string> keys);

        int CleanMappings();

        void UploadDatabaseDumpFile(FileInfo file);

        void SaveDatabaseSessionToFile();

        void DecryptDatabase();

        void EncryptDatabase();

        /// <summary>
        /// Only invoice and stream are required; format defaults to "pdf", reportTemplate to an
        /// empty string, and every remaining argument to null.
        /// </summary>
        void CreateReport(object invoice, Stream stream, string format = "pdf", string reportTemplate = "", Stream reportTemplateStream = null, string application = null, string subject = null, string title = null, string logo = null);

        IQueryable<OffSiteContractTemplate> GetTemplates();

        /// <summary>
        /// subTaskProperty is an expression selecting an IEnrichmentAction from T, so the
        /// implementation can inspect which property is meant; dummydataType is passed alongside as
        /// a separate Type.
        /// </summary>
        IQueryable<OffSiteContractTemplate> GetTemplates<T>(System.Linq.Expressions.Expression<Func<T, galvotor.OffSite.ServiceLayer.Interfaces.Plugins.IEnrichmentAction>> subTaskProperty, Type dummydataType);

        IQueryable<OffSiteContractTemplateStyle> GetTemplateStyles();

        IQueryable<OffSiteContractTemplateStyle> GetTemplateStyles<T>(System.Linq.Expressions.Expression<Func<T, galvotor.OffSite.ServiceLayer.Interfaces.Plugins.IEnrichmentAction>> subTaskProperty, Type dummydataType);

        /// <summary>
        /// Returns object, which is the type GetTemplateReport accepts as report, so a report built
        /// here can be passed with data to GetTemplateReport to obtain a Stream.
        /// </summary>
        object GetReportFromContractTemplate(OffSiteContractTemplate item, OffSiteContractTemplateStyle style);

        Stream GetTemplateReport(object report, System.Collections.IEnumerable data);

        void UploadLogs();

        void UploadAccountAndContractDBFiles();

        bool HasNoUi { get; set; }

        /// <summary>
        /// isError defaults to true, so a call that omits it passes an error flag.
        /// </summary>
        void InfoMessageBox(string caption, string message, bool isError = true);

        galvotor.Common.Objects.Account.OfflineCompany ContractPartner { get; }
        
        galvotor.Common.Objects.Account.OfflineCompany ContractOwner { get; }
        
        bool IsCorporateRatingEnabled();
        
        void SynchronizeCRMatches();

        void AddToUploadTable(Guid id, Guid contractId, CollectorUploadTableTypeEnum uploadType, int version, string content);
    }
}
