using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using galvotor.Library.Attributes;
using galvotor.Library.BaseObjects;
using galvotor.Library.ConfigItems;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.Storage.Sqlite.SelfContained;

namespace galvotor.OffSite.ServiceLayer.Session {
    public interface ISessionAction : IOffSiteSessionAction {
        IDatabaseSession DatabaseSession { get; set; }

        /// <summary>
        /// Checks the messages recorded for this step; a warning alone does not count as an error.
        /// </summary>
        Boolean HasError();
        Boolean HasWarning();

        List<IActionDataHolder> ActionDataHolders { get; set; }
        ActionExecutionContext ActionExecutionContext { get; set; }

        /// <summary>
        /// Registers a key for a context and ties it to the data holder it depends on; the overload
        /// taking hash, type description, content and indexed fields carries the full record.
        /// </summary>
        OffSiteActionDataKeyRegistration RegisterKey(string contextId, IActionDataHolder dependsOnActionData, string key);
        OffSiteActionDataKeyRegistration RegisterKeyWithContent(string contextId, IActionDataHolder dependsOnActionData, string key, string content);

        OffSiteActionDataKeyRegistration RegisterKey(string contextId, IActionDataHolder dependsOnActionData, string key, string hash, string typeDescription, string content,
            bool isDeleted, string indexedField1, string indexedField2, string indexedField3);

        /// <summary>
        /// When doNotRegister is true the item is created but not added to the registered items, so
        /// later key lookups and saves of this step will not see it unless it is registered another
        /// way.
        /// </summary>
        T CreateActionData<T>(string contextId, IActionDataHolder DependsOnActionDataHolder, bool doNotRegister = false) where T : IActionDataHolder;

        T CreateActionData<T>(string contextId, bool doNotRegister = false) where T : IActionDataHolder;

        T CreateActionData<T>(IActionDataHolder DependsOnActionDataHolder, bool doNotRegister = false) where T : IActionDataHolder;

        T CreateActionData<T>(bool doNotRegister = false) where T : IActionDataHolder;

        void Save();

        /// <summary>
        /// When recursive is true, the actions that the direct dependencies depend on are returned
        /// as well.
        /// </summary>
        LocalizableResultWrapper<List<ISessionAction>> GetDependsOnActions(string configItemContainerId, bool recursive);

        /// <summary>
        /// Up to three indexed fields can be given; overloads with fewer fields leave the rest
        /// unset, so a lookup on a missing field finds nothing through that field.
        /// </summary>
        OffSiteKeyRegistration AddUniqueKey(string key, string hash,
            string typeDescription, string content, string context);

        OffSiteKeyRegistration AddUniqueKey(string key, string indexedField1, string hash,
            string typeDescription, string content, string context);

        OffSiteKeyRegistration AddUniqueKey(string key, string indexedField1, string indexedField2, string hash,
            string typeDescription, string content, string context);

        OffSiteKeyRegistration AddUniqueKey(string key, string indexedField1, string indexedField2, string indexedField3, string hash,
            string typeDescription, string content, string context);

        /// <summary>
        /// BeginTransaction should be matched by exactly one CommitTransaction or
        /// RollBackTransaction before the next step starts, so that keys and items written between
        /// them stand or fall together.
        /// </summary>
        void BeginTransaction();
        void CommitTransaction();
        /// <summary>
        /// WriteToStateDescription adds text without a line break; WriteLineToStateDescription also
        /// ends the line.
        /// </summary>
        void WriteToStateDescription(string value);
        void WriteLineToStateDescription(string value);

        void RollBackTransaction();

        /// <summary>
        /// Returns a deferred query over keys filtered by context and type id; it runs only when
        /// enumerated, so it should be used while the database session is still open.
        /// </summary>
        IQueryable<OffSiteKeyRegistration> GetKeys(string context, string typeId);

        /// <summary>
        /// The message is tied to a data holder so that it can be shown against that item.
        /// </summary>
        void AddCustomValidation(string key, galvotor.Library.Language.Objects.ILocalizedString message,
            SeverityEnum severity, IActionDataHolder referenceDataHolder);

        /// <summary>
        /// Handle wrapper result.
        /// </summary>
        /// <remarks>
        /// Wrapper must be or inherit from the <see cref="ResultInfoWrapper{T}"/>.
        /// There is no context attached and you will have to make sure you have already prepared the attached results, like creating messages.
        /// </remarks>
        void HandleResultInfoWithoutParentAndContext(BaseResultInfoWrapper resultInfoWrapper);

