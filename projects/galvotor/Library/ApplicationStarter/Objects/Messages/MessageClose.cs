/*
 * Close message that can carry a string result wrapper and a contract id. Its constructors always
 * set the Close type.
 */
using galvotor.Library.Wrappers;

namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public class MessageClose : BaseMessage
    {
        /// <summary>
        /// Chains to the other constructor with a null result, so Result stays null until someone
        /// sets it.
        /// </summary>
        public MessageClose() : this(null) { }

        public MessageClose(ResultWrapper<string> result)
        {
            MessageType = MessageTypeEnum.Close;
            Result = result;
        }

        private string _contractId;
        public string ContractId
        {
            get { return _contractId; }
            set { _contractId = value; }
        }

        private ResultWrapper<string> _result;
        public ResultWrapper<string> Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
