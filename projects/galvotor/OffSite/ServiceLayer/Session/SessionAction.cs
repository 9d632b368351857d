/*
 * Tracks one action within a database session and everything it produces: a tree of action data
 * holders held in memory, key registrations, file lists, throwaway drop-out databases and
 * throttled result messages. Key registrations are inserted into the contract database as soon as
 * they are made. Action data holders only reach the database when Save runs. The copy constructor
 * rebuilds the execution context from its stored JSON, and Save turns it back into JSON before
 * writing the session action row. Result messages pass through a per-instance counter map, which
 * caps how many similar messages are recorded and folds the extra ones into the count on the first
 * recorded holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.IO;

using IQToolkit;
using galvotor.Common.ServiceLayer;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.FileHandlers;
using galvotor.Common.Objects.Account;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language.Objects;
using galvotor.Library.Logging;
using galvotor.Library.Wrappers;
using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Field;
using galvotor.Library.Generics;
using galvotor.Library.ConfigItems;
using galvotor.Library.Assemblies;
using galvotor.Library.Orm;
using galvotor.Storage.Sqlite.SelfContained;

namespace galvotor.OffSite.ServiceLayer.Session
{

    /// <summary>
    /// Adds behaviour to the persisted OffSiteSessionAction fields. The database session, holder
    /// list, execution context, drop-out lists and message counters exist only on this instance.
    /// </summary>
    public class SessionAction :
        OffSiteSessionAction
        , ISessionAction
        , IOffSiteSessionAction
    {
        private IContractService _ContractService;
        private IDatabaseSession _DatabaseSession;
        private List<IActionDataHolder> _ActionDataHolders;
        private ActionExecutionContext _ActionExecutionContext;
        /// <summary>
        /// One self-contained database per file list holder, created on first request in
        /// GetOrCreateDropOutList. Save does not write these.
        /// </summary>
        private Dictionary<ActionDataHolder<ActionDataFileListContent>, SelfContainedDataBase> _DropOutLists = new Dictionary<ActionDataHolder<ActionDataFileListContent>, SelfContainedDataBase>();
        /// <summary>
        /// Counters for similar result messages. The key is a struct of severity, result type and
        /// source key, so the dictionary's default value-type equality treats two keys as equal
        /// when all three fields match. Counting starts at zero for every new SessionAction
        /// instance.
        /// </summary>
        private Dictionary<ResultInfoKey, ResultInfoCounter> _ActionData = new Dictionary<ResultInfoKey, ResultInfoCounter>();

        #region Constructor
        /// <summary>
        /// Leaves ActionExecutionContext null and skips InitializeOptionalProperties, so a later
        /// Save writes null as ActionExecutionContextContent unless a context is assigned first.
        /// </summary>
        public SessionAction(IContractService contractService)
        {
            this._ContractService = contractService;
        }

        /// <summary>
        /// Copies the value of every public property of OffSiteSessionAction from the given
        /// instance onto this one by reflection, so the new object carries the same persisted
        /// state.
        /// </summary>
        public SessionAction(OffSiteSessionAction offsiteSessionAction, IContractService contractService)
        {
            foreach (PropertyInfo p in typeof(OffSiteSessionAction).GetProperties())
            {
                p.SetValue(this, p.GetValue(offsiteSessionAction, null), null);
            }

            this._ContractService = contractService;
            // Has to run after the property copy and after _ContractService is set. It reads the
            // copied ActionExecutionContextContent and resolves profiles through the contract
            // service.
            InitializeOptionalProperties();
        }

        #endregion
        #region interface properties
        public IDatabaseSession DatabaseSession
        {
            get { return _DatabaseSession; }
            set { this._DatabaseSession = value; }
        }

        /// <summary>
        /// Creates the list on first read, and again after a null is assigned, so callers never get
        /// null.
        /// </summary>
        public List<IActionDataHolder> ActionDataHolders
        {
            get
            {
                if (this._ActionDataHolders == null)
                {
                    this._ActionDataHolders = new List<IActionDataHolder>();
                }
                return this._ActionDataHolders;
            }
            set { this._ActionDataHolders = value; }
        }

        public ActionExecutionContext ActionExecutionContext
        {
            get { return _ActionExecutionContext; }
            set { this._ActionExecutionContext = value; }
        }

        #endregion
        #region interface methods
        /// <summary>
        /// Registers only a key. Hash, type description, content and the three indexed fields are
        /// null, and the registration is not marked deleted.
        /// </summary>
        public OffSiteActionDataKeyRegistration RegisterKey(string contextId, IActionDataHolder dependsOnActionData, string key)
        {
            return this.RegisterKey(contextId, dependsOnActionData, key, null, null, null, false, null, null, null);
        }

        /// <summary>
        /// Same as the short overload, but also stores the given content.
        /// </summary>
        public OffSiteActionDataKeyRegistration RegisterKeyWithContent(string contextId, IActionDataHolder dependsOnActionData, string key, string content)
        {
            return this.RegisterKey(contextId, dependsOnActionData, key, null, null, content, false, null, null, null);
        }

        /// <summary>
        /// Builds the registration and inserts it into the contract database right away,
        /// independent of Save. ActionDataId is filled only when a parent holder is given, so that
        /// holder's Id must already be assigned. SessionActionId comes from this action's Id.
        /// </summary>
        public OffSiteActionDataKeyRegistration RegisterKey(string contextId, IActionDataHolder dependsOnActionData, string key, string hash, string typeDescription, string content, bool isDeleted, string indexedField1, string indexedField2, string indexedField3)
        {
            OffSiteActionDataKeyRegistration result = new OffSiteActionDataKeyRegistration();
            if (dependsOnActionData != null)
            {
                result.ActionDataId = dependsOnActionData.Id;
            }
            result.SessionActionId = this.Id;
            result.Context = contextId;
            result.Key = key;
            result.Hash = hash;
            result.TypeDescription = typeDescription;
            result.Content = content;
            result.IndexedField1 = indexedField1;
            result.IndexedField2 = indexedField2;
            result.IndexedField3 = indexedField3;
            result.IsDeleted = isDeleted;
            this._ContractService.ContractDatabase.Session().InsertEntity<OffSiteActionDataKeyRegistration>(result);
            return result;
        }

        /// <summary>
        /// Creates the holder through its parameterless constructor. When a parent is given, the
        /// new holder is linked three ways: by ParentId, by object reference and by being added to
        /// the parent's child list. With doNotRegister set, the holder is left out of
        /// this.ActionDataHolders, so Save never writes it and the file-list, result-info and error
        /// lookups here never see it.
        /// </summary>
        public T CreateActionData<T>(string contextId, IActionDataHolder dependsOnActionData, bool doNotRegister = false) where T : IActionDataHolder
        {
            T nActionData = (T)Activator.CreateInstance(typeof(T));
            if (dependsOnActionData != null)
            {
                nActionData.ParentId = dependsOnActionData.Id;
                nActionData.ParentDataHolder = dependsOnActionData;
                dependsOnActionData.ActionDataHolders.Add(nActionData);
            }
            nActionData.SessionActionId = this.Id;
            nActionData.Context = contextId;
            if (!doNotRegister)
            {
                this.ActionDataHolders.Add(nActionData);
            }
            return nActionData;
        }

        /// <summary>
        /// Holder with a context id and no parent.
        /// </summary>
        public T CreateActionData<T>(string contextId, Boolean doNotRegister = false) where T : IActionDataHolder
        {
            return this.CreateActionData<T>(contextId, null, doNotRegister);
        }

        /// <summary>
        /// Holder under a parent, with a null context id.
        /// </summary>
        public T CreateActionData<T>(IActionDataHolder DependsOnActionData, Boolean doNotRegister = false) where T : IActionDataHolder
        {
            return this.CreateActionData<T>(null, DependsOnActionData, doNotRegister);
        }

        /// <summary>
        /// Top-level holder with no parent and a null context id.
        /// </summary>
        public T CreateActionData<T>(Boolean doNotRegister = false) where T : IActionDataHolder
        {
            return this.CreateActionData<T>(null, null, doNotRegister);
        }

        /// <summary>
        /// Stamps both times in UTC and serializes the execution context first, so the upserted row
        /// carries the current context. It then inserts the holders not yet in the database and
        /// updates the rest. Every registered holder has to be an OffSiteActionData, or Cast fails
        /// when the sequence is enumerated.
        /// </summary>
        public void Save()
        {
            Logger.Instance.Debug($"Session Action '{this.Id}' ");
            this.LastActiveTime = DateTime.UtcNow;
            this.LocalTimeStamp = DateTime.UtcNow;
            FillSerializableIContextInfo();
            this._ContractService.ContractDatabase.Session().GetTable<OffSiteSessionAction>().InsertOrUpdate(this);
            var db = this._ContractService.ContractDatabase.Session();
            // New holders are inserted and known ones are updated, with the flag deciding which.
            // The flag is flipped only after both calls, so holders inserted here are not updated
            // again in the same Save. The next Save updates them instead of inserting them a
            // second time.
            db.InsertEntities<OffSiteActionData>(this.ActionDataHolders.Where(a => a.AllreadyExistsInDb == false).Cast<OffSiteActionData>());
            db.UpdateEntities<OffSiteActionData>(this.ActionDataHolders.Where(a => a.AllreadyExistsInDb == true).Cast<OffSiteActionData>());

            foreach (var actionDataHolder in this.ActionDataHolders.Where(a => a.AllreadyExistsInDb == false))
            {
                actionDataHolder.AllreadyExistsInDb = true;
            }
        }

        /// <summary>
        /// Looks up the dependencies registered for the container id. Each one is resolved to the
        /// first session action in DatabaseSession whose ActionId matches the dependency's target,
        /// so DatabaseSession must be set. A dependency with no matching session action adds an
        /// error message, and the loop moves on. Contains keeps the result free of duplicates.
        /// </summary>
        public LocalizableResultWrapper<List<ISessionAction>> GetDependsOnActions(string configItemContainerId, bool recursive)
        {
            LocalizableResultWrapper<List<ISessionAction>> result = new LocalizableResultWrapper<List<ISessionAction>>();
            var actionDependencies = this._ContractService.MappingRegistrationService.ActionDependencies.Where(a => a.ConfigItemContainerId == configItemContainerId);
            foreach (var actionDependency in actionDependencies)
            {
                var s = this.DatabaseSession.SessionActions.Where(a => a.ActionId == actionDependency.DependsOnConfigItemContainerId).FirstOrDefault();
                if (s != null)
                {
                    if (recursive == true)
                    {
                        // With recursion on, the dependency's own dependencies are added before
                        // the dependency itself. For example, if A depends on B and B depends on
                        // C, the result for A is [C, B]. Errors and information from the nested
                        // call are merged into this result.
                        var dependsOnActions = GetDependsOnActions(s.ActionId, true);
                        foreach (var dependsOnAction in dependsOnActions.Result)
                        {
                            if (result.Result.Contains(dependsOnAction) == false)
                            {
                                result.Result.Add(dependsOnAction);
                            }
                        }
                        result.ErrorList.AddRange(dependsOnActions.ErrorList);
                        result.InformationList.AddRange(dependsOnActions.InformationList);
                    }

                    if (result.Result.Contains(s) == false)
                    {
                        result.Result.Add(s);
                    }
                }
                else
                {
                    result.AddErrorMessage(new LocalizedString($"Could not find a Session Action for the dependency {actionDependency.DependsOnConfigItemContainerId}"));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a deferred query over the key registration table, restricted to one context and
        /// type description and excluding entries marked deleted.
        /// </summary>
        public IQueryable<OffSiteKeyRegistration> GetKeys(string context, string typeId)
        {
            var keys = this._ContractService.ContractDatabase.Session().GetTable<OffSiteKeyRegistration>();
            return keys.Where(a => a.Context == context && a.TypeDescription == typeId && a.IsDeleted == false);
        }

        /// <summary>
        /// Overload with no indexed fields; all three are passed as null.
        /// </summary>
        public OffSiteKeyRegistration AddUniqueKey(string key, string hash, string typeDescription, string content, string context)
        {
            return this.AddUniqueKey(key, null, null, null, hash, typeDescription, content, context);
        }

        /// <summary>
        /// Overload with only the first indexed field set.
        /// </summary>
        public OffSiteKeyRegistration AddUniqueKey(string key, string indexedField1, string hash, string typeDescription, string content, string context)
        {
            return this.AddUniqueKey(key, indexedField1, null, null, hash, typeDescription, content, context);
        }

        /// <summary>
        /// Overload with the first two indexed fields set; the third is null.
        /// </summary>
        public OffSiteKeyRegistration AddUniqueKey(string key, string indexedField1, string indexedField2, string hash, string typeDescription, string content, string context)
        {
            return this.AddUniqueKey(key, indexedField1, indexedField2, null, hash, typeDescription, content, context);
        }

        /// <summary>
        /// Builds a non-deleted registration stamped with the current UTC time and inserts it at
        /// once. It does not go through this action's holders, so Save plays no part in storing it.
        /// </summary>
        public OffSiteKeyRegistration AddUniqueKey(string key, string indexedField1, string indexedField2, string indexedField3, string hash, string typeDescription, string content, string context)
        {
            OffSiteKeyRegistration registration = new OffSiteKeyRegistration();
            registration.Key = key;
            registration.IndexedField1 = indexedField1;
            registration.IndexedField2 = indexedField2;
            registration.IndexedField3 = indexedField3;
            registration.Hash = hash;
            registration.TypeDescription = typeDescription;
            registration.Context = context;
            registration.Content = content;
            registration.IsDeleted = false;
            registration.LocalTimeStamp = DateTime.UtcNow;
            this._ContractService.ContractDatabase.Session().InsertEntity<OffSiteKeyRegistration>(registration);
            return registration;
        }

        /// <summary>
        /// Transaction calls go straight to the contract database session. Inserts made by
        /// RegisterKey, AddUniqueKey and Save fall inside the transaction only when they happen
        /// between Begin and Commit or RollBack.
        /// </summary>
        public void BeginTransaction()
        {
            this._ContractService.ContractDatabase.Session().BeginTransaction();
        }

        public void CommitTransaction()
        {
            this._ContractService.ContractDatabase.Session().CommitTransaction();
        }

        public void RollBackTransaction()
        {
            this._ContractService.ContractDatabase.Session().RollBackTransaction();
        }

        #region internals
        /// <summary>
        /// Always replaces the context with a fresh one. Blank or whitespace content gives an empty
        /// context with no sub-task contexts. Otherwise each stored sub-task context is rebuilt,
        /// and its profile ids are turned back into profile objects through ProfileService.
        /// </summary>
        private void InitializeOptionalProperties()
        {
            #region ActionExecutionContext
            this._ActionExecutionContext = new ActionExecutionContext();
            SerializableActionExecutionContext serializableActionExecutionContext = null;
            if (string.IsNullOrWhiteSpace(this.ActionExecutionContextContent))
            {
                serializableActionExecutionContext = null;
            }
            else
            {
                serializableActionExecutionContext = JsonObjectHandler.DeserializeFromJson<SerializableActionExecutionContext>(this.ActionExecutionContextContent);
            }
            if (serializableActionExecutionContext != null && serializableActionExecutionContext.SubTaskContext != null)
            {
                foreach (SerializableSubTaskContext serializableSubTaskContext in serializableActionExecutionContext.SubTaskContext)
                {
                    SubTaskContext subTaskContext = new SubTaskContext();
                    subTaskContext.ActionSubTaskId = serializableSubTaskContext.ActionSubTaskId;
                    subTaskContext.Profiles = this._ContractService.ProfileService.GetProfilesById(serializableSubTaskContext.ProfileIds);
                    subTaskContext.CreateAndRegisterHistory = serializableSubTaskContext.CreateAndRegisterHistory;
                    this._ActionExecutionContext.SubTaskContexts.Add(subTaskContext);
                }
            }
            #endregion
        }

        /// <summary>
        /// The inverse of InitializeOptionalProperties: each sub-task context is stored with its
        /// profiles reduced to a list of ProfileId values, so Profiles must not be null. A null
        /// context stores null content, and the next load then yields an empty context.
        /// </summary>
        private void FillSerializableIContextInfo()
        {
            SerializableActionExecutionContext ser = null;
            if (this._ActionExecutionContext != null)
            {
                ser = new SerializableActionExecutionContext();
                if (this._ActionExecutionContext.SubTaskContexts != null)
                {
                    foreach (SubTaskContext subTaskContext in this._ActionExecutionContext.SubTaskContexts)
                    {
                        SerializableSubTaskContext serializableSubTaskContext = new SerializableSubTaskContext();
                        serializableSubTaskContext.ActionSubTaskId = subTaskContext.ActionSubTaskId;
                        serializableSubTaskContext.ProfileIds = subTaskContext.Profiles.Select(a => a.ProfileId).ToList();
                        serializableSubTaskContext.CreateAndRegisterHistory = subTaskContext.CreateAndRegisterHistory;
                        ser.SubTaskContext.Add(serializableSubTaskContext);
                    }
                }
                this.ActionExecutionContextContent = JsonObjectHandler.SerializeToJson(ser);
            }
            else
            {
                this.ActionExecutionContextContent = null;
            }
        }
        #endregion
        #region Loggin
        /// <summary>
        /// Appends with no separator. A null or empty value adds nothing, but a null description
        /// still becomes an empty string.
        /// </summary>
        public void WriteToStateDescription(string value)
        {
            if (this.ActionStateDescription == null)
            {
                this.ActionStateDescription = String.Empty;
            }
            if (!string.IsNullOrEmpty(value))
            {
                this.ActionStateDescription += value;
            }
        }

        /// <summary>
        /// Ends each value with a carriage return only. A null value adds just the carriage return,
        /// because interpolating null yields an empty string.
        /// </summary>
        public void WriteLineToStateDescription(string value)
        {
            if (this.ActionStateDescription == null)
            {
                this.ActionStateDescription = String.Empty;
            }
            this.ActionStateDescription += $"{value}\r";
        }
        #endregion

        #region File Lists
        /// <summary>
        /// Finds a registered file list by a name built from T's full type name, an underscore and
        /// the member path of the selector. For example, if T is Shop.Export and the path is Files,
        /// the name is "Shop.Export_Files". Only registered holders are searched. A miss returns
        /// null, and a holder of another concrete type makes the cast throw.
        /// </summary>
        public ActionDataFileList<X> GetFileList<T, X>(Expression<Func<T, ActionDataFileList<X>>> fileListProperty) where X : ActionDataHolder<ActionDataFileClass>
        {
            var propertyName = ReflectionHelper.GetMemberNameWithPath(fileListProperty.Body);
            var propertyContent = typeof(T).FullName + "_" + propertyName;
            var filelist = this.ActionDataHolders.OfType<ActionDataHolder<ActionDataFileListContent>>().Where(a => a.Data.PropertyName == propertyContent).FirstOrDefault();
            return (ActionDataFileList<X>)filelist;
        }

        /// <summary>
        /// Expects the name already in the combined type-and-member form that CreateFileList
        /// stores.
        /// </summary>
        public ActionDataFileList<ActionDataHolder<ActionDataFileClass>> GetFileList(string fileListPropertyName)
        {
            var filelist = this.ActionDataHolders.OfType<ActionDataHolder<ActionDataFileListContent>>().Where(a => a.Data.PropertyName == fileListPropertyName).FirstOrDefault();
            return (ActionDataFileList<ActionDataHolder<ActionDataFileClass>>)filelist;
        }

        /// <summary>
        /// Always registers a new list and does not look for an existing one. Calling it twice for
        /// the same property gives two lists, and GetFileList returns the first one registered, so
        /// GetOrCreateFileList is the usual entry point. ContentType records the fully qualified
        /// name of the file holder type X.
        /// </summary>
        public ActionDataFileList<X> CreateFileList<T, X>(Expression<Func<T, ActionDataFileList<X>>> fileListProperty) where X : ActionDataHolder<ActionDataFileClass>
        {
            var propertyName = ReflectionHelper.GetMemberNameWithPath(fileListProperty.Body);
            var propertyContent = typeof(T).FullName + "_" + propertyName;

            var filelist = this.CreateActionData<ActionDataFileList<X>>(false);
            filelist.Data.ContentType = AssemblyFunctions.GetFullyQualifiedName(typeof(X));
            filelist.Data.PropertyName = propertyContent;


            return filelist;
        }

        public ActionDataFileList<X> GetOrCreateFileList<T, X>(Expression<Func<T, ActionDataFileList<X>>> fileListProperty) where X : ActionDataHolder<ActionDataFileClass>
        {
            var filelist = this.GetFileList(fileListProperty);
            if (filelist == null)
            {
                filelist = this.CreateFileList(fileListProperty);
            }
            return filelist;
        }

        /// <summary>
        /// The new file's ordinal is the number of X files already in the list. An empty list gives
        /// 0, and a list holding 3 files gives 3. The file is registered with this action as a
        /// child of the list, so Save writes it.
        /// </summary>
        public X CreateNewFile<T, X>(Expression<Func<T, ActionDataFileList<X>>> fileListProperty) where X : ActionDataHolder<ActionDataFileClass>
        {
            var filelist = this.GetOrCreateFileList(fileListProperty);
            int ordinal = filelist.ActionDataHolders.OfType<X>().Count();
            var file = this.CreateActionData<X>(filelist, false);
            file.Data.Ordinal = ordinal;

            return file;
        }

        /// <summary>
        /// Returns an empty queryable when no list exists for the property, and otherwise the
        /// list's X children sorted by Ordinal. The query runs in memory over the child list, not
        /// against the database.
        /// </summary>
        public IQueryable<X> GetFiles<T, X>(Expression<Func<T, ActionDataFileList<X>>> fileListProperty) where X : ActionDataHolder<ActionDataFileClass>
        {
            var filelist = this.GetFileList(fileListProperty);
            if (filelist == null)
            {
                return new List<X>().AsQueryable<X>();
            }
            return filelist.ActionDataHolders.OfType<X>().OrderBy(a => a.Data.Ordinal).AsQueryable<X>();
        }

        /// <summary>
        /// The list must not be null. Children that are not file holders are skipped, and the rest
        /// are ordered by Ordinal.
        /// </summary>
        public IQueryable<ActionDataHolder<ActionDataFileClass>> GetFiles(ActionDataHolder<ActionDataFileListContent> fileList)
        {
            return fileList.ActionDataHolders.OfType<ActionDataHolder<ActionDataFileClass>>().OrderBy(a => a.Data.Ordinal).AsQueryable();
        }

        #endregion

        #region DropOutLists

        public Dictionary<ActionDataHolder<ActionDataFileListContent>, SelfContainedDataBase> DropOutLists
        {
            get { return this._DropOutLists; }
            set { this._DropOutLists = value; }
        }

        /// <summary>
        /// Creates the database at most once per file list on this instance. Each one goes in a
        /// file under ExportPath named with a new GUID, so repeated runs never reuse a file name.
        /// </summary>
        public SelfContainedDataBase GetOrCreateDropOutList(ActionDataHolder<ActionDataFileListContent> fileList)
        {
            SelfContainedDataBase dropoutList = null;
            if (this.DropOutLists.TryGetValue(fileList, out dropoutList) == false)
            {
                dropoutList = new SelfContainedDataBase(this._ContractService.OrmTypeInfoContainer, true, new System.IO.FileInfo(System.IO.Path.Combine(this._ContractService.ExportPath.FullName, Guid.NewGuid().ToString())), true);
                this.DropOutLists.Add(fileList, dropoutList);
            }
            return dropoutList;
        }

        #endregion

        #region Handle ResultInfo
        /// <summary>
        /// Looks only at registered result-info holders. Messages dropped by the similar-message
        /// limit never become holders, so they do not count here.
        /// </summary>
        public bool HasError()
        {
            return this.ActionDataHolders.OfType<ActionDataResultInfoHolder>().Any(a => a.Data.ResultInfo.Severity == SeverityEnum.Error);
        }

        /// <summary>
        /// Same scan as HasError, matching warnings instead.
        /// </summary>
        public bool HasWarning()
        {
            return this.ActionDataHolders.OfType<ActionDataResultInfoHolder>().Any(a => a.Data.ResultInfo.Severity == SeverityEnum.Warning);
        }

        public void HandleError(ILocalizedString errorMessage)
        {
        }

        public void HandleResultInfoWithoutParentAndContext(BaseResultInfoWrapper resultInfoWrapper)
        {
            this.HandleResultInfo(resultInfoWrapper, null, null);
        }

        public void HandleResultInfoWithoutParent(BaseResultInfoWrapper resultInfoWrapper, List<object> sourceObjects)
        {
            this.HandleResultInfo(resultInfoWrapper, null, sourceObjects);
        }

        public void HandleResultInfoWithoutContext(BaseResultInfoWrapper resultInfoWrapper, IActionDataHolder referenceDataHolder)
        {
            this.HandleResultInfo(resultInfoWrapper, referenceDataHolder, null);
        }

        /// <summary>
        /// A non-null object is wrapped in a one-item list. A null object means no context objects,
        /// and the reference holder becomes the parent.
        /// </summary>
        public void HandleResultInfoWithSingleObjectAsContext(object sourceObject, BaseResultInfoWrapper resultInfoWrapper, IActionDataHolder referenceDataHolder)
        {
            if (sourceObject != null)
            {
                this.HandleResultInfo(resultInfoWrapper, referenceDataHolder, new List<object>() { sourceObject });
            }
            else
            {
                this.HandleResultInfo(resultInfoWrapper, referenceDataHolder, null);
            }
        }

        /// <summary>
        /// Returns whether a message may be recorded. A setting of 0 means no limit, and a message
        /// with no source key is always allowed and never counted. For a key not yet in the map,
        /// this returns true, and HandleResultInfo then adds the key with a count of 1. For
        /// example, with a limit of 3, the first three messages with the same key are recorded and
        /// the fourth onward is suppressed.
        /// </summary>
        private bool CheckMaximumAmountOfSimilarMessages(ResultInfo resultInfo)
        {
            if (this._ContractService.GetOffSiteSettings().MaximumAmountOfSimilarMessages.Value == 0) //0 === Infinite
            {
                return true;
            }

            var sourceKey = resultInfo.GetSourceKey();
            if (!string.IsNullOrEmpty(sourceKey))
            {
                //group identical errors
                var errorLogkey = new ResultInfoKey();
                errorLogkey.SetSeverity(resultInfo.Severity);
                errorLogkey.SetContentType(resultInfo.ResultType);
                errorLogkey.SetSourceKey(sourceKey);
                ResultInfoCounter errorLogValue;
                // ResultInfoCounter is a struct, so TryGetValue hands back a copy. The write-back
                // through the indexer is what makes the new count stick.
                if (this._ActionData.TryGetValue(errorLogkey, out errorLogValue))
                {
                    //The above message should show up to "MaximumAmountOfSimilarMessages" times, including prior appearances.
                    if (errorLogValue.GetCount() < this._ContractService.GetOffSiteSettings().MaximumAmountOfSimilarMessages.Value)
                    {
                        var found = errorLogValue.GetCount();
                        errorLogValue.SetCount(found + 1);
                        this._ActionData[errorLogkey] = errorLogValue;
                        return true;
                    }

                    // Once the limit is reached, suppressed messages are counted on the first
                    // recorded holder instead of creating new ones. Its NumberOfInstances is
                    // raised to at least the limit plus one and then grows by one for each
                    // suppressed message.
                    if (errorLogValue.GetDataHolder().Data.NumberOfInstances < this._ContractService.GetOffSiteSettings().MaximumAmountOfSimilarMessages.Value)
                    {
                        errorLogValue.GetDataHolder().Data.NumberOfInstances = this._ContractService.GetOffSiteSettings().MaximumAmountOfSimilarMessages.Value + 1;
                    }

                    errorLogValue.GetDataHolder().Data.NumberOfInstances = errorLogValue.GetDataHolder().Data.NumberOfInstances + 1;

                    this._ActionData[errorLogkey] = errorLogValue;
                    //No more messages will be generated for this message type in this session. You can change this behavior at the application-level settings!
                    return false;
                }

                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Turns the key, message and severity into a result wrapper through
        /// CustomValidationAttribute and records it with no source objects.
        /// </summary>
        public void AddCustomValidation(string key, ILocalizedString message, SeverityEnum severity, IActionDataHolder referenceDataHolder)
        {
            var customResultInfo = new CustomValidationAttribute().Execute(key, message, severity);
            this.HandleResultInfo(customResultInfo, referenceDataHolder, null);
        }

        /// <summary>
        /// A null or empty wrapper does nothing. If the wrapper holds an error, the state becomes
        /// Error before filtering, even if every message is then suppressed.
        /// </summary>
        public void HandleResultInfo(BaseResultInfoWrapper resultInfoWrapper, IActionDataHolder referenceDataHolder, List<Object> sourceObjects)
        {
            if (resultInfoWrapper != null && resultInfoWrapper.ListOfResultInfo.HasAny())
            {
                if (resultInfoWrapper.HasError() == true)
                {
                    this.ActionState = SessionActionStateEnum.Error;
                }
                IActionDataHolder contextDataHolder = null;
                ActionDataResultInfoHolder nActionDataResultInfoHolder;
                bool returnContextDataHolder = false;
                foreach (var rl in resultInfoWrapper.ListOfResultInfo)
                {
                    if (this.CheckMaximumAmountOfSimilarMessages(rl))
                    {
                        // The context holder is built once per call, only when the first message
                        // passes the limit, and all messages in the batch share it. A batch that
                        // is fully suppressed creates no context holder. Without any non-null
                        // source objects, the reference holder is used as the parent instead.
                        if (returnContextDataHolder == false)
                        {
                            contextDataHolder = this.CreateContextDataHolder(sourceObjects, referenceDataHolder);
                            if (contextDataHolder == null)
                            {
                                contextDataHolder = referenceDataHolder;
                            }
                            returnContextDataHolder = true;
                        }
                        nActionDataResultInfoHolder = null;
                        if (contextDataHolder == null)
                        {
                            nActionDataResultInfoHolder = this.CreateActionData<ActionDataResultInfoHolder>(false);
                        }
                        else
                        {
                            nActionDataResultInfoHolder = this.CreateActionData<ActionDataResultInfoHolder>(contextDataHolder, false);
                        }

                        // Each recorded message starts at one instance.
                        // CheckMaximumAmountOfSimilarMessages raises this count on the first
                        // holder for a key once later messages are suppressed.
                        nActionDataResultInfoHolder.Data.NumberOfInstances = 1;

                        var sourceKey = rl.GetSourceKey();
                        if (!string.IsNullOrEmpty(sourceKey))
                        {
                            var errorLogkey = new ResultInfoKey();
                            errorLogkey.SetSeverity(rl.Severity);
                            errorLogkey.SetContentType(rl.ResultType);
                            errorLogkey.SetSourceKey(sourceKey);
                            // Only the first holder recorded for a key is stored. It is the holder
                            // that later suppressed messages are counted on.
                            if (!this._ActionData.ContainsKey(errorLogkey))
                            {
                                var errorLogValue = new ResultInfoCounter();
                                errorLogValue.SetDataHolder(nActionDataResultInfoHolder);
                                errorLogValue.SetCount(1);

                                this._ActionData.Add(errorLogkey, errorLogValue);
                            }
                        }

                        nActionDataResultInfoHolder.Data.ResultInfo = rl;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the list is null or holds only nulls. Otherwise it registers one
        /// context holder, under the reference holder when one is given, and adds one entry per
        /// non-null object with that object's runtime type. For example, [order, null, customer]
        /// gives one holder with two contexts.
        /// </summary>
        public IActionDataHolder CreateContextDataHolder(List<object> sourceObjects, IActionDataHolder referenceDataHolder = null)
        {
            ActionDataContextHolder contextDataHolder = null;
            if (sourceObjects != null)
            {
                if (sourceObjects.Where(a => a != null).Any())
                {
                    if (referenceDataHolder == null)
                    {
                        contextDataHolder = this.CreateActionData<ActionDataContextHolder>(false);
                    }
                    else
                    {
                        contextDataHolder = this.CreateActionData<ActionDataContextHolder>(referenceDataHolder, false);
                    }
                    foreach (var sourceObject in sourceObjects.Where(a => a != null))
                    {
                        TypeWithContent typeWithContent = new TypeWithContent();
                        typeWithContent.ContentValue = sourceObject;
                        typeWithContent.ContentType = sourceObject.GetType();
                        contextDataHolder.Data.Contexts.Add(typeWithContent);
                    }
                }
            }
            return contextDataHolder;
        }
        #endregion
        #endregion

        /// <summary>
        /// Dictionary key for grouping similar messages. As a struct without its own equality, it
        /// compares all three fields.
        /// </summary>
        private struct ResultInfoKey
        {
            private Type _ResultType;
            private SeverityEnum _Severity;
            private string _SourceKey;
            public Type GetContentType()
            {
                return _ResultType;
            }
            public void SetContentType(Type resultType)
            {
                this._ResultType = resultType;
            }
            public SeverityEnum GetSeverity()
            {
                return _Severity;
            }
            public void SetSeverity(SeverityEnum severity)
            {
                this._Severity = severity;
            }
            public string GetSourceKey()
            {
                return _SourceKey;
            }
            public void SetSourceKey(string sourceKey)
            {
                this._SourceKey = sourceKey;
            }
        }

        /// <summary>
        /// Stored as a value, so every change has to be written back into the dictionary. Its count
        /// is the number of messages allowed through for a key, which is separate from the
        /// Data.NumberOfInstances of the holder it points to.
        /// </summary>
        private struct ResultInfoCounter
        {
            private ActionDataResultInfoHolder _ActionDataResultInfoHolder;
            private int _NumberOfInstances;
            public ActionDataResultInfoHolder GetDataHolder()
            {
                return _ActionDataResultInfoHolder;
            }
            public void SetDataHolder(ActionDataResultInfoHolder actionDataResultInfoHolder)
            {
                this._ActionDataResultInfoHolder = actionDataResultInfoHolder;
            }
            public int GetCount()
            {
                return _NumberOfInstances;
            }
            public void SetCount(int numberOfInstances)
            {
                this._NumberOfInstances = numberOfInstances;
            }
        }
    }
}
