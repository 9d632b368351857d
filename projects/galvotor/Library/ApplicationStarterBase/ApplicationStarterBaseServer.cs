/*
 * Runs the server end of a named-pipe channel. A pipe server is created and started under the
 * process id's name. Each received text is turned into a typed message through
 * MessageHandler.Deserialize and raised as one of three events, chosen by the message's exact
 * runtime type. SendToClient writes messages back as JSON on the same pipe. When the client
 * disconnects, the handlers are detached so no further input is dispatched, and Stop ends and
 * disposes the server.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.NamedPipeChannel;
using galvotor.Library.ApplicationStarterBase.Messages;
using galvotor.Library.Logging;

namespace galvotor.Library.ApplicationStarterBase
{
    public class ApplicationStarterBaseServer
    {
        private PipeServer _pipeServer; 

        /// <summary>
        /// Lazily caches the current process id. The constructor reads this property to name the
        /// pipe, so a value set afterwards changes only the property, not the pipe name.
        /// </summary>
        public int ServerProcessId
        {
            get
            {
                if(!_serverProcessId.HasValue)
                {
                    _serverProcessId = Process.GetCurrentProcess().Id;
                }
                return _serverProcessId.Value;
            }
            set
            {
                _serverProcessId = value;
            }
        }

        private int? _serverProcessId;

        public ApplicationStarterBaseServer()
        {
            // Example: a process with id 4321 serves a pipe named "4321".
            _pipeServer = new PipeServer(ServerProcessId.ToString(), PipeDirection.InOut);
            _pipeServer.MessageReceived += _pipeServer_MessageReceived;
            _pipeServer.PipeBrokenBecauseOfClientDisconnect += _pipeServer_PipeBrokenBecauseOfClientDisconnect;

            // Listening starts inside the constructor, that is, before a caller can attach any of
            // the three events.
            _pipeServer.Start(); 
            
        }
        /// <summary>
        /// Only unsubscribes; the server is neither stopped nor disposed here, and nothing restarts
        /// listening.
        /// </summary>
        private void _pipeServer_PipeBrokenBecauseOfClientDisconnect(object sender, EventArgs e)
        {
            _pipeServer.MessageReceived -= _pipeServer_MessageReceived;
            _pipeServer.PipeBrokenBecauseOfClientDisconnect -= _pipeServer_PipeBrokenBecauseOfClientDisconnect;              
        }

        /// <summary>
        /// Errors from stopping or disposing are swallowed, and the finally block disposes the
        /// server on every path.
        /// </summary>
        public void Stop()
        {
            try
            {
                _pipeServer.Stop();
                _pipeServer.Dispose();
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (_pipeServer != null)
                    _pipeServer.Dispose();
            }
        }

        #region "Pipeexchange"
        /// <summary>
        /// Does nothing when there is no server. SerializeObject writes the message's runtime type,
        /// so fields of subclasses such as MessageShow are sent too.
        /// </summary>
        public void SendToClient(BaseMessage message)
        {
            if((_pipeServer != null))
            {
                _pipeServer.Send(MessageHandler.Serialize<BaseMessage>(message));
            }
        }
        private void _pipeServer_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Null, empty or whitespace-only text is only logged and never dispatched.
            if (!String.IsNullOrEmpty(e.Message) && !String.IsNullOrEmpty(e.Message.Trim()))
            { 
                try
                {                    
                    Logger.Instance.Debug("Message received: " + e.Message);

                    dynamic typedMessage = MessageHandler.Deserialize(e.Message);
                    if(typedMessage != null)
                    {
                        Logger.Instance.Debug("Type is: " + ((object)typedMessage).GetType().AssemblyQualifiedName);
                        Type type = ((object)typedMessage).GetType();
                        // The comparison is by exact type, so a subclass of any of these message
                        // types would reach the final branch and throw.
                        if ( type == typeof(MessageContract))
                        {
                            // A contract or show message with no handler attached is dropped
                            // silently.
                            if (OnContractMessageReceived != null)
                                OnContractMessageReceived(sender, (MessageContract)typedMessage);
                        }
                        else if ( type == typeof(MessageClose))
                        {
                            // MessageClose and plain BaseMessages (Debug, Ready, ContractAccepted
                            // and any unmapped type) share OnControlMessageReceived, so its
                            // handler must tell them apart by cast or MessageType.
                            if (OnControlMessageReceived == null)
                                return;
                            OnControlMessageReceived(sender, (MessageClose)typedMessage);
                        }
                        else if (type == typeof(MessageShow))
                        {
                            if (OnShowMessageReceived != null)
                                OnShowMessageReceived(sender, (MessageShow)typedMessage);
                        }
                        else if (type == typeof(BaseMessage))
                        {
                            if (OnControlMessageReceived != null)
                                OnControlMessageReceived(sender, (BaseMessage)typedMessage);
                        }
                        else
                        {
                            Logger.Instance.Debug("wrong type: ");
                            throw new Exception(String.Format("Datatype cannot be parsed - don't find the right ApplicationStarterBase-Messagetype", e.Message));
                        }
                    }

                }
                catch(Exception ex)
                {
                    // Every failure, including Deserialize errors and exceptions thrown by event
                    // handlers, is logged with the raw text and then rethrown to the code that
                    // raised MessageReceived.
                    Logger.Instance.Error(String.Format("validateconnection on datahase contains an error: {0}", e.Message),ex);                               
                    throw;
                }
            }
            else
            {
                Logger.Instance.Debug("Message cannot be handled by starter " + e.Message);                    
            }
            
            
        }

        public event MessageShowHandler OnShowMessageReceived;
        public event MessageContractHandler OnContractMessageReceived;
        public event BaseMessageHandler OnControlMessageReceived;

        #endregion
    }
    
}
