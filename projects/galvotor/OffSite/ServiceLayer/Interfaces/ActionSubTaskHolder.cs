using galvotor.Library.Export;
using galvotor.Library.Language.Objects;
using System;
using System.Collections.Generic;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// Used for RegisterActionSubTask in IoC. Holds basic info for the subtask action, like the profile type and filepath.
    /// <para>
    /// Also holds the method to call for file creation in which only the method needs to be called, without any parameters, as the other parameters are preset by this class.
    /// </para>
    /// <para>
    /// This class will automatically create a copy of the output file after execution and add it to the sessions historylist in the frontend.
    /// </para>
    /// </summary>
    public class ActionSubTaskHolder
    {
        /// <summary>
        /// All fields stay null or false until set through properties, because the constructor
        /// assigns nothing.
        /// </summary>
        private string? _contractProductId;
        private string? _actionSubTaskId;
        private ILocalizedString? _displayName;
        /// <summary>
        /// Null rather than empty until assigned; readers must handle null as well as a list of one
        /// or more types.
        /// </summary>
        private List<Type>? _profileObjectTypes;
        /// <summary>
        /// Null rather than empty until assigned, unlike the lazily created lists in
        /// SubTaskContext.
        /// </summary>
        private List<FileListWithType>? _fileList;
        /// <summary>
        /// Defaults to false, so no history entry is implied unless a caller sets it.
        /// </summary>
        private bool _hasHistory;
        /// <summary>
        /// Stored as a Type rather than an instance, so no object of it is created here.
        /// </summary>
        private Type? _actionType;

        /// <summary>
        /// Build an instance of this class.
        /// </summary>
        public ActionSubTaskHolder()
        {
        }
        /// <summary>
        /// For display when adding to session
        /// </summary>
        public string? ContractProductId { get => _contractProductId; set => _contractProductId = value; }
        /// <summary>
        /// Id used to find workflow on sessions side. (ContractProductId | ConfigItemId).
        /// <para>
        /// When using Dispose() the services may be disposed for the same string ID(functionally two subtasks for the same customer source,
        /// but may use different setup or result in different output) and this id is used to keep services separated.
        /// </para>
        /// </summary>
        public string? ActionSubTaskId { get => _actionSubTaskId; set => _actionSubTaskId = value; }
        /// <summary>
        /// Name of subtask in session list. Special localized string, as it needs to be available in different languages within offsite.
        /// </summary>
        public galvotor.Library.Language.Objects.ILocalizedString? DisplayName { get => _displayName; set => _displayName = value; }
        /// <summary>
        /// A list of profiles, in 1..n. I.e. if multiple profiles are needed for the resource used. 
        /// Example: API monitoring the state of a system using directory files, the empty v directory file and a custom controller document
        /// to get more info on errortypes encountered or the global state of the system.
        /// </summary>
        public List<Type>? ProfileObjectTypes { get => _profileObjectTypes; set => _profileObjectTypes = value; }
        /// <summary>
        /// A list of file types, that need to be automatically added to the history upon subtask execution.
        /// </summary>
        public List<FileListWithType>? FileList { get => _fileList; set => _fileList = value; }
        /// <summary>
        /// Creates a FileList List entry with empty FilePath (so the current version/copy) to be added to the history for a profile.
        /// </summary>
        public bool HasHistory { get => _hasHistory; set => _hasHistory = value; }
        /// <summary>
        /// A static type to call.
        /// </summary>
        public Type? ActionType { get => _actionType; set => _actionType = value; }
    }
}
