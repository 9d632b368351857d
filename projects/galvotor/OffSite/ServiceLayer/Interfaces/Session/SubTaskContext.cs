using galvotor.Common.Objects.Profile;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.OffSite.Enums;
using System.Collections.Generic;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Session
{
    /// <summary>
    /// An ActionSubTaskId along with a profile, for execution and use in disk cache of file handling history.
    /// </summary>
    public class SubTaskContext
    {
        /// <summary>
        /// Meant to match ActionSubTaskId in ActionSubTaskHolder; nothing here enforces that.
        /// </summary>
        private string? _actionSubTaskId;
        private List<ProfileWrapper>? _profiles;
        /// <summary>
        /// Defaults to false, so no history is created unless a caller sets it.
        /// </summary>
        private bool _createAndRegisterHistory;
        private List<ActionDataHolder<ActionDataFileListContent>>? _historyHandledForFileList;

        /// <summary>
        /// Build an instance of this class.
        /// </summary>
        public SubTaskContext()
            {
            }

            /// <summary>
            /// Identificates the current running subtask, as the offsite may have more than one source selected. Identical with ActionSubTaskId in ActionSubTaskHolders.
            /// </summary>
            public string? ActionSubTaskId { get => _actionSubTaskId; set => _actionSubTaskId = value; }

            /// <summary>
            /// Profile(a) used for this subtask. There may be more, since a profile always is per system per task per action, and an action may consist of multiple subtasks which need different profile.
            /// </summary>
            public List<ProfileWrapper> Profiles
            {
                // Never returns null: a missing list is replaced with an empty one on read,
                // including after null was assigned.
                get => _profiles ??= new List<ProfileWrapper>();
                set => _profiles = value;
            }

            /// <summary>
            /// This div. file should save to disk cache and add to frontend view after executing the action. Identical with ActionSubTaskId in ActionSubTaskHolders.
            /// </summary>
            public bool CreateAndRegisterHistory { get => _createAndRegisterHistory; set => _createAndRegisterHistory = value; }

            /// <summary>
            /// A list of the current histories handled from saving local session to offsite responding service, typically these file types are handled for enumerations. 
            /// Keep the current setup for files after invoking RegisterDataAfterActionExecution.
            /// </summary>
            public List<ActionDataHolder<ActionDataFileListContent>> HistoryHandledForFileList
            {
                // Same rule as Profiles: reading it creates and keeps an empty list, so later adds
                // persist.
                get => _historyHandledForFileList ??= new List<ActionDataHolder<ActionDataFileListContent>>();
                set => _historyHandledForFileList = value;
            }
    }
}