        /// <summary>
        /// Handle wrapper result.
        /// </summary>
        /// <remarks>
        /// Wrapper must be or inherit from the <see cref="ResultInfoWrapper{T}"/>.
        /// </remarks>
        void HandleResultInfoWithoutContext(BaseResultInfoWrapper resultInfoWrapper, IActionDataHolder referenceDataHolder);

        /// <summary>
        /// Handle wrapper result.
        /// </summary>
        /// <remarks>
        /// Wrapper must be or inherit from the <see cref="ResultInfoWrapper{T}"/>.
        /// </remarks>
        void HandleResultInfoWithoutParent(BaseResultInfoWrapper resultInfoWrapper, List<object> sourceObjects);

        /// <summary>
        /// Handle wrapper result.
        /// </summary>
        /// <remarks>
        /// Wrapper must be or inherit from the <see cref="ResultInfoWrapper{T}"/>.
        /// </remarks>
        void HandleResultInfo(BaseResultInfoWrapper resultInfoWrapper, IActionDataHolder referenceDataHolder, List<object> sourceObjects);

        /// <summary>
        /// Handle wrapper result to single item.
        /// </summary>
        /// <remarks>
        /// Wrapper must be or inherit from the <see cref="ResultInfoWrapper{T}"/>.
        /// </remarks>
        void HandleResultInfoWithSingleObjectAsContext(object sourceObject, BaseResultInfoWrapper resultInfoWrapper,
            IActionDataHolder referenceDataHolder);

        /// <summary>
        /// Returns file list for content.
        /// </summary>
        /// <remarks>
        /// If a file list is not already registered at content, this method will return an empty list.
        /// Use <see cref="GetOrCreateFileList{T,X}"/> if content should be added.
        /// </remarks>
        ActionDataFileList<X> GetFileList<T, X>(
            Expression<Func<T, ActionDataFileList<X>>> fileListProperty)
            where X : ActionDataHolder<ActionDataFileClass>;

        /// <summary>
        /// Always Creates a new empty file list for content.
        /// </summary>
        /// <remarks>
        /// If a file list is not already registered at content, a new <see cref="ActionDataFileList{T}"/> will be created and returned.
        /// If a file list is already registered at content, all files of this list will be set null. The <see cref="ActionDataFileList{T}"/> will then be returned.
        /// </remarks>
        ActionDataFileList<X> CreateFileList<T, X>(
            Expression<Func<T, ActionDataFileList<X>>> fileListProperty)
            where X : ActionDataHolder<ActionDataFileClass>;

        /// <summary>
        /// Always returns a file list. Creates a new empty file list if content has none registered.
        /// </summary>
        /// <remarks>
        /// If a file list is not already registered at content, a new <see cref="ActionDataFileList{T}"/> will be created and returned.
        /// If a file list is already registered at content, this file list will be returned.
        /// </remarks>
        ActionDataFileList<X> GetOrCreateFileList<T, X>(
            Expression<Func<T, ActionDataFileList<X>>> fileListProperty)
            where X : ActionDataHolder<ActionDataFileClass>;

        /// <summary>
        /// Returns the separate local SQLite store kept for one file list; the same store is
        /// expected to appear in DropOutLists keyed by that list.
        /// </summary>
        SelfContainedDataBase GetOrCreateDropOutList(ActionDataHolder<ActionDataFileListContent> fileList);

        /// <summary>
        /// Adds one new file to the list picked by the property expression; the list itself is
        /// expected to exist, so GetOrCreateFileList is the way to make sure of that first.
        /// </summary>
        X CreateNewFile<T, X>(
            Expression<Func<T, ActionDataFileList<X>>> fileListProperty)
            where X : ActionDataHolder<ActionDataFileClass>;

        /// <summary>
        /// The expression selects the file list property on the content type T, so T must be the
        /// content that owns that list.
        /// </summary>
        IQueryable<X> GetFiles<T, X>(
            Expression<Func<T, ActionDataFileList<X>>> fileListProperty)
            where X : ActionDataHolder<ActionDataFileClass>;

        IQueryable<ActionDataHolder<ActionDataFileClass>> GetFiles(ActionDataHolder<ActionDataFileListContent> fileList);

        /// <summary>
        /// Maps each file list to its own local store; one entry per list, so a list used as a key
        /// more than once would share one store.
        /// </summary>
        Dictionary<ActionDataHolder<ActionDataFileListContent>, SelfContainedDataBase> DropOutLists { get; set; }
    }
}
