/*
 * Plain data holder that ties a user id to a user group id and name on one WorkItemPlatformEnum
 * platform, together with seven independent boolean flags. No setter checks or links the flags, so
 * setting a prioritisation flag, for example, does not switch on CanSeeWorkItems; any such rule
 * must be kept by the code that fills the object.
 */
using galvotor.Library.Enums;
using System;

namespace galvotor.Library.BaseModels
{
    public class CustomUserGroupRole
    {
        /// <summary>
        /// If Platform is never set, it holds the enum's zero value.
        /// </summary>
        private WorkItemPlatformEnum _Platform;
        /// <summary>
        /// Unlike the nullable ids in CustomRole, these ids are plain Guids and default to
        /// Guid.Empty rather than null.
        /// </summary>
        private Guid _UserId;
        private Guid _UserGroupId;
        private string _UserGroupName;
        /// <summary>
        /// All flags start false because the fields have no initializers, so a freshly constructed
        /// instance grants nothing until a caller sets them.
        /// </summary>
        private bool _IsResource;
        private bool _CanSeeWorkItems;
        private bool _CanAssignToGroupWorkItems;
        private bool _CanAssignToResourceWorkItems;
        private bool _CanSetPrioUserGroupWorkItems;
        private bool _CanSetPrioPlatformWorkItems;
        private bool _CanSetPrioResourceWorkItems;

        public CustomUserGroupRole()
        {
        }
        public WorkItemPlatformEnum Platform
        {
            get { return _Platform; }
            set { _Platform = value; }
        }
        public Guid UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        public Guid UserGroupId
        {
            get { return _UserGroupId; }
            set { _UserGroupId = value; }
        }
        public string UserGroupName
        {
            get { return _UserGroupName; }
            set { _UserGroupName = value; }
        }
        public bool IsResource
        {
            get { return _IsResource; }
            set { _IsResource = value; }
        }
        public bool CanSeeWorkItems
        {
            get { return _CanSeeWorkItems; }
            set { _CanSeeWorkItems = value; }
        }
        public bool CanAssignToGroupWorkItems
        {
            get { return _CanAssignToGroupWorkItems; }
            set { _CanAssignToGroupWorkItems = value; }
        }
        public bool CanAssignToResourceWorkItems
        {
            get { return _CanAssignToResourceWorkItems; }
            set { _CanAssignToResourceWorkItems = value; }
        }
        public bool CanSetPrioUserGroupWorkItems
        {
            get { return _CanSetPrioUserGroupWorkItems; }
            set { _CanSetPrioUserGroupWorkItems = value; }
        }
        public bool CanSetPrioPlatformWorkItems
        {
            get { return _CanSetPrioPlatformWorkItems; }
            set { _CanSetPrioPlatformWorkItems = value; }
        }
        public bool CanSetPrioResourceWorkItems
        {
            get { return _CanSetPrioResourceWorkItems; }
            set { _CanSetPrioResourceWorkItems = value; }
        }

    }
}
