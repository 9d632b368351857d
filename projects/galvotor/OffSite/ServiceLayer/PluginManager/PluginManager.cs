/*
 * Runs a contract's plugin actions and answers questions about the data they import and export.
 * The constructor sets the language and creates the plugin loader; LoadPlugins loads the plugins
 * and registers those that carry configuration. The public execute methods end in ExecuteActions,
 * which picks the import, validation and export phases from flags and contract permissions,
 * prepares the session actions for each, and runs the phases in that order through
 * UpdateSessionStatusAndExecute. That method sets the database session status, runs the actions in
 * dependency-ordered passes via ExecuteSingleAction, stores code mappings and records open tasks.
 * Inside ExecuteActions, errors are collected in the returned ActionExecutionResultWrapper rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Common.Objects;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library;
using galvotor.Library.BaseObjects;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Logging;
using galvotor.Library.Mapping;
using galvotor.Library.Messages;
using galvotor.Library.Orm;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.DbDataQuery;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.PluginManager;
using galvotor.OffSite.Objects.Tasks;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginLoader;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.OffSite.ServiceLayer.Interfaces.Workflow;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.OffSite.Tools;
using IQToolkit.Data;
using IQToolkit.Data.Common;

namespace galvotor.OffSite.ServiceLayer.PluginManager
{
    public partial class PluginManager : BaseService, IPluginManager, IIoC
    {
        /// <summary>
        /// Translations loaded once in the constructor for the language known at that time.
        /// </summary>
        private LanguageItems LanguageItems;
        private string selectedLanguage;
        private IPluginLoader pluginLoader;
        private IAccountService accountService;
        private IContractService contractService;

        /// <summary>
        /// The language is stored before LanguageItems is loaded, so GetSelectedLanguage can fall
        /// back to the configured language when none was passed.
        /// </summary>
        public PluginManager(IAccountService accountService, IContractService contractService,
            IAuthenticationService authenticationService, string selectedLanguage)
        {
            this.accountService = accountService;
            this.contractService = contractService;
            this.SetSelectedLanguage(selectedLanguage);
            pluginLoader = new PluginLoader(accountService, authenticationService, contractService);
            LanguageItems = LanguageManager.Language<LanguageItems>(GetSelectedLanguage());
        }

        /// <summary>
        /// A null or empty language is replaced by OffSiteConfigurationProvider.SelectedLanguage
        /// and kept, so the fallback is read only once.
        /// </summary>
        private string GetSelectedLanguage()
        {
            if (string.IsNullOrEmpty(selectedLanguage))
            {
                selectedLanguage = OffSiteConfigurationProvider.SelectedLanguage;
            }

            return selectedLanguage;
        }

        private void SetSelectedLanguage(string selected)
        {
            this.selectedLanguage = selected;
        }

        public IPluginLoader Loader
        {
            get { return pluginLoader; }
        }

        /// <summary>
        /// Containers are registered only after the loader has finished, since
        /// RegisterPluginContainers walks pluginLoader.Plugins.
        /// </summary>
        public void LoadPlugins(OffSiteContractConfigCollection contractConfig)
        {
            pluginLoader.LoadPlugins(contractConfig);
            RegisterPluginContainers();
        }

        /// <summary>
        /// Only plugins that implement IPluginConfigItemContainer are registered, under the Id of
        /// the container the helper returns; other plugins are passed over.
        /// </summary>
        private void RegisterPluginContainers()
        {
            foreach (var plugin in pluginLoader.Plugins)
            {
                if (typeof (IPluginConfigItemContainer).IsAssignableFrom(plugin.GetType()))
                {
                    IPluginConfigItemContainer container = PluginRegistrationHelper.HandlePluginRegistration(plugin, contractService.MappingRegistrationService,
                        accountService, contractService,
                        plugin.Id);
                    contractService.MappingRegistrationService.RegisterConfigItemContainer(container.Id, container);
                }
            }
        }

        /// <summary>
        /// Sets only the import flag. ExecuteActions then runs the import, cancel and force-failed
        /// actions when the contract allows import, and nothing else.
        /// </summary>
        public ActionExecutionResultWrapper ExecuteImport()
        {
            return ExecuteActions(AutoExecuteTypesEnum.ExecuteImport,null, LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ServiceLayerPluginManagerPluginManagerExecutingImport, GetSelectedLanguage()));
        }

        /// <summary>
        /// Sets only the validate flag, so validation runs only if the contract allows it, because
        /// no import runs in the same call.
        /// </summary>
        public ActionExecutionResultWrapper ExecuteValidate()
        {
            return ExecuteActions(AutoExecuteTypesEnum.ExecuteValidate,null,
                LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ServiceLayerPluginManagerPluginManagerExecutingValidation, GetSelectedLanguage()));
        }

        /// <summary>
        /// Unlike the other entry points, a forbidden export throws instead of returning an error
        /// in the result. When commands are given, the session's export actions are synced with
        /// them before execution.
        /// </summary>
        public ActionExecutionResultWrapper ExecuteExportActions(
            IEnumerable<ActionExecutionCommand> actionExecutionCommands)
        {
            if (!contractService.AllowExecuteExport)
            {
                throw new Exception("Not allowed to execute export actions in this contract state");
            }

            if (actionExecutionCommands != null)
            {
                SessionHelper.SyncSessionActions(contractService, OffSiteSessionActionClassificationEnum.Export,
                    actionExecutionCommands);
            }

            return ExecuteActions(AutoExecuteTypesEnum.ExecuteExport,actionExecutionCommands,
                LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ServiceLayerPluginManagerPluginManagerExecutingExport, GetSelectedLanguage()));
        }

        /// <summary>
        /// The phases come from the current database session's AutoExecuteTypes. The progress title
        /// names the workflow whose Id equals the session's WorkflowId; without such a workflow the
        /// fixed English title stays.
        /// </summary>
        public ActionExecutionResultWrapper AutoExecuteDatabaseSession()
        {
            string progressTitle = "Starting automatic execution of all Actions";
            OffSiteWorkflow workflow = contractService.WorkflowService.GetWorkflows().Where(IsCurrentWorkflow).FirstOrDefault();
            if (workflow != null)
            {
                progressTitle = string.Format(LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ServiceLayerPluginManagerPluginManagerExecutingWorkflow, GetSelectedLanguage()),
                    workflow.DisplayName);
            }

            return ExecuteActions(contractService.CurrentDatabaseSession.AutoExecuteTypes, null, progressTitle);
        }

        /// <summary>
        /// Each phase flag needs its bit in AutoExecuteTypes, plus either the contract permission
        /// or the earlier phase in this call. Example: Import|Validate, with import allowed and
        /// validation not allowed, gives executeImports and executeValidate true, since validation
        /// follows the import. initializeExport is false because its bit is missing. Session
        /// actions for all chosen phases are prepared before any phase runs.
        /// </summary>
        private ActionExecutionResultWrapper ExecuteActions(AutoExecuteTypesEnum AutoExecuteTypes,IEnumerable<ActionExecutionCommand> actionExecutionCommands, string progressTitle)
        {
            var result = new ActionExecutionResultWrapper();
            try
            {
                ManageProgress.Start(progressTitle);
                ManageProgress.SetCurrentAction(
                    LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ManageProgressInitializing, GetSelectedLanguage()));
                // The database is decrypted before the session actions are prepared and run.
                contractService.DecryptDatabase();

                var importActions = new List<ISessionAction>();
                var cancelActions = new List<ISessionAction>();
                var forceFailedActions = new List<ISessionAction>();
                var validateActions = new List<ISessionAction>();
                var exportActions = new List<ISessionAction>();

                // Execute imports
                bool executeImports = ((AutoExecuteTypes & AutoExecuteTypesEnum.ExecuteImport) ==
                                       AutoExecuteTypesEnum.ExecuteImport) && contractService.AllowExecuteImport;
                
                // Cleared before the actions are prepared; UpdateSessionStatusAndExecute clears it
                // again at the start of each phase.
                contractService.CodeMappingService.ClearCache();
                if (executeImports)
                {
                    importActions.AddRange(SessionHelper.ReInitializeSessionActions(contractService,
                        actionExecutionCommands, OffSiteSessionActionClassificationEnum.Import));
                    cancelActions.AddRange(SessionHelper.ReInitializeSessionActions(contractService,
                        actionExecutionCommands, OffSiteSessionActionClassificationEnum.Cancel));
                    forceFailedActions.AddRange(SessionHelper.ReInitializeSessionActions(contractService,
                        actionExecutionCommands, OffSiteSessionActionClassificationEnum.ForceFailed));
                }
                
                // Execute Validation
                bool executeValidate = ((AutoExecuteTypes & AutoExecuteTypesEnum.ExecuteValidate) ==
                                        AutoExecuteTypesEnum.ExecuteValidate) &&
                                       (executeImports || contractService.AllowExecuteValidate);
               
                if (executeValidate)
                {
                    validateActions.AddRange(SessionHelper.ReInitializeSessionActions(contractService,
                        actionExecutionCommands, OffSiteSessionActionClassificationEnum.Validate));
                }

                // Execute Export
                bool initializeExport = ((AutoExecuteTypes & AutoExecuteTypesEnum.ExecuteExport) ==
                                         AutoExecuteTypesEnum.ExecuteExport) &&
                                        (executeValidate || contractService.AllowExecuteExport);

                if (initializeExport)
                {
                    exportActions.AddRange(SessionHelper.ReInitializeSessionActions(contractService,
                        actionExecutionCommands, OffSiteSessionActionClassificationEnum.Export));
                }

                //STARTING IMPORT
                if (executeImports && result.IsSuccessful)
                {
                    ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ManageProgressImporting, GetSelectedLanguage()));
                    // The context is reset and every root table is created before the first import
                    // action writes to the database.
                    contractService.ResetContractDatabaseContext();
                    EnsureTablesCreated();
                    UpdateSessionStatusAndExecute(result, importActions, OffSiteSessionActionClassificationEnum.Import);
                    if (result.IsSuccessful)
                    {
                        UpdateSessionStatusAndExecute(result, cancelActions, OffSiteSessionActionClassificationEnum.Cancel);

                        if (result.IsSuccessful)
                        {
                            UpdateSessionStatusAndExecute(result, forceFailedActions, OffSiteSessionActionClassificationEnum.ForceFailed);
                        }
                    }
                }

                //STARTING VALIDATION
                if (executeValidate && result.IsSuccessful)
                {
                    ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ManageProgressExporting, GetSelectedLanguage()));
                    UpdateSessionStatusAndExecute(result, validateActions, OffSiteSessionActionClassificationEnum.Validate);
                }

                // STARTING EXPORT
                if (initializeExport && result.IsSuccessful)
                {
                    ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(y => y.ManageProgressSending, GetSelectedLanguage()));
                    UpdateSessionStatusAndExecute(result, exportActions, OffSiteSessionActionClassificationEnum.Export);
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining phases and becomes an error message in the
                // result; the finally block ends the progress display on every path.
                LocalizedString languageException = new LocalizedString(ex.Message);
                Logger.Instance.Error(ex.Message, ex);
                result.AddErrorMessage(languageException);
            }
            finally
            {
                ManageProgress.End();
            }

            return result;
        }

        /// <summary>
        /// The status is computed twice. The first time is before execution, from the actions'
        /// current states, and it is saved with the description "Initialising Actions"; the second
        /// is after execution. The mail, the code mappings and the task list follow, and the new
        /// status reaches storage with the Save further down.
        /// </summary>
        private void UpdateSessionStatusAndExecute(ActionExecutionResultWrapper result, List<ISessionAction> listOfSessionActions, OffSiteSessionActionClassificationEnum classification)
        {
            contractService.CodeMappingService.ClearCache();
            contractService.CurrentDatabaseSession.Status = ComputeSessionStatus(classification, listOfSessionActions);
            contractService.CurrentDatabaseSession.StatusDescription = "Initialising Actions";
            contractService.CurrentDatabaseSession.Save();
            ExecuteSessionActions(result, listOfSessionActions);
            contractService.CurrentDatabaseSession.Status = ComputeSessionStatus(classification, listOfSessionActions);

            //send email about upload status
            if (!string.IsNullOrWhiteSpace(contractService.ContractPartner?.PartnerReportingEmail))
            {
                // In ComputeSessionStatus only Export can produce Ok_ResultImported or
                // Error_ResultNotImported. A mail therefore goes out only after an export phase,
                // when a partner reporting address is set and the current workflow asks for that
                // outcome.
                if (contractService.CurrentDatabaseSession.Status ==
                    OffSiteDatabaseSessionStatusEnum.Ok_ResultImported ||
                    contractService.CurrentDatabaseSession.Status ==
                    OffSiteDatabaseSessionStatusEnum.Error_ResultNotImported)
                {
                    //get workflow settings

                    try
                    {
                        var workflow = contractService.WorkflowService?.GetWorkflows().Where(IsCurrentWorkflowNullable)
                            .FirstOrDefault();
                        if (workflow != null)
                        {
                            if (workflow.SendPartnerUploadSuccessNotification &&
                                contractService.CurrentDatabaseSession.Status ==
                                OffSiteDatabaseSessionStatusEnum.Ok_ResultImported)
                            {
                                // The subject is also used as the mail body. Any failure while
                                // looking up the workflow or sending is swallowed, so mail
                                // problems do not change the result.
                                SystemClient client = new SystemClient(true);
                                string subject =
                                    $"Upload of contract {contractService?.OffSiteContractConfigCollection?.Contract?.ContractNumber} for client {contractService.ContractOwner?.Name} - {contractService.ContractOwner?.DisplayName} on {DateTime.Now} was successful";
                                client.SendGenericMail(contractService.ContractPartner?.PartnerReportingEmail, subject,
                                    subject);
                            }
                            else if (workflow.SendPartnerUploadNoSuccessNotification &&
                                     contractService.CurrentDatabaseSession.Status ==
                                     OffSiteDatabaseSessionStatusEnum.Error_ResultNotImported)
                            {
                                SystemClient client = new SystemClient(true);
                                string subject =
                                    $"Upload of contract {contractService?.OffSiteContractConfigCollection?.Contract?.ContractNumber} for client {contractService.ContractOwner?.Name} - {contractService.ContractOwner?.DisplayName} on {DateTime.Now} was not successful";
                                client.SendGenericMail(contractService.ContractPartner?.PartnerReportingEmail, subject,
                                    subject);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            //store code mappings
            contractService.ContractDatabase.Session().StoreEntities<OffSiteCodeMapping>(contractService
                .CodeMappingService.CodeMappingsToAdd);
            
            //remove new status
            contractService.CurrentDatabaseSession.StatusDescription = string.Empty;
            // The description is cleared and saved before the task list is written, so it ends up
            // holding only task descriptions, taken in English. Example: tasks "A" and "B" give
            // "A; B".
            contractService.CurrentDatabaseSession.Save();

            IEnumerable<BaseTask> allTasks = contractService.GetAllTasks();
            if (allTasks != null && allTasks.Any())
            {
                foreach (BaseTask allTask in allTasks)
                {
                    if (!string.IsNullOrEmpty(contractService.CurrentDatabaseSession
                            .StatusDescription))
                    {
                        contractService.CurrentDatabaseSession.StatusDescription +=
                            "; ";
                    }

                    contractService
                        .CurrentDatabaseSession.StatusDescription +=
                        allTask.Description.GetString("en");
                }

                contractService.CurrentDatabaseSession.Save();
            }
        }

        /// <summary>
        /// With an empty list, All returns true, so a phase without actions gets its success
        /// status. Import, Cancel and ForceFailed share the same pair of statuses; any other
        /// classification throws.
        /// </summary>
        private OffSiteDatabaseSessionStatusEnum ComputeSessionStatus(OffSiteSessionActionClassificationEnum classification,
            List<ISessionAction> listOfSessionActions)
        {
            bool allSucceeded = listOfSessionActions.All(y =>
                y.ActionState == SessionActionStateEnum.Succeeded);
            OffSiteDatabaseSessionStatusEnum newStatus;
            switch (classification)
            {
                case OffSiteSessionActionClassificationEnum.Import:
                    newStatus = allSucceeded
                        ? OffSiteDatabaseSessionStatusEnum.Ok_BeingValidated
                        : OffSiteDatabaseSessionStatusEnum.Error_ImportError;
                    break;
                case OffSiteSessionActionClassificationEnum.Validate:
                    newStatus = allSucceeded
                        ? OffSiteDatabaseSessionStatusEnum.Ok_ResultExported
                        : OffSiteDatabaseSessionStatusEnum.Error_ResultNotExported;
                    break;
                case OffSiteSessionActionClassificationEnum.Export:
                    newStatus = allSucceeded
                        ? OffSiteDatabaseSessionStatusEnum.Ok_ResultImported
                        : OffSiteDatabaseSessionStatusEnum.Error_ResultNotImported;
                    break;
                case OffSiteSessionActionClassificationEnum.ForceFailed:
                    newStatus = allSucceeded
                        ? OffSiteDatabaseSessionStatusEnum.Ok_BeingValidated
                        : OffSiteDatabaseSessionStatusEnum.Error_ImportError;
                    break;
                case OffSiteSessionActionClassificationEnum.Cancel:
                    newStatus = allSucceeded
                        ? OffSiteDatabaseSessionStatusEnum.Ok_BeingValidated
                        : OffSiteDatabaseSessionStatusEnum.Error_ImportError;
                    break;
                default:
                    throw new Exception($"Action type {classification} is not supported in AutoMode");
            }

            return newStatus;
        }

        /// <summary>
        /// The labels of all actions are set up as progress elements first. An action that fails,
        /// or waits on unmet dependencies, stays in notExecutedActions and is reported at the end.
        /// </summary>
        private void ExecuteSessionActions(ActionExecutionResultWrapper result,
            List<ISessionAction> listOfSessionActions)
        {
            List<IBaseAction> activeActions = ((SessionHelper.GetActiveActions(contractService, null)));
            List<ProgressElements> progressList = new List<ProgressElements>();
            foreach (ISessionAction sessionAction in listOfSessionActions)
            {
                ProgressElements newElement = new ProgressElements();
                newElement.Name = GetActionDisplayLabel(activeActions, sessionAction).GetString(GetSelectedLanguage()); 
                progressList.Add(newElement);
            }

            ManageProgress.ProgressElementsCollection = progressList;

            // Example: B depends on A. In pass one, A succeeds and B is skipped because A is still
            // in the list; A then leaves it. In pass two, B runs. If B fails, that pass has no
            // success, the loop ends, and B gets the general unable-to-execute message below.
            List<ISessionAction> notExecutedActions = listOfSessionActions.ToList();
            List<ISessionAction> actionsSucceeded = null;
            // Read once per call and set on each action just before it runs.
            bool useDropOptList = contractService.GetOffSiteSettings().UseDropoutList.Value;
            // Passes repeat until every action has left the list, or until no action succeeds in a
            // pass. Actions whose dependencies are still pending are skipped in one pass and
            // retried in the next, after their prerequisites have left the list; a failed action
            // is retried only after another one succeeded.
            while (notExecutedActions.Count > 0 &&
                   (actionsSucceeded == null || actionsSucceeded.Count > 0))
            {
                actionsSucceeded = new List<ISessionAction>();
                foreach (ISessionAction currentSessionAction in notExecutedActions.Where(y =>
                    y.ActionState != SessionActionStateEnum.Succeeded))
                {
                    // Reset before every candidate in the pass, including those then skipped for
                    // unmet dependencies.
                    contractService.ResetContractDatabaseContext();

                    if (!HasUnmetDependencies(currentSessionAction,notExecutedActions))
                    {
                        string progressElementName = GetActionDisplayLabel(activeActions, currentSessionAction)
                            .GetString(GetSelectedLanguage());
                        ManageProgress.StartingProgessElement(progressElementName);

                        try
                        {
                            // Copied into a local because a foreach variable cannot be passed by
                            // ref. ExecuteSingleAction may hand back another instance, and that
                            // instance's state is checked below.
                            var currentSessionAction1 = currentSessionAction;
                            var actionProcessing = activeActions.Where(y => y.Id == currentSessionAction1.ActionId)
                                .FirstOrDefault();
                            actionProcessing.UseDropOutList = useDropOptList;
                            string errorMessage =
                                ExecuteSingleAction(result, actionProcessing,
                                    ref currentSessionAction1);
                            if (!string.IsNullOrEmpty(errorMessage))
                            {
                                result.ErrorList.Add(new LocalizableErrorMessage(new LocalizedString(errorMessage)));
                            }

                            // Only an action that reached Succeeded counts for the pass; a
                            // failed one stays in the list with its error in the result, so a
                            // pass where every action failed ends the loop.
                            if (currentSessionAction1.ActionState == SessionActionStateEnum.Succeeded)
                            {
                                actionsSucceeded.Add(currentSessionAction1);
                            }
                            else if (result.Result.Tasks != null && result.Result.Tasks.Any())
                            {
                                // When tasks are pending, ExecuteSingleAction fills
                                // result.Result.Tasks and does not run the action. The first such
                                // action then ends the whole method at once, skipping the end of
                                // this progress element and the final report of unexecuted
                                // actions.
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions here come out of ExecuteSingleAction itself, for instance
                            // from a failing rollback. The action counts as not succeeded and
                            // stays in the list.
                            result.ErrorList.Add(new LocalizableErrorMessage(new LocalizedString(ex.Message)));
                            Logger.Instance.Debug("Error executing Plugin", ex);
                        }

                        ManageProgress.EndedProgressElement(progressElementName);
                    }
                }

                // The succeeded actions leave the list.
                foreach (ISessionAction sessionAction in actionsSucceeded)
                {
                    if (sessionAction.ActionState == SessionActionStateEnum.Succeeded)
                    {
                        notExecutedActions.Remove(sessionAction);
                    }
                }
            }

            // Cancelled actions are not reported. Actions still blocked by another remaining
            // action get the dependency message and the rest get the general one, each formatted
            // with the action's label.
            foreach (ISessionAction sessionAction in notExecutedActions.Where(y =>
                y.ActionState != SessionActionStateEnum.Cancelled))
            {
                ILocalizedString description;
                if (HasUnmetDependencies(sessionAction, notExecutedActions))
                {
                    description =
                        LanguageManager.GetLanguageItemTranslation<LanguageItems>(
                            y => y.PluginManagerUnableToExecuteActionsDependenciesNotSatisfied);
                }
                else
                {
                    description =
                        LanguageManager.GetLanguageItemTranslation<LanguageItems>(y =>
                            y.PluginManagerUnableToExecuteActions);
                }

                string action = GetActionDisplayLabel(activeActions, sessionAction)
                    .GetString(GetSelectedLanguage());
                result.AddErrorMessage(LocalizedString.Format(description, action));
            }
        }

        /// <summary>
        /// The label is "&lt;action display name&gt; - &lt;classification display name&gt;", for
        /// example "Orders - Import" for an import action named Orders.
        /// </summary>
        private ILocalizedString GetActionDisplayLabel(List<IBaseAction> activeActions, ISessionAction sessionAction)
        {
            IBaseAction actionToCheck = activeActions.Where(y => y.Id == sessionAction.ActionId).FirstOrDefault();
            return LocalizedString.Format("{0} - {1}", actionToCheck.DisplayName,
                (LanguageManager.GetDisplayName(sessionAction.ActionClassification)));
        }

        /// <summary>
        /// True when any action that GetDependsOnActions returns for this action has an Id equal to
        /// one still in notExecutedActions.
        /// </summary>
        private static bool HasUnmetDependencies(ISessionAction sessionAction, List<ISessionAction> notExecutedActions)
        {
            return sessionAction.GetDependsOnActions(sessionAction.ActionId, false).Result.Any(
                y => notExecutedActions.Any(z => y.Id == z.Id));
        }

        /// <summary>
        /// Only root types with at least one field are created, and each table name only once, even
        /// when several root types share it.
        /// </summary>
        private void EnsureTablesCreated()
        {
            var createdTables = new List<string>();

            foreach (var outer in contractService.OrmTypeInfoContainer.OrmTypeInfos.Where(y => y.IsRootType))
            {
                if (!createdTables.Contains(outer.TableName) && outer.OrmFields.Count > 0)
                {
                    contractService.ContractDatabase.CreateTable(outer, false);
                    createdTables.Add(outer.TableName);
                }
            }
        }
        
        private ISessionAction GetSessionActionForBaseAction(IBaseAction activeAction)
        {
            // SingleOrDefault gives null when no session action matches and throws when more than
            // one does.
            return SessionHelper.GetActiveSessionActions(contractService, activeAction).SingleOrDefault();
        }

        public List<string> GetAllActiveActionIds()
        {
            // Passes null as the action filter, the same argument ExecuteSessionActions uses.
            return SessionHelper.GetActiveActions(contractService, null).Select(y => y.Id).ToList();
        }

        private IList<IField> GetImportMappedFields(List<string> selectedActions)
        {
            return contractService.GetImportedFields(selectedActions).Distinct().ToList();
        }

        public bool ValidateImportMappings(out ILocalizedString message,
            out IList<IField> missingImportFields, List<string> listOfActionIds)
        {
            // Compares the import-mapped fields of the chosen active actions with the source
            // fields those actions export. On success the message is null; on failure it is built
            // from missingImportFields.
            var addedOuters = SessionHelper.GetActiveActions(contractService, listOfActionIds);
            var fieldsToExport = GetSourceFields(addedOuters);

            var inners = GetImportMappedFields(addedOuters.Select(y => y.Id).ToList());

            IList<IField> notSatisfied;


            bool success = new MappingValidator().ValidateImportVsExport(inners, fieldsToExport,
                out missingImportFields,
                out notSatisfied);
            if (success)
            {
                message = null;
                return success;
            }

            message = MissingImportFieldException.MessageForMissingFields(missingImportFields);
            return success;
        }

        /// <summary>
        /// Keeps only OrmField source fields whose table name equals the Name of a data type from
        /// the actions' query definitions. Example: a query whose DataType class is Invoice keeps
        /// fields of table "Invoice" and drops those of other tables. Fields without an OrmTypeInfo
        /// are dropped.
        /// </summary>
        private List<IField> GetSourceFields(List<IBaseAction> activeActions)
        {
            var listOfOuterIds = activeActions.Select(y => y.Id).ToList();
            var containerTypes = GetDataTypesForActions(listOfOuterIds);

            var headerIds = containerTypes.Select(z => z.Name).Where(z => !string.IsNullOrEmpty(z)).ToList();

            return contractService.GetSourceFields(listOfOuterIds).Distinct().Where(y => ((y as OrmField)?.OrmTypeInfo != null) && headerIds.Contains(((OrmField)y).OrmTypeInfo.TableName))
                .ToList();
        }

        /// <summary>
        /// Null containers and definitions without a DataType are skipped, and each type is added
        /// once.
        /// </summary>
        private List<Type> GetDataTypesForActions(List<string> listOfOuterIds)
        {
            var containerTypes = new List<Type>();

            foreach (var dataQueryContainer in GetDataQueryContainers(listOfOuterIds))
            {
                if (dataQueryContainer != null)
                {
                    if (dataQueryContainer.QueryDefinition?.DataType != null)
                    {
                        if (!containerTypes.Contains(dataQueryContainer.QueryDefinition?.DataType))
                        {
                            containerTypes.Add(dataQueryContainer.QueryDefinition.DataType);
                        }
                    }
                }
            }

            return containerTypes;
        }

        /// <summary>
        /// An iterator: plugins are asked for queries only while the caller enumerates, and each
        /// new enumeration asks again. A null list takes every action plugin, and plugins that are
        /// not IBaseAction are never asked. Each yielded query has ContainerOwnerId set to its
        /// action's Id.
        /// </summary>
        public IEnumerable<IDataQueryContainer> GetDataQueryContainers(List<string> listOfActionsToCheck)
        {
            foreach (var plugin in contractService.PluginManager.Plugins)
            {
                if (plugin is IBaseAction)
                {
                    var baseAction = ((IBaseAction)plugin);
                    if (listOfActionsToCheck == null || listOfActionsToCheck.Contains(baseAction.Id))
                    {
                        DataQueryContainerHolder queries;
                        if (plugin is IPluginWithoutInputSources)
                        {
                            queries = (((IPluginWithoutInputSources)plugin).ProvideDataQuery(contractService));
                        }
                        else if (plugin is IPluginWithInputSources)
                        {
                            // Plugins with input sources receive the workflow's outer dependencies
                            // for this action. addUnrelatedFields is true only when some postfix
                            // fragment of those dependencies holds a forward reference in the
                            // first entry of its ForwardReferenceFields.
                            bool addUnrelatedFields = true;
                            IEnumerable<IDataQueryContainer> unrelatedDataQueryContainersForwardReferences = null;
                            if (pluginLoader.Workflow.OuterDependencies != null)
                            {
                                unrelatedDataQueryContainersForwardReferences = pluginLoader.Workflow.OuterDependencies
                                    .Where(y => y.OuterId == baseAction.Id);
                            }

                            IEnumerable<IForwardReference> reference = null;
                            if (unrelatedDataQueryContainersForwardReferences != null)
                            {
                                // FirstOrDefault takes the first ForwardReferenceFields entry of
                                // each fragment, itself a sequence, which SelectMany flattens.
                                reference = unrelatedDataQueryContainersForwardReferences.SelectMany(y =>
                                    pluginLoader.Workflow.PostfixFragments.Where(z => z.OuterId == y.OuterId)
                                        .SelectMany(a => a.ForwardReferenceFields.FirstOrDefault()));
                            }

                            // When the workflow has no outer dependencies, reference stays null
                            // and the flag becomes false.
                            addUnrelatedFields = reference?.Any() ?? false;

                            queries = (((IPluginWithInputSources)plugin).ProvideDataQuery(contractService,
                                addUnrelatedFields,unrelatedDataQueryContainersForwardReferences));
                        }
                        else
                        {
                            // An action plugin implementing neither interface stops the
                            // enumeration with this exception.
                            throw new NotSupportedException($"Unsupported plugin type {plugin.GetType().FullName}");
                        }

                        foreach (var query in queries.Queries)
                        {
                            query.ContainerOwnerId = baseAction.Id;
                            yield return query;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the action ran or was held back by pending tasks, and a non-empty
        /// error text when it threw. The state changes go through CloseAction inside transactions:
        /// Started before the action runs, Succeeded after it, Failed on an exception.
        /// sessionAction is passed by ref, so the instance CloseAction leaves in it reaches the
        /// caller.
        /// </summary>
        private string ExecuteSingleAction(ActionExecutionResultWrapper result, IBaseAction action, ref ISessionAction sessionAction)
        {
            string errorMessage = null;

            try
            {
                // Any pending task stops the action before it starts. The tasks go into the result
                // with an error message, and the action is neither started nor marked.
                IEnumerable<BaseTask> tasks = TaskHelper.GetAllTasks(contractService);
                if (tasks.Any())
                {
                    result.Result.Tasks = tasks;
                    result.AddErrorMessage(LanguageManager.GetLanguageItemTranslation<LanguageItems>(y => y.PluginManagerTasksExist));
                    return errorMessage;
                }
                
                // Recorded before the action runs, so the ids of attempts that then fail are
                // listed too.
                result.Result.ExecutedSessionActionIds.Add(sessionAction.Id);

                try
                {
                    contractService.ContractDatabase
                        .Session()
                        .BeginTransaction();
                    contractService.CurrentDatabaseSession.CloseAction(ref sessionAction,
                        SessionActionStateEnum.Started);
                    contractService.ContractDatabase
                        .Session()
                        .CommitTransaction();
                }
                catch (Exception exception)
                {
                    // The transaction is rolled back and the exception rethrown into the outer
                    // catch, which marks the action Failed.
                    contractService.ContractDatabase
                        .Session()
                        .RollBackTransaction();
                    throw;
                }

                // Times are taken in UTC right around action.Execute, so the span leaves out the
                // state updates.
                sessionAction.StartTime = DateTimeOffset.UtcNow;

                action.Execute(sessionAction);

                sessionAction.EndTime = DateTimeOffset.UtcNow;
                try
                {
                    contractService.ContractDatabase.Session()
                        .BeginTransaction();
                    contractService.CurrentDatabaseSession.CloseAction(ref sessionAction,
                        SessionActionStateEnum.Succeeded);
                    contractService.ContractDatabase.Session()
                        .CommitTransaction();
                }
                catch (Exception exception)
                {
                    contractService.ContractDatabase.Session()
                        .RollBackTransaction();
                    throw;
                }

                // CloseAction may leave a state other than Succeeded. In that case its
                // description, or a generic text naming the action, is added as an error, while
                // the return value stays null.
                if (sessionAction.ActionState != SessionActionStateEnum.Succeeded)
                {
                    if (!string.IsNullOrEmpty(sessionAction.ActionStateDescription))
                    {
                        result.AddErrorMessage(new LocalizedString(sessionAction.ActionStateDescription));
                    }
                    else
                    {
                        result.AddErrorMessage(LocalizedString.Join(
                            new LocalizedString("An error occurred while executing Action {1} "),
                            LanguageManager.GetLanguageItemTranslation<LanguageItems>(y => y.ActionExecutionErrorInAction),
                            action.DisplayName
                        ));
                    }
                }
            }
            catch (Exception ex)
            {
                // The messages of the exception and of all its inner exceptions are joined with ";
                // ", then followed by a space and the parsed exception text. Example: "Load
                // failed" wrapping "File missing" gives "Load failed; File missing " plus that
                // text.
                errorMessage = string.Empty;
                Exception currentException = ex;
                while (currentException != null)
                {
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        errorMessage += "; ";
                    }

                    errorMessage += currentException.Message;
                    currentException = currentException.InnerException;
                }

                errorMessage += " ";

                errorMessage += ExceptionToStringParser.Parse(null, ex);

                try
                {
                    contractService.ContractDatabase
                        .Session()
                        .BeginTransaction();
                    sessionAction.EndTime = DateTimeOffset.UtcNow;
                    contractService.CurrentDatabaseSession.CloseAction(ref sessionAction,
                        SessionActionStateEnum.Failed,
                        new LocalizedString(errorMessage));
                    contractService.ContractDatabase.Session()
                        .CommitTransaction();
                }
                catch (Exception exception)
                {
                    // If marking the action Failed fails as well, the exception goes up to
                    // ExecuteSessionActions, which records it.
                    contractService.ContractDatabase.Session()
                        .RollBackTransaction();
                    throw;
                }

                Logger.Instance.Debug("Error executing action", ex);
            }

            return errorMessage;
        }

        public IEnumerable<IPlugin> Plugins
        {
            get { return pluginLoader.Plugins; }
        }

        private bool IsCurrentWorkflow(OffSiteWorkflow workflow)
        {
            // Used for the progress title. The variant below is used in the mail step and
            // tolerates a null CurrentDatabaseSession.
            return workflow.Id == contractService.CurrentDatabaseSession.WorkflowId;
        }

        private bool IsCurrentWorkflowNullable(OffSiteWorkflow workflow)
        {
            return workflow.Id == contractService.CurrentDatabaseSession?.WorkflowId;
        }
    }
}
