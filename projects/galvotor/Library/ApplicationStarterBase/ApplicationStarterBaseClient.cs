/*
 * Connects as a client to a bidirectional named pipe whose name is the parent process id, and
 * sends and receives JSON-style text messages through MessageHandler. Each non-blank incoming
 * message is deserialized and routed, by its exact runtime type, to one of three events.
 * Unrecognized types and any handler failure are logged and rethrown to the pipe's event source.
 */
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.ApplicationStarterBase.Messages;
using galvotor.Library.Logging;
using galvotor.Library.NamedPipeChannel;
using Newtonsoft.Json;
using System;
using System.IO.Pipes;

namespace galvotor.Library.ApplicationStarterBase
{
    public class ApplicationStarterBaseClient
    {
        private int parentProcessId;
        private PipeClient pipeClient;

        public event MessageContractHandler OnContractMessageReceived;
        public event MessageShowHandler OnShowMessageReceived;
        public event BaseMessageHandler OnControlMessageReceived;

        public ApplicationStarterBaseClient(int parentApplicationProcessId)
        {
            ParentApplicationProcessId = parentApplicationProcessId;

            // The pipe name is the id's decimal text, so id 4242 gives the pipe "4242".
            pipeClient = new PipeClient(ParentApplicationProcessId.ToString(), PipeDirection.InOut);
            pipeClient.MessageReceived += OnMessageReceived;
            pipeClient.Connect(1000);
        }

        public int ParentApplicationProcessId { get => parentProcessId; set => parentProcessId = value; }

        public void Disconnect()
        {
            pipeClient.Dispose();
        }

        public void SendToServer(BaseMessage message)
        {
            if (pipeClient != null)
            {
                // Serialization always goes through the BaseMessage type parameter, whatever the
                // runtime subclass.
                pipeClient.Send(MessageHandler.Serialize<BaseMessage>(message));
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // The second check catches whitespace-only text: "  " passes the first test but trims
            // to empty.
            if (!string.IsNullOrEmpty(e.Message) && !string.IsNullOrEmpty(e.Message.Trim()))
            {
                Logger.Instance.Debug($"OnMessageReceived: {e.Message}");
                try
                {
                    Logger.Instance.Debug($"Got Message: {e.Message}");
                    dynamic message = MessageHandler.Deserialize(e.Message);

                    // A null deserialization result is skipped without logging or raising any
                    // event.
                    if (message != null)
                    {
                        Logger.Instance.Debug($"Type: {message.GetType().AssemblyQualifiedName}");

                        Type type = message.GetType();

                        // Matching compares exact types, so a subclass of a listed message type is
                        // not matched and reaches the throwing branch.
                        if (type == typeof(MessageContract))
                        {
                            OnContractMessageReceived?.Invoke(sender, (MessageContract)message);
                        }
                        else if (type == typeof(MessageClose))
                        {
                            // MessageClose and a plain BaseMessage share the control event, so its
                            // subscribers must inspect the runtime type themselves.
                            OnControlMessageReceived?.Invoke(sender, (MessageClose)message);
                        }
                        else if (type == typeof(MessageShow))
                        {
                            OnShowMessageReceived?.Invoke(sender, (MessageShow)message);
                        }
                        else if (type == typeof(BaseMessage))
                        {
                            OnControlMessageReceived?.Invoke(sender, (BaseMessage)message);
                        }
                        else
                        {
                            Logger.Instance.Debug("Comming message not recognized.");
                            // This throw lands in the catch below, which logs it and rethrows.
                            throw new Exception($"Message type {e.Message} not found.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error($"OnMessageReceived: {e.Message}", ex);
                    // Rethrowing passes the exception, including one thrown by a subscriber, back
                    // to the code that raised MessageReceived.
                    throw;
                }
            }
            else
            {
                Logger.Instance.Debug($"Got Empty Message: {e.Message}");
            }
        }
    }
}
