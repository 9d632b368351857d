using galvotor.OffSite.Objects.OffSite.Enums;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Session
{

    /// <summary>
    /// A container holding a specific ActionExecution context, to execute a given action.
    /// <para>
    /// Keeps the contracts separated by ActionId.
    /// </para>
    /// <para>
    /// Used for OffSiteSession.RememberActionExecutionContext and ExecuteActionById methods, in order to execute specific already setup .
    /// </para>
    /// </summary>
    public class ActionExecutionCommand
    {
        /// <summary>
        /// Used as the key that keeps commands apart; nothing here checks that it is non-null or
        /// unique.
        /// </summary>
        private string? _actionId;
        /// <summary>
        /// Null until assigned; the context's own list is created lazily on first read.
        /// </summary>
        private ActionExecutionContext? _actionExecutionContext;
        /// <summary>
        /// A value type, so it always holds a member and starts at the enum's default.
        /// </summary>
        private OffSiteSessionActionClassificationEnum _actionClassification;
        /// <summary>
        /// Keeps executioncontexts (multiple slecteted contracts) apart
        /// </summary>
        public string? ActionId { get => _actionId; set => _actionId = value; }
        /// <summary>
        /// Holder for subtask execution context for each subtask currently selected in the frontend. Keeps subtasks with different behaviour for each resource apart.
        /// </summary>
        public ActionExecutionContext? ActionExecutionContext { get => _actionExecutionContext; set => _actionExecutionContext = value; }
        /// <summary>
        /// General or local
        /// </summary>
        public OffSiteSessionActionClassificationEnum ActionClassification { get => _actionClassification; set => _actionClassification = value; }
    }
}
