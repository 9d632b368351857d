/*
 * Base type for the message classes here. It carries only the message kind, and each subclass
 * constructor sets that kind for its own type.
 */
namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public class BaseMessage
    {
        private MessageTypeEnum _messageType;
        public MessageTypeEnum MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public BaseMessage() { }

        public BaseMessage(MessageTypeEnum messageType)
        {
            MessageType = messageType;
        }
    }
}
