/*
 * Tracks a user's offsite session, the database session of a contract database, and the session
 * actions that belong to that database session. An OffSiteSession is built from the account
 * service's current session and saved through the storage; it is paired with a lock file in the
 * contract database folder named from its Id. At most one database session is meant to stay
 * active: creating one deactivates the others, and creating one for a workflow also builds session
 * actions for the workflow's actions, their dependencies and the import actions chosen by field
 * overlap. CreateAction reuses matching session actions before making new ones. CloseAction
 * records outcome, messages and drop-outs, and FillDatabaseSessionFromDatabase rebuilds actions
 * and their action-data trees from stored rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IQToolkit;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Tools;
using galvotor.Library.Assemblies;
using galvotor.Library.BaseObjects;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.FileHandlers;
using galvotor.Library.Language.Objects;
using galvotor.Library.Logging;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.OffSite.Tools;
using galvotor.Storage;
using galvotor.Storage.Sqlite.SelfContained;
using ISessionAction = galvotor.OffSite.ServiceLayer.Session.ISessionAction;
using IDatabaseSession = galvotor.OffSite.ServiceLayer.Session.IDatabaseSession;

namespace galvotor.OffSite.ServiceLayer.Helpers
{
    /// <summary>
    /// All state is passed in as arguments or ref parameters, or read from the contract service;
    /// the class itself holds only the two lock file name parts.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// Lock file names are prefix + session Id + extension, e.g. Id "abc" gives
        /// "offsite.session.abc.lock". These fields are public and writable, and GetFileNameFromId,
        /// CloseSession and GetOtherActiveSession all read them, so changing them at runtime
        /// changes which lock files are built and found.
        /// </summary>
        public static string _LockFilePrefix = "offsite.session.";
        public static string _LockFileExtension = ".lock";

        #region Session

        /// <summary>
        /// When session is null, nothing is closed and only lockFileDatabase is set to null.
        /// Otherwise the lock stream is closed and its file deleted, the session is stamped, marked
        /// inactive and saved, and then every lock file in contractDatabasePath whose middle part
        /// parses as a Guid is deleted. That includes lock files named for other sessions. Any
        /// deletion that throws is skipped by the empty catch.
        /// </summary>
        public static void CloseSession(galvotor.Storage.IStorage db, ref OffSiteSession session,
            ref FileStream lockFileDatabase, ref string currentLockFileFullPathDatabase,
            ref string contractDatabasePath)
        {
            if (session != null)
            {
                //Close Session-Locking of Database   
                if (lockFileDatabase != null)
                {
                    // The stream is flushed and closed before File.Delete, because on Windows a
                    // file still held open by this stream cannot be deleted.
                    lockFileDatabase.Flush();
                    lockFileDatabase.Close();
                    File.Delete(currentLockFileFullPathDatabase);
                }

                session.LastActiveTime = DateTime.UtcNow;
                session.LocalTimeStamp = DateTime.UtcNow;

                //Deactive Session
                session.IsActive = false;
                // Saving happens before session is set to null, because the ref argument is what
                // gets written to the table.
                galvotor.OffSite.ServiceLayer.Helpers.SessionHelper.SaveSession(ref session, db);
                session = null;

                var di = new DirectoryInfo(contractDatabasePath);
                // The search pattern is "offsite.session.*.lock", matched in the top level of the
                // folder.
                var fis = di.GetFiles(string.Format("{0}*{1}", _LockFilePrefix, _LockFileExtension));
                string val;

                foreach (var file in fis)
                {
                    try
                    {
                        // Strips the 16-character prefix, e.g. "offsite.session.<guid>.lock"
                        // becomes "<guid>.lock"; the next line removes file.Extension (".lock") to
                        // leave "<guid>". A name whose middle part is not a Guid is left on disk.
                        val = file.Name.Substring(_LockFilePrefix.Length);
                        val = val.Substring(0, val.Length - file.Extension.Length);
                        Guid parsedGuid;

                        if (Guid.TryParse(val, out parsedGuid))
                        {
                            file.Delete();
                        }
                    }
                    catch
                    {
                    }
                }
            }

            //Invalidate
            lockFileDatabase = null;
        }

        /// <summary>
        /// Writes the session row with InsertOrUpdate, so the same call serves both a new session
        /// and an update of an existing one.
        /// </summary>
        public static void SaveSession(ref OffSiteSession session, galvotor.Storage.IStorage db)
        {
            db.Session().GetTable<OffSiteSession>().InsertOrUpdate(session);
        }

        #endregion

        #region Database Session

        /// <summary>
        /// Looks up the stored OffSiteDatabaseSession with the given Id and wraps it in a
        /// DatabaseSession whose actions are loaded by FillFromDatabase. Returns null when no row
        /// matches.
        /// </summary>
        public static galvotor.OffSite.ServiceLayer.Session.IDatabaseSession GetDatabaseSessionById(string id,
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService)
        {
            var databaseSession = contractService.ContractDatabase
                .Session().GetTable<OffSiteDatabaseSession>()
                .Where(item => item.Id == id)
                .FirstOrDefault();

            if (databaseSession != null)
            {
                var restoredSession = new DatabaseSession(databaseSession, contractService);
                restoredSession.FillFromDatabase();
                Logger.Instance.Debug(
                    $"Restore databaseSession by ID [{databaseSession.Id}] successful");
                return restoredSession;
            }

            return null;
        }

        /// <summary>
        /// Picks the newest active database session by StartTime. When there is none, it creates
        /// one through contractService.CreateDatabaseSession and returns it without writing it to
        /// the ref parameter; only the restore path assigns currentDatabaseSession.
        /// </summary>
        public static galvotor.OffSite.ServiceLayer.Session.IDatabaseSession GetCurrentDatabaseSession(
            ref galvotor.OffSite.ServiceLayer.Session.IDatabaseSession currentDatabaseSession,
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService)
        {
            var activeDatabaseSessions = contractService.ContractDatabase
                .Session().GetTable<OffSiteDatabaseSession>()
                .Where(item => item.IsActive == true);

            var currentDatabaseSessionInfo = activeDatabaseSessions
                .OrderByDescending(item => item.StartTime)
                .FirstOrDefault();

            if (currentDatabaseSessionInfo == null) //No active Session, so create new.
            {
                var newDatabaseSession = contractService.CreateDatabaseSession();
                Logger.Instance.Debug($"Creation of current databaseSession with Id=[{newDatabaseSession.Id}] successful");
                return newDatabaseSession;
            }
            else //Only one active database session allowed. So this is the current one.
            {
                // The row is read again by Id, so the returned object is a fresh DatabaseSession
                // with its actions loaded, not the row found by the query above.
                return currentDatabaseSession =
                    GetDatabaseSessionById(currentDatabaseSessionInfo.Id, contractService);
            }
        }

        /// <summary>
        /// Builds a new OffSiteSession from accountService.CurrentSession and marks it active. It
        /// is not saved and no lock file is opened here; only the lock file path is written to the
        /// last ref parameter.
        /// </summary>
        public static void CreateSession(galvotor.Common.ServiceLayer.Interfaces.IAccountService accountService,
            ref OffSiteSession session, galvotor.Common.ServiceLayer.Interfaces.IAuthenticationService
            authenticationService, ref string contractDatabasePath, IStorage db,
            ref string _CurrentLockFileFullPathDatabase)
        {
            session = new OffSiteSession();
            session.AccountSessionId = accountService.CurrentSession.Id;
            session.ComputerName = accountService.CurrentSession.ComputerName;
            session.UserId = accountService.CurrentSession.UserId;
            session.WindowsUser = accountService.CurrentSession.WindowsUser;

            try
            {
                // The domain name is tried three ways in order: the computer's domain, then the
                // current domain, then Environment.UserDomainName. A later source is used only
                // while the result is still null or whitespace, and every exception is swallowed,
                // so DomainName can stay empty.
                session.DomainName = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain()?.Name;
            }
            catch
            {
            }

            if (string.IsNullOrWhiteSpace(session.DomainName))
            {
                try
                {
                    //as Fallback for WindowsService
                    session.DomainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain()?.Name;
                }
                catch
                {
                }
            }

            if (string.IsNullOrWhiteSpace(session.DomainName))
            {
                try
                {
                    //as Fallback for WindowsService
                    session.DomainName = Environment.UserDomainName;
                }
                catch
                {
                }
            }

            session.StartTime = DateTime.UtcNow;
            session.LastActiveTime = DateTime.UtcNow;
            session.LocalTimeStamp = DateTime.UtcNow;
            session.IsActive = true;
            session.SessionMode = accountService.CurrentSession.SessionMode;
            session.IsDeleted = false;

            // The path is built from whatever Id the new session object carries, e.g. folder
            // "C:\db" and Id "abc" give "C:\db\offsite.session.abc.lock".
            _CurrentLockFileFullPathDatabase = System.IO.Path.Combine(contractDatabasePath,
                GetFileNameFromId(session.Id));
        }

        /// <summary>
        /// Re-creates session actions that already left the Created state, so they can run again.
        /// It keeps only active actions of the given classification whose plugin is still available
        /// with that classification. A null actionExecutionCommands selects all such actions;
        /// otherwise an action needs a command with the same ActionId and classification. Returns
        /// the executable actions afterwards.
        /// </summary>
        public static IEnumerable<galvotor.OffSite.ServiceLayer.Session.ISessionAction> ReInitializeSessionActions(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            IEnumerable<ActionExecutionCommand>
                actionExecutionCommands,
            OffSiteSessionActionClassificationEnum actionClassification)
        {
            var allPluginActions = GetActiveActions(contractService, null)
                .Where(item => ActionClassificationHelper.ActionHasClassification(item, actionClassification));

            // The join keeps only session actions whose ActionId matches an available plugin Id.
            // ToList materializes the pairs before the loop, because CreateAction adds to and
            // edits SessionActions while the loop runs.
            var actionsMissingInSessionActions =
                (from sessionAction in contractService.CurrentDatabaseSession.SessionActions
                    .Where(item => item.IsActive &&
                                   item.ActionState != SessionActionStateEnum.Created &&
                                   item.ActionClassification == actionClassification &&
                                   (actionExecutionCommands == null || actionExecutionCommands.Any(actionExecutionCommand =>
                                        actionExecutionCommand.ActionId ==
                                        item.ActionId &&
                                        actionExecutionCommand.ActionClassification ==
                                        item.ActionClassification))
                                   )
                    join plugin in allPluginActions
                        on sessionAction.ActionId equals plugin.Id
                    select new { sessionAction /*allocated from SessionActions*/, plugin /* allocated from Plugins*/ })
                .ToList();


            foreach (var newAction in actionsMissingInSessionActions)
            {
                // CreateAction, through FindAndRecycleActionInSession, deactivates the finished or
                // running copy and then creates a fresh Created action that reuses its type and
                // execution context.
                CreateAction(contractService,
                    newAction.sessionAction.ActionClassification,
                    newAction.sessionAction.ActionType,
                    newAction.plugin.Id,
                    newAction.sessionAction.ActionExecutionContext
                );
            }

            return GetExecutableSessionActions(contractService, actionClassification);
        }

        /// <summary>
        /// A null action is ignored; otherwise the row is written with InsertOrUpdate.
        /// </summary>
        public static void SaveSessionAction(ref OffSiteSessionAction sessionAction, galvotor.Storage.IStorage db)
        {
            if (sessionAction != null)
            {
                db.Session().GetTable<OffSiteSessionAction>().InsertOrUpdate(sessionAction);
            }
        }

        #endregion

        #region helper functions

        public static string GetFileNameFromId(string id)
        {
            return string.Format("{0}{1}{2}", _LockFilePrefix, id, _LockFileExtension);
        }

        #endregion

        #region helper db functions

        /// <summary>
        /// Returns another active session that still holds its lock file. Every other active
        /// session without a locked file is marked inactive and saved as it is met. If several are
        /// locked, the last one enumerated is returned; null means none.
        /// </summary>
        public static OffSiteSession GetOtherActiveSession(IStorage db, OffSiteSession currentSession,
            string databasePath)
        {
            OffSiteSession activeSession = null;

            var di = new DirectoryInfo(databasePath);
            var lockFiles =
                di.GetFiles(string.Format("{0}*{1}", _LockFilePrefix, _LockFileExtension), SearchOption.TopDirectoryOnly);


            var otherActiveSessions = db.Session()
                .GetTable<OffSiteSession>()
                .Where(item => item.IsActive == true && item.Id != currentSession.Id);

            foreach (var offSiteSession in otherActiveSessions)
            {
                // The match uses Contains on the file name, not an exact comparison with
                // GetFileNameFromId.
                var file = lockFiles.Where(item => item.Name.Contains(offSiteSession.Id)).FirstOrDefault();

                if (file != null && FileStreamHandler.IsFileLocked(file))
                {
                    activeSession = offSiteSession;
                }
                else
                {
                    offSiteSession.IsActive = false;
                    var inactiveSession = offSiteSession;
                    SaveSession(ref inactiveSession, db);
                }
            }

            return
                activeSession;
        }

        #endregion

        #region Session-Actions

        /// <summary>
        /// Starts or reinitializes the database session, then builds session actions. If the
        /// workflow has a non-null WorkflowActionSubTaskProfiles list, it adds actions for the
        /// profile ids, the auto-execute actions and the post-import actions. Import actions are
        /// always added: all of them, or those reached through field overlap. Returns the database
        /// session after setting its workflow name.
        /// </summary>
        public static IDatabaseSession CreateDatabaseSessionForWorkflow(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            ref IDatabaseSession currentDatabaseSession, OffSiteWorkflow workflow)
        {
            #region Init Database Session

            CreateDatabaseSession(
                contractService, ref currentDatabaseSession, workflow);
            #endregion

            #region create Actions

            // Auto-execute actions are only merged in inside the branch below, so with a null
            // workflow or a null profile list none of them get session actions here.
            var actionsCreateable = GetActiveActions(contractService, null)
                .Where(item => ActionClassificationHelper.ActionHasClassification(item, OffSiteSessionActionClassificationEnum.AutoExecuteAction));

            List<ISessionAction> sessionActions = new List<ISessionAction>();
            if (workflow?.WorkflowActionSubTaskProfiles != null)
            {
                var usedActionIds = workflow.WorkflowActionSubTaskProfiles
                    .Select(item => item.ConfigItemContainerId)
                    .Distinct()
                    .ToList();

                // Example: profile ids [a, b] and auto-execute ids [b, c] give [a, b, c].
                usedActionIds = usedActionIds.Union(actionsCreateable.Select(item => item.Id)).Distinct().ToList();

                // The workflow's plugins are loaded before the id lookups below read the
                // registered containers.
                contractService.LoadPlugins(workflow);

                //add post import actions
                if (workflow?.OffSiteWorkflowPostImportActions != null)
                {
                    foreach (var offSiteWorkflowPostImportAction in workflow.OffSiteWorkflowPostImportActions.Where(
                                 item => item.Id != null))
                    {
                        if (!usedActionIds.Contains(offSiteWorkflowPostImportAction.Id))
                        {
                            usedActionIds.Add(offSiteWorkflowPostImportAction.Id);
                        }
                    }
                }

                foreach (var actionId in usedActionIds)
                {
                    // GetPluginAction returns null when no registered plugin action has this id.
                    var pluginActionContanier = GetPluginAction(contractService, actionId);

                    var actionClassifications =
                        galvotor.OffSite.Tools.ActionClassificationHelper.GetActionClassifications(pluginActionContanier);

                    foreach (var actionClassification in actionClassifications)
                    {
                        // One session action is created for each classification of the action, and
                        // each one also pulls in the action's dependencies.
                        CreateSessionActionForReference(contractService, sessionActions,
                            pluginActionContanier,
                            actionClassification); //Because Some Actions can have multiple Contexts
                    }
                }

                // Initialize Session Action with ExecutionContext
                foreach (var actionId in usedActionIds)
                {
                    // Only the first session action with this id receives the context. When an
                    // action has several classifications, that is the entry created for its first
                    // classification.
                    var sessionAction = sessionActions
                        .FirstOrDefault(item => item.ActionId == actionId);

                    if (sessionAction != null)
                    {
                        //Get ActionExecutionContext, to Store for Later on Execution
                        var actionExecutionContext =
                            contractService.WorkflowService.CreateActionExecutionContext(workflow, actionId);
                        
                        // Save is skipped when the stored context already compares equal, which
                        // avoids a write for each unchanged action.
                        if (sessionAction.ActionExecutionContext != actionExecutionContext)
                        {
                            sessionAction.ActionExecutionContext = actionExecutionContext;
                            sessionAction.Save();
                        }
                    }
                }
            }

            // Import actions are chosen separately from the workflow branch, so they are
            // considered even without a workflow.
            var actionsImportable = GetActiveActions(contractService, null)
                .Where(item => ActionClassificationHelper.ActionHasClassification(item, OffSiteSessionActionClassificationEnum.ImportAction));

            var selectedFields = new List<IBaseAction>();

            // A null setting or null Value counts as false.
            if (contractService.GetOffSiteSettings().ImportAllFields?.Value ?? false)
            {
                selectedFields = actionsImportable.ToList();
            }
            else
            {
                // Fixed-point search. It starts from the source fields of the actions collected so
                // far and repeatedly picks the first unselected import plugin whose imported
                // fields overlap the current fields. It then adds that plugin's source fields and
                // starts the scan again. Example: actions yield field X; plugin P imports X and
                // supplies Y; plugin Q imports Y. Pass 1 picks P, pass 2 picks Q, pass 3 adds
                // nothing and the loop ends.
                var missingFields = true;
                var importedFields = new Dictionary<string, IList<IField>>();
                var fields = contractService.GetSourceFields(
                    sessionActions.Select(i => i.ActionId).ToList(), null);

                while (missingFields)
                {
                    missingFields = false;
                    foreach (var plugin in actionsImportable.Where(item => !selectedFields.Contains(item)))
                    {
                        IList<IField> pluginFields = null;
                        // Imported fields are cached per plugin Id, so repeated passes do not
                        // query the same plugin again.
                        if (!importedFields.TryGetValue(plugin.Id, out pluginFields))
                        {
                            pluginFields = contractService.GetImportedFields(new List<string>() { plugin.Id });
                            importedFields.Add(plugin.Id, pluginFields);
                        }

                        // A plugin with no imported fields is never selected in this mode.
                        if (pluginFields.Any() && pluginFields.Intersect(fields).Any())
                        {
                            selectedFields.Add(plugin);
                            fields = contractService.GetSourceFields(new List<string>() { plugin.Id }, fields);
                            missingFields = true;
                            // The break restarts the scan from the first plugin with the widened
                            // field set. Each pass selects at most one plugin, so with N
                            // importable plugins the loop runs at most N+1 passes.
                            break;
                        }
                    }
                }
            }

            foreach (var plugin in selectedFields)
            {
                // Import actions are stored with the enum's default (zero) classification, so they
                // are distinguished from the same plugin under other classifications.
                CreateSessionActionForReference(contractService, sessionActions,
                    plugin,
                    default(OffSiteSessionActionClassificationEnum));
            }

            // This replaces the Description that CreateDatabaseSession wrote into WorkflowName
            // with the workflow's DisplayName.
            if (workflow != null && currentDatabaseSession.WorkflowName != workflow.DisplayName)
            {
                currentDatabaseSession.WorkflowName = workflow.DisplayName;
            }

            return currentDatabaseSession;
            #endregion
        }

        /// <summary>
        /// Returns the first registered container that is a plugin container with this Id and also
        /// an IBaseAction, or null.
        /// </summary>
        private static IBaseAction GetPluginAction(galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService, string actionId)
        {
            return contractService.MappingRegistrationService.ConfigItemContainerHolders
                .Select(item => item.ConfigItemContainer)
                .OfType<IPluginConfigItemContainer>()
                .Where(item => item.Id == actionId)
                .OfType<IBaseAction>()
                .FirstOrDefault();
        }

        /// <summary>
        /// Lists every registered plugin container that is an IBaseAction. With a null id list, all
        /// of them are returned. With a list, the call throws if any id is not registered;
        /// otherwise only the listed actions are returned, in registration order.
        /// </summary>
        public static List<IBaseAction> GetActiveActions(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            List<string> listOfActionIds)
        {
            var allPlugins = contractService.MappingRegistrationService.ConfigItemContainerHolders
                .Select(item => item.ConfigItemContainer)
                .OfType<IPluginConfigItemContainer>()
                .OfType<IBaseAction>()
                .ToList();

            if (listOfActionIds != null)
            {
                // idNotFound is a lazy query and is evaluated once by Count and again by the
                // foreach.
                var idNotFound = listOfActionIds.Where(item => allPlugins.All(i => i.Id != item));

                if (idNotFound != null && idNotFound.Count() > 0)
                {
                    // Ids are appended straight after the text, each followed by a space, e.g.
                    // missing "b" gives "Action(s) with id(s)b ".
                    var text = "Action(s) with id(s)";

                    foreach (var line in idNotFound)
                    {
                        text = text + line + " ";
                    }

                    throw new Exception(text);
                }

                return allPlugins.Where(i => listOfActionIds.Any(id => id == i.Id)).ToList();
            }
            
            return allPlugins;
        }

        /// <summary>
        /// Recursively adds a session action for plugin and classification, then does the same for
        /// each dependency of the plugin, once for each of the dependency's classifications.
        /// Nothing is added, and no dependencies are walked, when the plugin is not licensed and
        /// enabled or when the list already has that Id and classification.
        /// </summary>
        private static void CreateSessionActionForReference(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            List<ISessionAction> sessionActions, IBaseAction plugin,
            OffSiteSessionActionClassificationEnum actionClassification)
        {
            if (IsHierarchyLicensedAndEnabled(plugin, contractService) && !sessionActions.Any(item =>
                    item.ActionId == plugin.Id && item.ActionClassification == actionClassification))
            {
                var sessionAction = CreateAction(contractService, actionClassification,
                    AssemblyFunctions.GetFullyQualifiedName(plugin.GetType()), plugin.Id, null);
                // The action is added to the list before the dependencies are walked, so a
                // dependency cycle such as A → B → A stops when the list already contains A under
                // that classification.
                sessionActions.Add(sessionAction);

                foreach (var dependency in contractService.MappingRegistrationService.ActionDependencies
                             .Where(item => item.ConfigItemContainerId == plugin.Id))
                {
                    var dependentAction = GetPluginAction(contractService, dependency.DependsOnConfigItemContainerId);

                    foreach (var dependentClassification in
                             ActionClassificationHelper.GetActionClassifications(dependentAction))
                    {
                        CreateSessionActionForReference(contractService, sessionActions, dependentAction,
                            dependentClassification);
                    }
                }
            }
        }

        /// <summary>
        /// Aligns session actions of one classification with the commands. Each available plugin of
        /// that classification that has a command gets a Created action carrying the command's
        /// context, either reused or new. Plugins without a command have their executable session
        /// actions deactivated and saved.
        /// </summary>
        public static void SyncSessionActions(galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService
            contractService, OffSiteSessionActionClassificationEnum actionClassification,
            IEnumerable<ActionExecutionCommand> actionExecutionCommands)
        {
            foreach (var plugin in GetActiveActions(contractService, null)
                         .Where(item => ActionClassificationHelper.ActionHasClassification(item, actionClassification)).ToList())
            {
                var actionExecutionCommand = actionExecutionCommands.Where(item =>
                        item.ActionId == plugin.Id &&
                        item.ActionClassification == actionClassification)
                    .FirstOrDefault();

                if (actionExecutionCommand != null)
                {
                    CreateAction(contractService, actionClassification, AssemblyFunctions.GetFullyQualifiedName(plugin.GetType()),
                        plugin.Id, actionExecutionCommand.ActionExecutionContext);
                }
                else
                {
                    foreach (var sessionAction in
                             GetExecutableSessionActions(contractService, actionClassification)
                                 .Where(
                                     item => item.ActionId == plugin.Id
                                 ))
                    {
                        sessionAction.IsActive = false;
                        sessionAction.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Active session actions still in the Created state, i.e. not yet started.
        /// </summary>
        public static IEnumerable<ISessionAction> GetActiveSessionActionsWithStatusCreated(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService)
        {
            return GetActiveSessionActions(contractService).Where(item => item.ActionState == SessionActionStateEnum.Created);
        }
        /// <summary>
        /// All active session actions of the contract service's current database session.
        /// </summary>
        public static IEnumerable<ISessionAction> GetActiveSessionActions(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService)
        {
            return contractService.CurrentDatabaseSession.SessionActions.Where(item => item.IsActive == true);
        }

        /// <summary>
        /// Active session actions filtered to the given action's Id.
        /// </summary>
        public static IEnumerable<ISessionAction> GetActiveSessionActions(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            IBaseAction action)
        {
            return GetActiveSessionActions(contractService).Where(
                item => item.ActionId == action.Id);
        }

        /// <summary>
        /// Executable means active, still Created, of the requested classification, and backed by a
        /// plugin that is still registered with that classification. Actions whose plugin is no
        /// longer registered are left out.
        /// </summary>
        public static IEnumerable<ISessionAction> GetExecutableSessionActions(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            OffSiteSessionActionClassificationEnum actionClassification)
        {
            var availableActions = GetActiveActions(contractService, null)
                .Where(item => ActionClassificationHelper.ActionHasClassification(item, actionClassification)).ToList();

            return GetActiveSessionActionsWithStatusCreated(contractService)
                .Where(item => item.ActionClassification == actionClassification &&
                               availableActions.Any(action => action.Id == item.ActionId)
                );
        }
        

        /// <summary>
        /// Both must hold: the license service makes the hierarchy visible, and the hierarchy is
        /// enabled in the configuration.
        /// </summary>
        public static bool IsHierarchyLicensedAndEnabled(galvotor.Library.ConfigItems.Config.IPluginConfigItemContainer currentAction,
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService)
        {
            return contractService.LicenseService.EvaluateHierarchyVisibility(currentAction) &&
                   ConfigItemContainerHelper.IsHierarchyEnabled(currentAction);
        }

        #endregion

        /// <summary>
        /// A current session in Work status is reused: its version is refreshed and its actions are
        /// deactivated. A session in any other status is deactivated, saved and replaced by a new
        /// DatabaseSession, and a null one is also replaced. The session is then stamped, saved as
        /// active, and all other active database session rows are set inactive. Errors in that last
        /// step are logged, not thrown.
        /// </summary>
        public static IDatabaseSession CreateDatabaseSession(galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService, ref IDatabaseSession currentDatabaseSession, OffSiteWorkflow workflow)
        {
            #region Init Database Session

            //Close existing Sessions
            if (currentDatabaseSession != null)
            {
                if (currentDatabaseSession.Status == OffSiteDatabaseSessionStatusEnum.Work)
                {
                    currentDatabaseSession.Version = contractService.Version;

                    // Deactivate Existing Actions from das last one.
                    if (currentDatabaseSession.SessionActions != null)
                    {
                        // The loop reads contractService.CurrentDatabaseSession, not the ref
                        // parameter checked just above.
                        foreach (var activeSessionAction in contractService.CurrentDatabaseSession.SessionActions)
                        {
                            activeSessionAction.IsActive = false;
                            activeSessionAction.Save();
                        }
                    }

                    Logger.Instance.Debug($"Reinitialization of current databaseSession with Id=[{currentDatabaseSession.Id}]");
                }
                else
                {
                    currentDatabaseSession.IsActive = false;
                    currentDatabaseSession.Save();
                    currentDatabaseSession = new DatabaseSession(contractService);
                }
            }
            else
            {
                currentDatabaseSession = new DatabaseSession(contractService);
            }

            currentDatabaseSession.StartTime = DateTime.UtcNow;
            currentDatabaseSession.Status = OffSiteDatabaseSessionStatusEnum.Work;
            currentDatabaseSession.CreatedBySessionId = contractService.CurrentSession.Id;
            currentDatabaseSession.Version = contractService.Version;

            currentDatabaseSession.IsActive = true;
            currentDatabaseSession.ApplicationPath = AppDomain.CurrentDomain.BaseDirectory;
            currentDatabaseSession.DatabasePath =
                contractService.AccountService.GetContractDbFile(contractService.ContractId);

            if (workflow != null)
            {
                currentDatabaseSession.WorkflowId = workflow.Id;
                currentDatabaseSession.WorkflowName = workflow.Description;
                currentDatabaseSession.AutoExecuteTypes = workflow.AutoExecuteTypes;
            }

            Logger.Instance.Debug($"Creation of current databaseSession with Id=[{currentDatabaseSession.Id}]");

            // Saved before the sweep below, which skips this session's Id, so when the sweep
            // completes this is the only active database session row.
            currentDatabaseSession.Save();

            try
            {
                //Deactivates other active OffSiteDatabaseSessions
                var databaseSessionId = currentDatabaseSession.Id;
                var allDatabaseSession = contractService.ContractDatabase
                    .Session().GetTable<OffSiteDatabaseSession>();
                foreach (var item in allDatabaseSession
                             .Where(item => item.IsActive == true && item.Id != databaseSessionId)
                         )
                {
                    item.IsActive = false;
                    allDatabaseSession.Update(item);
                    Logger.Instance.Info("Re-read on closed Session with Id=" + item.Id);
                }
            }
            catch (Exception exception)
            {
                Logger.Instance.Error("Error on closing/storing open sessions (DataSqlite)", exception);
            }

            #endregion
            return currentDatabaseSession;
        }

        /// <summary>
        /// Returns an existing matching action when FindAndRecycleActionInSession can reuse one.
        /// Otherwise it creates a new Created action bound to the current session and database
        /// session, saves it, and appends it to SessionActions.
        /// </summary>
        public static ISessionAction CreateAction(
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            OffSiteSessionActionClassificationEnum actionClassification, string actionType,
            string actionId, ActionExecutionContext executionContext
        )
        {
            ISessionAction action;


            if (FindAndRecycleActionInSession(contractService, actionClassification, actionId, executionContext,
                    out action))
            {
                return action;
            }

            action = new galvotor.OffSite.ServiceLayer.Session.SessionAction(contractService);
            action.SessionId = contractService.CurrentSession.Id;
            action.Session = contractService.CurrentSession;
            action.DatabaseSessionId = contractService.CurrentDatabaseSession.Id;
            action.DatabaseSession = contractService.CurrentDatabaseSession;
            action.ActionClassification = actionClassification;
            action.ActionType = actionType;
            action.ActionId = actionId;
            action.ActionExecutionContext = executionContext;
            action.ActionState = SessionActionStateEnum.Created;
            action.StartTime = DateTime.UtcNow;
            action.IsActive = true;
            action.IsDeleted = false;
            action.Save();

            contractService.CurrentDatabaseSession.SessionActions.Add(action);
            return action;
        }


        /// <summary>
        /// Looks for the newest active action with the same Id and classification. If it is still
        /// Created, it is rebound to the current session with the new context and reused. If it has
        /// already started or finished, it is deactivated, older inactive copies are deleted, and
        /// false is returned so the caller creates a new one. With no active match, the newest
        /// inactive Created copy is reactivated.
        /// </summary>
        private static bool FindAndRecycleActionInSession(galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService, OffSiteSessionActionClassificationEnum actionClassification, string actionId, ActionExecutionContext executionContext, out ISessionAction action)
        {
            var currentDatabaseSession = contractService.CurrentDatabaseSession;
            var currentSession = contractService.CurrentSession;
            
            action = GetActiveSessionAction(currentDatabaseSession, actionId, actionClassification);

            if (action != null)
            {
                if (action.ActionState == SessionActionStateEnum.Created)
                {
                    UpdateActionExecutionContext(currentSession, executionContext,
                        action);
                    return true;
                }
                else //disable if Done or In Progress
                {
                    action.IsActive = false;
                    action.Save();
                    CleanUpAlreadyExecutedUnusedActions(currentDatabaseSession, actionId, contractService, actionClassification);
                }
            }
            else //no active and no executed actions found...
            {
                action = currentDatabaseSession.SessionActions
                    .Where(item =>
                        item.ActionId == actionId
                        && !item.IsActive
                        && item.ActionState == SessionActionStateEnum.Created &&
                        item.ActionClassification == actionClassification)
                    .OrderByDescending(item => item.StartTime).FirstOrDefault();

                if (action != null)
                {
                    UpdateActionExecutionContext(currentSession, executionContext,
                        action);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Newest active action by StartTime for this Id and classification, or null.
        /// </summary>
        private static ISessionAction GetActiveSessionAction(IDatabaseSession currentDatabaseSession, string actionId, OffSiteSessionActionClassificationEnum actionClassification)
        {
            return currentDatabaseSession.SessionActions
                .Where(item =>
                    item.ActionId == actionId
                    && item.IsActive
                    && item.ActionClassification == actionClassification)
                .OrderByDescending(item => item.StartTime).FirstOrDefault();
        }

        /// <summary>
        /// Rebinds the action to the current session, sets the new context, reactivates it and
        /// saves it.
        /// </summary>
        private static void UpdateActionExecutionContext(OffSiteSession currentSession, ActionExecutionContext executionContext,
            ISessionAction action)
        {
            action.ActionExecutionContext = executionContext;
            action.SessionId = currentSession.Id;
            action.Session = currentSession;
            action.IsActive = true;
            action.Save();
        }
        
        
        /// <summary>
        /// Among inactive actions with this Id and classification, the newest is kept and all older
        /// ones are deleted from the table and removed from the collection. Example: inactive
        /// copies started at t3 &gt; t2 &gt; t1 leave only t3.
        /// </summary>
        private static void CleanUpAlreadyExecutedUnusedActions(IDatabaseSession currentDatabaseSession, string actionId,
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService,
            OffSiteSessionActionClassificationEnum actionClassification)
        {
            var oldSessionActions = currentDatabaseSession.SessionActions
                .Where(item => item.ActionId == actionId && !item.IsActive &&
                               item.ActionClassification == actionClassification)
                .OrderByDescending(item => item.StartTime)
                .Skip(1);

            if (oldSessionActions.Count() > 0)
            {
                // The list is materialized before the loop, because removing items from
                // SessionActions while enumerating the lazy query over it would break the
                // enumeration.
                var list = oldSessionActions.ToList();
                foreach (var item2 in list)
                {
                    contractService.ContractDatabase
                        .Session()
                        .GetTable<OffSiteSessionAction>().Delete(item2);
                    currentDatabaseSession.SessionActions.Remove(item2);
                }
            }
        }


        /// <summary>
        /// Sets the state unless the action is already at End, so End is never overwritten. Any
        /// description is appended in English and stored as a message. Each non-null drop-out list
        /// is written as action data, the action is saved, and the drop-out map is emptied so a
        /// later call does not write the same entries again.
        /// </summary>
        public static void CloseAction(ref ISessionAction action,
            SessionActionStateEnum state, ILocalizedString stateDescription)
        {
            if (action.ActionState != SessionActionStateEnum.End)
                action.ActionState = state;

            action.ActionStateDescription += (stateDescription?.GetString("en"));

            if (stateDescription != null)
            {
                // Severity follows the state argument, not the stored state. An action already at
                // End that is closed with another state keeps End but gets an Information message.
                if (state == SessionActionStateEnum.End)
                {
                    StoreActionMessage(action, SeverityEnum.Error, stateDescription);
                }
                else
                {
                    StoreActionMessage(action, SeverityEnum.Information, stateDescription);
                }
            }

            if (action.DropOutLists.Any())
            {
                //Write Dropouts to Session
                foreach (var item in action.DropOutLists.Where(item => item.Value != null))
                {
                    var dropOutList =
                        action.CreateActionData<ActionDataDropOutList>(false);
                    dropOutList.Data.FileName = item.Value.DatabaseFile.Name;
                    dropOutList.Data.RelatedFileListId = item.Key.Id;
                }
            }

            action.Save();
            action.DropOutLists = new Dictionary<ActionDataHolder<ActionDataFileListContent>, SelfContainedDataBase>();
        }

        /// <summary>
        /// Attaches a message action-data holder to the action with the given text and severity.
        /// </summary>
        private static void StoreActionMessage(ISessionAction action, SeverityEnum severity,
            ILocalizedString message)
        {
            var actionMessage = action.CreateActionData<ActionDataMessageHolder>(false);

            actionMessage.Message = message;
            actionMessage.Severity = severity;
        }
        
        /// <summary>
        /// Runs in two stages. It first wraps every stored action row of this database session in a
        /// SessionAction linked back to the session. It then loads each action's data rows, marks
        /// them as already stored, and links children to parents by ParentId. All holders stay in
        /// the action's flat list; children are also added to their parent's list.
        /// </summary>
        public static void FillDatabaseSessionFromDatabase(
            galvotor.OffSite.ServiceLayer.Session.DatabaseSession databaseSession,
            galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService contractService)
        {
            ///DBSESSION --> ACTIONS
            foreach (var item in contractService.ContractDatabase
                         .Session().GetTable<OffSiteSessionAction>()
                         .Where(item => item.DatabaseSessionId == databaseSession.Id)
                    )
            {
                var action = new galvotor.OffSite.ServiceLayer.Session.SessionAction(item, contractService);
                action.DatabaseSession = databaseSession;
                databaseSession.SessionActions.Add(action);
            }

            ///ACTIONS --> ACTIONDATA
            foreach (var action in databaseSession.SessionActions)
            {
                var actionDatas = contractService.ContractDatabase
                    .Session().GetTable<OffSiteActionData>()
                    .Where(item => item.SessionActionId == ((IOffSiteSessionAction)action).Id);

                foreach (var item in
                         actionDatas)
                {
                    var actionDataHolders = ActionDataHolderHelper.CreateInstanceOfActionDataHolder(item);
                    actionDataHolders.AllreadyExistsInDb = true;

                    action.ActionDataHolders
                        .Add(actionDataHolders);
                }

                // Linking runs only after all holders of the action are loaded, because a child
                // row can be read before its parent. A child whose parent is not among this
                // action's holders stays in the flat list without a parent.
                foreach (var item in
                         action.ActionDataHolders)
                {
                    if (item.ParentId != null)
                    {
                        var parent = action.ActionDataHolders
                            .Where(actionDataHolder => actionDataHolder.Id == item.ParentId)
                            .FirstOrDefault();

                        if (parent != null)
                        {
                            parent.ActionDataHolders.Add(item);
                            item.ParentDataHolder =
                                parent;
                        }
                    }
                }
            }
        }
    }
}
