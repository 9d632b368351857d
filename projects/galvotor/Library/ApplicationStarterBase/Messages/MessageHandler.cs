/*
 * Converts between pipe text and message objects in JSON. Deserialize reads the text once as a
 * BaseMessage to learn its MessageType, then reads it again as the subclass that type maps to.
 * Serialize writes any message with JsonConvert.
 */
using System;
using galvotor.Library.NamedPipeChannel;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using Newtonsoft.Json;

namespace galvotor.Library.ApplicationStarterBase.Messages
{
    public static class MessageHandler
    {
        public static BaseMessage Deserialize(String message)
        {
            if(message != null)
            {
                dynamic result = null;

                // The first pass keeps only the fields BaseMessage declares; subclass fields are
                // read by the second pass.
                var tempMessage = JsonConvert.DeserializeObject<BaseMessage>(message);

                switch(tempMessage.MessageType)
                {
                    case MessageTypeEnum.Debug:
                    case MessageTypeEnum.Ready:
                    case MessageTypeEnum.ContractAccepted:
                        result = tempMessage;
                        break;
                    case MessageTypeEnum.Close:
                        result = JsonConvert.DeserializeObject<MessageClose>(message);
                        break;
                    // ContractData, the type a MessageContract is sent with; ContractAccepted and
                    // ContractDeny stay plain BaseMessages.
                    case MessageTypeEnum.ContractData:
                        result = JsonConvert.DeserializeObject<MessageContract>(message);
                        break;
                    case MessageTypeEnum.Show:
                        result = JsonConvert.DeserializeObject<MessageShow>(message);
                        break;
                    // Any other type comes back as a plain BaseMessage, and fields beyond
                    // BaseMessage's are dropped.
                    default:
                        result = tempMessage;
                        break;
                }

                return result;
            }
            // A null input gives null, which the server's dispatch then skips.
            return null;
        }

        public static String Serialize<T>(T message) where T : BaseMessage
        {            
           // SerializeObject writes the runtime type, so subclass fields are included even though
           // T is BaseMessage.
           return JsonConvert.SerializeObject(message);
        }  
    }
}
