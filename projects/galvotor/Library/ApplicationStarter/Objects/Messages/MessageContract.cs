/*
 * Contract data message whose constructor tags it ContractData. It holds a flat set of id strings,
 * a token, a boolean flag, a user and nested start parameters. Every member is a plain read-write
 * property with no validation, so any string may be null.
 */
using galvotor.Library.Users;

namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public class MessageContract : BaseMessage
    {
        public MessageContract()
        {
            MessageType = MessageTypeEnum.ContractData;
        }

        private string _contractId;
        public string ContractId
        {
            get { return _contractId; }
            set { _contractId = value; }
        }

        private string _accountId;
        public string AccountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }

        private string _sessionId;
        public string SessionId
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }

        private string _taskId;
        public string TaskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }

        private string _workflowId;
        public string WorkflowId
        {
            get { return _workflowId; }
            set { _workflowId = value; }
        }

        /// <summary>
        /// Defaults to false unless a sender sets it.
        /// </summary>
        private bool _forceWorkflowExecution;
        public bool ForceWorkflowExecution
        {
            get { return _forceWorkflowExecution; }
            set { _forceWorkflowExecution = value; }
        }

        /// <summary>
        /// Created eagerly, like the start parameters below, so a new message already has non-null
        /// nested objects. Nothing stops a caller from replacing them with null through the
        /// setters.
        /// </summary>
        private User _user = new User();
        public User User
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _token;
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        private string _contractProductId;
        public string ContractProductId
        {
            get { return _contractProductId; }
            set { _contractProductId = value; }
        }

        /// <summary>
        /// Each new MessageContract creates its own instance, so two messages never share these
        /// parameters unless a caller assigns the same object to both.
        /// </summary>
        private ApplicationStarterParameters _applicationStarterParameters = new ApplicationStarterParameters();
        public ApplicationStarterParameters ApplicationStarterParameters
        {
            get { return _applicationStarterParameters; }
            set { _applicationStarterParameters = value; }
        }
    }
}
