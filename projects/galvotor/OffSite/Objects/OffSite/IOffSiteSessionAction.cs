/*
 * Settable record of a session action: ids for the action, session and database session, a
 * classification, a state with its description, activity and deletion flags, five timestamps and a
 * string ActionExecutionContextContent. Session holds an OffSiteSession object next to the
 * SessionId string, and the interface itself does not tie the two together.
 */
using galvotor.Common.Objects.Account.Enums;
using galvotor.OffSite.Objects.OffSite.Enums;
using JetBrains.Annotations;
using System;

namespace galvotor.OffSite.Objects.OffSite
{
    [PublicAPI]
    public interface IOffSiteSessionAction
    {
        OffSiteSessionActionClassificationEnum ActionClassification { get; set; }
        string ActionId { get; set; }
        SessionActionStateEnum ActionState { get; set; }
        string ActionStateDescription { get; set; }
        string ActionType { get; set; }
        string DatabaseSessionId { get; set; }
        string Id { get; set; }
        bool IsActive { get; set; }
        bool IsDeleted { get; set; }
        DateTimeOffset LastActiveTime { get; set; }
        DateTimeOffset LocalTimeStamp { get; set; }
        DateTimeOffset ServerTimeStamp { get; set; }
        OffSiteSession Session { get; set; }
        string SessionId { get; set; }
        DateTimeOffset StartTime { get; set; }
        DateTimeOffset EndTime { get; set; }
        string ActionExecutionContextContent { get; set; }

    }
}
