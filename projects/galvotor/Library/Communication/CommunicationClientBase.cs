/*
 * Sends CommunicationMessage requests over a SignalR client or, when none is set, an HttpClient,
 * and turns the asynchronous replies back into awaited results. Each outgoing request is
 * registered in _MessageHolder under its Id together with a zero-count semaphore. The caller then
 * blocks on that semaphore until a receive handler finds the matching entry, stores the typed
 * Response and releases it. Incoming traffic enters through the protected Raise* methods. Most of
 * these move onto the thread pool and fire internal events that the constructor wires to private
 * handlers, and replies with no pending request go to public events instead. Relayed messages use
 * a second dictionary keyed by a fresh Guid, and Dispose releases every pending semaphore.
 */
using galvotor.Library.Converters;
using galvotor.Library.Filesystem;
using galvotor.Library.Generics;
using galvotor.Library.Messages;
using galvotor.Library.ResultMessages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using galvotor.Library.Interfaces;
using galvotor.Library.Constants;
using galvotor.Library.Communication.Interfaces;

namespace galvotor.Library.Communication
{
    /// <summary>
    /// Subclasses feed received data in through the protected Raise* methods. The handlers behind
    /// those methods, together with Dispose, are the only code here that releases a waiting
    /// request.
    /// </summary>
    public abstract class CommunicationClientBase : ICommunicationClientBase, IDisposable
    {

        /// <summary>
        /// Pairs a wait handle with what the waiter needs back. The three-argument constructor
        /// serves direct requests and records the wrapper type the reply must be converted to. The
        /// two-argument constructor serves relays and records the client the relay came from.
        /// Response or ResponseStringForRelayedMessages is written by a receiving thread before
        /// Semaphore.Release, and the waiter reads it only after its wait returns.
        /// </summary>
        public class SemaphoreMessageBase
        {
            private Semaphore _Semaphore;
            private CommunicationMessage _Message;
            private IResultMessageWrapperBase _Response;
            private string _ResponseStringForRelayedMessages;
            private Guid _ClientIdForRelayedMessages;
            private Type _Type;
            /// <summary>
            /// Set only for relays, and passed unchanged to OnRelayedMessageReceived subscribers.
            /// </summary>
            private Guid? _OriginalRequestRelayId = null;

            public SemaphoreMessageBase(Semaphore semaphore, CommunicationMessage message, Type type)
            {
                Semaphore = semaphore;
                Message = message;
                Type = type;
            }

            public SemaphoreMessageBase(Semaphore semaphore, Guid clientIdForRelayedMessages)
            {
                Semaphore = semaphore;
                ClientIdForRelayedMessages = clientIdForRelayedMessages;
            }

            public Semaphore Semaphore { get => _Semaphore; set => _Semaphore = value; }
            public CommunicationMessage Message { get => _Message; set => _Message = value; }
            public IResultMessageWrapperBase Response { get => _Response; set => _Response = value; }
            public string ResponseStringForRelayedMessages { get => _ResponseStringForRelayedMessages; set => _ResponseStringForRelayedMessages = value; }
            public Guid ClientIdForRelayedMessages { get => _ClientIdForRelayedMessages; set => _ClientIdForRelayedMessages = value; }
            public Type Type { get => _Type; set => _Type = value; }
            public Guid? OriginalRequestRelayId { get => _OriginalRequestRelayId; set => _OriginalRequestRelayId = value; }
        }

        /// <summary>
        /// Backing delegates for the public connection events. The accessors below swap them
        /// atomically instead of taking a lock.
        /// </summary>
        private EventHandler _ConnectionClosed;
        private EventHandler _ConnectSucces;
        private EventHandler _ConnectFailure;

        private string _Url;
        private IMessageHandler _MessageHandler;
        private HttpClient _HttpClient;
        private SignalRClient _SignalRClient;
        /// <summary>
        /// Filled lazily by GetGenericJsonConverterDeserializeObjectMethod. Because it is static,
        /// one lookup serves every instance.
        /// </summary>
        private static MethodInfo _GenericJsonConverterDeserializeObjectMethodInfo;
        /// <summary>
        /// Pending direct requests keyed by CommunicationMessage.Id. An entry lives from just
        /// before the send until the waiter's finally block removes it.
        /// </summary>
        protected ConcurrentDictionary<string, SemaphoreMessageBase> _MessageHolder = new ConcurrentDictionary<string, SemaphoreMessageBase>();
        /// <summary>
        /// Pending relays keyed by the Guid that Relay generates. This class removes entries here
        /// only in Dispose.
        /// </summary>
        protected ConcurrentDictionary<Guid, SemaphoreMessageBase> _MessageHolderForRelayedMessages = new ConcurrentDictionary<Guid, SemaphoreMessageBase>();

        /// <summary>
        /// Wires the four private handlers to the internal events, so each Raise* call that fires
        /// one of them reaches this class's own dispatch logic. Dispose unsubscribes the same four.
        /// </summary>
        public CommunicationClientBase()
        {
            InternalOnMessageReceived += CommunicationClientBase_InternalOnMessageReceived;
            InternalOnFileReceived += CommunicationClientBase_InternalOnFileReceived;
            InternalOnSystemMessageReceived += CommunicationClientBase_InternalOnSystemMessageReceived;
            InternalOnExecuteOnClientMessageReceived += CommunicationClientBase_InternalOnExecuteOnClientMessageReceived;
        }

        /// <summary>
        /// Lock-free subscription: read the current delegate, build a combined copy, and publish it
        /// with CompareExchange only if the field still holds what was read. If another thread
        /// subscribed in between, the exchange returns that newer value and the loop retries with
        /// it, so no handler is lost. Combining with a null field yields just the new handler.
        /// Every other event in this class uses the same loop.
        /// </summary>
        public event EventHandler ConnectionClosed
        {
            add
            {
                EventHandler signalEventHandler;
                EventHandler exchangedSignalEventHandler = _ConnectionClosed;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    EventHandler updatedEventHandler = (EventHandler)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ConnectionClosed, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            // Same retry loop using Delegate.Remove. Removing a handler that was never added
            // leaves the list as it was, and removing the last one sets the field to null.
            remove
            {
                EventHandler signalEventHandler;
                EventHandler exchangedSignalEventHandler = _ConnectionClosed;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    EventHandler updatedEventHandler = (EventHandler)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ConnectionClosed, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }
        /// <summary>
        /// Raised synchronously by OnConnectSucces on the caller's thread.
        /// </summary>
        public event EventHandler ConnectSucces
        {
            add
            {
                EventHandler signalEventHandler;
                EventHandler exchangedSignalEventHandler = _ConnectSucces;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    EventHandler updatedEventHandler = (EventHandler)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ConnectSucces, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                EventHandler signalEventHandler;
                EventHandler exchangedSignalEventHandler = _ConnectSucces;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    EventHandler updatedEventHandler = (EventHandler)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ConnectSucces, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }
        /// <summary>
        /// Raised synchronously by OnConnectFailure on the caller's thread.
        /// </summary>
        public event EventHandler ConnectFailure
        {
            add
            {
                EventHandler signalEventHandler;
                EventHandler exchangedSignalEventHandler = _ConnectFailure;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    EventHandler updatedEventHandler = (EventHandler)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ConnectFailure, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                EventHandler signalEventHandler;
                EventHandler exchangedSignalEventHandler = _ConnectFailure;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    EventHandler updatedEventHandler = (EventHandler)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ConnectFailure, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }

        public string Url { get => _Url; set => _Url = value; }
        public IMessageHandler MessageHandler { get => _MessageHandler; set => _MessageHandler = value; }
        /// <summary>
        /// InternalGetResultMessageWrapperAsync uses this only when SignalRClient is null, while
        /// GetLocation checks it before SignalRClient.
        /// </summary>
        public HttpClient HttpClient { get => _HttpClient; set => _HttpClient = value; }
        /// <summary>
        /// Preferred transport for sending. It is also the only one used for file upload, file
        /// retrieval, relays and execute-on-client responses.
        /// </summary>
        public SignalRClient SignalRClient { get => _SignalRClient; set => _SignalRClient = value; }

        /// <summary>
        /// Handlers run on a thread-pool task, so the caller returns at once and handler exceptions
        /// do not propagate back to it.
        /// </summary>
        protected void OnConnectionClosed(object sender, EventArgs e)
        {
            Task.Run(() =>
            {
                _ConnectionClosed?.Invoke(sender, e);

            });
        }
        /// <summary>
        /// Unlike OnConnectionClosed, handlers run inline, so the caller waits for them and sees
        /// their exceptions.
        /// </summary>
        protected void OnConnectSucces(object sender, EventArgs e)
        {
            _ConnectSucces?.Invoke(sender, e);
        }

        protected void OnConnectFailure(object sender, EventArgs e)
        {
            _ConnectFailure?.Invoke(sender, e);
        }

        /// <summary>
        /// Resolves a pending request when a file notification arrives. It builds an empty
        /// ResultMessageWrapper&lt;object&gt; and looks up _MessageHolder using that wrapper's
        /// RequestId. On a match, the wrapper is stored as Response before the waiter is released.
        /// </summary>
        private void CommunicationClientBase_InternalOnFileReceived(Guid fileId, bool doNotRelay, ChannelReader<dtoFileChunkHolder> stream)
        {
            IResultMessageWrapperBase message = new ResultMessageWrapper<object>();

            if (_MessageHolder.TryGetValue(message.RequestId, out SemaphoreMessageBase semaphoreObject))
            {
                MethodInfo genericMethodInfo = GetGenericJsonConverterDeserializeObjectMethod();
                genericMethodInfo = genericMethodInfo.MakeGenericMethod(new Type[] { semaphoreObject.Type });

                // Same conversion as in the message handler. The waiter casts Response to its own
                // type, so a failed wrapper is first rebuilt as an instance of the stored Type,
                // with its fields flat-copied and its lists shared by reference.
                if (!message.IsSuccessful)
                {
                    IResultMessageWrapperBase copyOfMessage = message;
                    message = (IResultMessageWrapperBase)Activator.CreateInstance(semaphoreObject.Type);
                    CopyFunctions.FlatObjectCopy(message, copyOfMessage, CopyFunctions.ListCopyMethod.copyListRef);
                }

                semaphoreObject.Response = message;
                semaphoreObject.Semaphore.Release();

            }
        }

        /// <summary>
        /// Finds the JsonConverter generic DeserializeObject overload that takes exactly one string
        /// parameter, and caches it on first use. There is no lock, so two threads may both search
        /// on first use; each finds the same overload. Returns null when no overload matches.
        /// </summary>
        private static MethodInfo GetGenericJsonConverterDeserializeObjectMethod()
        {
            if (_GenericJsonConverterDeserializeObjectMethodInfo == null)
            {
                _GenericJsonConverterDeserializeObjectMethodInfo = typeof(JsonConverter).GetMethods().Where(m => m.Name == "DeserializeObject" &&
                   m.IsGenericMethod && m.GetParameters().Length == 1 && m.GetParameters().First().ParameterType == typeof(string)).FirstOrDefault();
            }

            return _GenericJsonConverterDeserializeObjectMethodInfo;
        }

        #region InternalEvents

        /// <summary>
        /// Backing fields for the internal and public message events, all updated through the
        /// CompareExchange accessors.
        /// </summary>
        private InternalMessageReceived _InternalMessageReceived;
        private InternalSystemMessageReceived _InternalSystemMessageReceived;
        private InternalExecuteOnClientMessageReceived _InternalExecuteOnClientMessageReceived;
        private MessageReceived _MessageReceived;
        private SystemMessageReceived _SystemMessageReceived;
        private ExecuteOnClientMessageReceived _ExecuteOnClientMessageReceived;
        private RelayedMessageReceived _RelayedMessageReceived;
        private InternalFileReceived _InternalFileReceived;

        #region public Events

        /// <summary>
        /// Delivers a reply that matched no pending request, already deserialized as
        /// ResultMessageWrapper&lt;object&gt;.
        /// </summary>
        public delegate void MessageReceived(string sender, IResultMessageWrapperBase message, EventArgs e);
        public delegate void SystemMessageReceived(string sender, SystemMessageHolder message, EventArgs e);

        public delegate void ExecuteOnClientMessageReceived(string messageString, Guid requestId, EventArgs e);

        /// <summary>
        /// toClientId carries the ClientIdForRelayedMessages recorded by Relay, and
        /// originalRequestRelayId carries the value passed to Relay.
        /// </summary>
        public delegate void RelayedMessageReceived(string sender, string messageString, Guid toClientId, Guid requestId, Guid? originalRequestRelayId, Guid? relayedClientId, EventArgs e);

        #endregion
        #region internal Events

        /// <summary>
        /// Raw form fed to the private handler. When errorString is non-blank, it is added to the
        /// parsed wrapper as an error message.
        /// </summary>
        public delegate void InternalMessageReceived(string sender, string messageString, string errorString, EventArgs e);
        public delegate void InternalSystemMessageReceived(string sender, string messageString, EventArgs e);

        public delegate void InternalExecuteOnClientMessageReceived(string messageString, Guid requestId, EventArgs e);
        public delegate void InternalFileReceived(Guid fileId, bool doNotRelay, ChannelReader<dtoFileChunkHolder> stream);
        protected event InternalMessageReceived InternalOnMessageReceived
        {
            add
            {
                InternalMessageReceived signalEventHandler;
                InternalMessageReceived exchangedSignalEventHandler = _InternalMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalMessageReceived updatedEventHandler = (InternalMessageReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                InternalMessageReceived signalEventHandler;
                InternalMessageReceived exchangedSignalEventHandler = _InternalMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalMessageReceived updatedEventHandler = (InternalMessageReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }
        protected event InternalSystemMessageReceived InternalOnSystemMessageReceived
        {
            add
            {
                InternalSystemMessageReceived signalEventHandler;
                InternalSystemMessageReceived exchangedSignalEventHandler = _InternalSystemMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalSystemMessageReceived updatedEventHandler = (InternalSystemMessageReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalSystemMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                InternalSystemMessageReceived signalEventHandler;
                InternalSystemMessageReceived exchangedSignalEventHandler = _InternalSystemMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalSystemMessageReceived updatedEventHandler = (InternalSystemMessageReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalSystemMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }
        protected event InternalExecuteOnClientMessageReceived InternalOnExecuteOnClientMessageReceived
        {
            add
            {
                InternalExecuteOnClientMessageReceived signalEventHandler;
                InternalExecuteOnClientMessageReceived exchangedSignalEventHandler = _InternalExecuteOnClientMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalExecuteOnClientMessageReceived updatedEventHandler = (InternalExecuteOnClientMessageReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalExecuteOnClientMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                InternalExecuteOnClientMessageReceived signalEventHandler;
                InternalExecuteOnClientMessageReceived exchangedSignalEventHandler = _InternalExecuteOnClientMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalExecuteOnClientMessageReceived updatedEventHandler = (InternalExecuteOnClientMessageReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalExecuteOnClientMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }
        #endregion

        /// <summary>
        /// Fires only for replies whose RequestId is not in _MessageHolder. Matched replies go to
        /// the waiting Send instead.
        /// </summary>
        public event MessageReceived OnMessageReceived
        {
            add
            {
                MessageReceived signalEventHandler;
                MessageReceived exchangedSignalEventHandler = _MessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    MessageReceived updatedEventHandler = (MessageReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _MessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                MessageReceived signalEventHandler;
                MessageReceived exchangedSignalEventHandler = _MessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    MessageReceived updatedEventHandler = (MessageReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _MessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }

        /// <summary>
        /// Fires on a thread-pool thread after the message string has been deserialized.
        /// </summary>
        public event SystemMessageReceived OnSystemMessageReceived
        {
            add
            {
                SystemMessageReceived signalEventHandler;
                SystemMessageReceived exchangedSignalEventHandler = _SystemMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    SystemMessageReceived updatedEventHandler = (SystemMessageReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _SystemMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                SystemMessageReceived signalEventHandler;
                SystemMessageReceived exchangedSignalEventHandler = _SystemMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    SystemMessageReceived updatedEventHandler = (SystemMessageReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _SystemMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }

        /// <summary>
        /// Fires after the message has been executed and, over SignalR, answered. It also fires
        /// when the message string could not be resolved.
        /// </summary>
        public event ExecuteOnClientMessageReceived OnExecuteOnClientMessageReceived
        {
            add
            {
                ExecuteOnClientMessageReceived signalEventHandler;
                ExecuteOnClientMessageReceived exchangedSignalEventHandler = _ExecuteOnClientMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    ExecuteOnClientMessageReceived updatedEventHandler = (ExecuteOnClientMessageReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ExecuteOnClientMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                ExecuteOnClientMessageReceived signalEventHandler;
                ExecuteOnClientMessageReceived exchangedSignalEventHandler = _ExecuteOnClientMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    ExecuteOnClientMessageReceived updatedEventHandler = (ExecuteOnClientMessageReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _ExecuteOnClientMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }

        /// <summary>
        /// Fires synchronously inside RaiseOnRelayedMessageReceived, before the Relay waiter is
        /// released.
        /// </summary>
        public event RelayedMessageReceived OnRelayedMessageReceived
        {
            add
            {
                RelayedMessageReceived signalEventHandler;
                RelayedMessageReceived exchangedSignalEventHandler = _RelayedMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    RelayedMessageReceived updatedEventHandler = (RelayedMessageReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _RelayedMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                RelayedMessageReceived signalEventHandler;
                RelayedMessageReceived exchangedSignalEventHandler = _RelayedMessageReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    RelayedMessageReceived updatedEventHandler = (RelayedMessageReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _RelayedMessageReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }

        /// <summary>
        /// Fed by RaiseOnFileReceived on a thread-pool task. The constructor subscribes the private
        /// file handler to it.
        /// </summary>
        public event InternalFileReceived InternalOnFileReceived
        {
            add
            {
                InternalFileReceived signalEventHandler;
                InternalFileReceived exchangedSignalEventHandler = _InternalFileReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalFileReceived updatedEventHandler = (InternalFileReceived)Delegate.Combine(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalFileReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
            remove
            {
                InternalFileReceived signalEventHandler;
                InternalFileReceived exchangedSignalEventHandler = _InternalFileReceived;

                do
                {
                    signalEventHandler = exchangedSignalEventHandler;
                    InternalFileReceived updatedEventHandler = (InternalFileReceived)Delegate.Remove(signalEventHandler, value);
                    exchangedSignalEventHandler = System.Threading.Interlocked
                                            .CompareExchange(ref _InternalFileReceived, updatedEventHandler, signalEventHandler);
                } while (exchangedSignalEventHandler != signalEventHandler);
            }
        }

        #endregion

        /// <summary>
        /// Queues the internal message event on the thread pool, so callers such as the HTTP send
        /// path do not run the reply handling themselves. The final result type comes from the
        /// pending request's stored Type, not from T.
        /// </summary>
        protected void RaiseOnMessageReceived<T>(string sender, string messageString, string errorString) where T : IResultMessageWrapperBase, new()
        {
            Task.Run(() =>
            {
                _InternalMessageReceived?.Invoke(sender, messageString, errorString, new EventArgs());

            });
        }

        /// <summary>
        /// Runs synchronously, and unknown request ids are ignored. For a known id it stores the
        /// reply text and raises the public event with the relay's recorded client and original
        /// relay id. Only then does it release the semaphore, so the Relay task completes after
        /// subscribers have returned.
        /// </summary>
        protected void RaiseOnRelayedMessageReceived(string sender, string messageString, Guid requestId, Guid? relayedClientId = null)
        {
            if (_MessageHolderForRelayedMessages.TryGetValue(requestId, out SemaphoreMessageBase semaphoreObject))
            {
                semaphoreObject.ResponseStringForRelayedMessages = messageString;

                _RelayedMessageReceived?.Invoke(sender, messageString, semaphoreObject.ClientIdForRelayedMessages, requestId, semaphoreObject.OriginalRequestRelayId, relayedClientId, new EventArgs());

                semaphoreObject.Semaphore.Release();
            }
        }

        /// <summary>
        /// Queues the file event onto the thread pool. Handlers receive the channel reader as is
        /// and consume it themselves.
        /// </summary>
        protected void RaiseOnFileReceived(Guid fileId, bool doNotRelay, ChannelReader<dtoFileChunkHolder> stream)
        {
            Task.Run(() =>
            {
                _InternalFileReceived?.Invoke(fileId, doNotRelay, stream);
            });
        }
        /// <summary>
        /// As in RaiseOnMessageReceived, T plays no part here; the handler always deserializes to
        /// SystemMessageHolder.
        /// </summary>
        protected void RaiseOnSystemMessageReceived<T>(string sender, string messageString) where T : SystemMessageHolder, new()
        {
            Task.Run(() =>
            {
                _InternalSystemMessageReceived?.Invoke(sender, messageString, new EventArgs());

            });
        }

        /// <summary>
        /// Queues execution onto the thread pool, so the receiving side is not held up while the
        /// message runs.
        /// </summary>
        protected void RaiseOnExecuteOnClientMessageReceived(string messageString, Guid requestId)
        {
            Task.Run(() =>
            {
                _InternalExecuteOnClientMessageReceived?.Invoke(messageString, requestId, new EventArgs());

            });
        }

        /// <summary>
        /// A null or whitespace string yields a default SystemMessageHolder instead of a
        /// deserialization attempt.
        /// </summary>
        private void CommunicationClientBase_InternalOnSystemMessageReceived(string sender, string messageString, EventArgs e)
        {
            SystemMessageHolder message = new SystemMessageHolder();

            if (!string.IsNullOrWhiteSpace(messageString))
            {
                message = JsonConverter.DeserializeObject<SystemMessageHolder>(messageString);
            }

            // Called on the thread-pool thread running this handler, before subscribers run on
            // that same thread.
            StaticThreadHelper.SetClientIsInternal(true);
            _SystemMessageReceived?.Invoke(sender, message, e);
        }

        /// <summary>
        /// Resolves the string through MessageHandler.Resolver, so MessageHandler must be set
        /// before such a message arrives. A null result skips execution and sends no response, but
        /// subscribers are still notified.
        /// </summary>
        private void CommunicationClientBase_InternalOnExecuteOnClientMessageReceived(string messageString, Guid requestId, EventArgs e)
        {
            CommunicationMessage message = MessageHandler.Resolver.ResolveStringToMessage(messageString);

            if (message != null)
            {
                StaticThreadHelper.SetClientIsInternal(true);
                // The result is sent back under the same requestId so the remote side can match
                // it. When only an HttpClient is configured, no response is sent.
                string serializedMessage = MessageHandler.ExecuteMessage(message, null);

                if (this.SignalRClient != null)
                {
                    SignalRClient.SendResponseToExecuteOnClient(serializedMessage, requestId);
                }
            }

            _ExecuteOnClientMessageReceived?.Invoke(messageString, requestId, e);
        }

        /// <summary>
        /// Forwards an already serialized message through SignalRClient and returns a task. The
        /// task ends when RaiseOnRelayedMessageReceived reports the reply for the generated request
        /// id, or when Dispose releases it. The reply text is not returned by the task; callers
        /// receive it through OnRelayedMessageReceived.
        /// </summary>
        public Task Relay(string message, Guid fromClientId, Guid? originalRequestRelayId)
        {
            // Initial count 0 and maximum 1, so the wait blocks until a single Release.
            Semaphore semaphore = new Semaphore(0, 1);
            Guid requestId = new Guid();
            requestId = Guid.NewGuid();

            SemaphoreMessageBase semaphoreMessageBase = new SemaphoreMessageBase(semaphore, fromClientId);
            semaphoreMessageBase.OriginalRequestRelayId = originalRequestRelayId;
            // Registered before RelayMessage is called, so a reply that arrives quickly still
            // finds its entry.
            _MessageHolderForRelayedMessages.TryAdd(requestId, semaphoreMessageBase);

            SignalRClient.RelayMessage(message, requestId, fromClientId);

            // The wait polls in one-second slices and simply loops on each timeout, so the task
            // has no overall time limit. A Task built with its constructor does not run until
            // Start is called.
            Task threadedWait = new Task(() =>
            {
                while (!semaphore.WaitOne(1000))
                {

                }
            });
            threadedWait.Start();

            return threadedWait;
        }
        public Task<ResultMessageWrapper> SendAsync(CommunicationMessage messageBase, bool doNotRelay = false)
        {
            return this.GetResultMessageWrapperAsync<ResultMessageWrapper>(messageBase, doNotRelay);
        }

        /// <summary>
        /// Blocks the calling thread on the async path. Errors are not thrown but returned inside
        /// the wrapper, because GetResultMessageWrapperAsync catches them.
        /// </summary>
        public ResultMessageWrapper Send(CommunicationMessage messageBase, bool doNotRelay = false)
        {
            return SendAsync(messageBase, doNotRelay).Result;
        }

        /// <summary>
        /// The reply is deserialized to ResultMessageWrapper&lt;T&gt;, so T is the payload type.
        /// </summary>
        public ResultMessageWrapper<T> Send<T>(CommunicationMessage messageBase, bool doNotRelay = false)
        {
            return this.SendAsync<T>(messageBase, doNotRelay).Result;
        }

        public Task<ResultMessageWrapper<T>> SendAsync<T>(CommunicationMessage messageBase, bool doNotRelay = false)
        {
            return this.GetResultMessageWrapperAsync<ResultMessageWrapper<T>>(messageBase, doNotRelay);
        }

        /// <summary>
        /// Always passes true, so the call waits for the response.
        /// </summary>
        private async Task<T> GetResultMessageWrapperAsync<T>(CommunicationMessage messageBase, bool doNotRelay) where T : IResultMessageWrapperBase, new()
        {
            return await GetResultMessageWrapperAsync<T>(messageBase, doNotRelay, true);
        }

        /// <summary>
        /// Registers the request, sends it, uploads any attached streams, then blocks until a
        /// receive handler stores Response and releases the semaphore. messageBase.Id must be
        /// unique among pending requests, because TryAdd keeps any existing entry with the same
        /// key. An exception from sending or uploading is added to a fresh T as a system error and
        /// returned rather than thrown. The finally block removes the entry on every path.
        /// </summary>
        private async Task<T> GetResultMessageWrapperAsync<T>(CommunicationMessage messageBase, bool doNotRelay, bool waitForResponse) where T : IResultMessageWrapperBase, new()
        {
            string requestId = messageBase.Id;
            Semaphore semaphore = new Semaphore(0, 1);

            SemaphoreMessageBase semaphoreMessageBase = new SemaphoreMessageBase(semaphore, messageBase, typeof(T));

            // Registered before sending, so a reply that arrives before the send call returns
            // still finds its waiter.
            _MessageHolder.TryAdd(requestId, semaphoreMessageBase);

            T toReturn = new T();

            try
            {
                await InternalGetResultMessageWrapperAsync<T>(messageBase, doNotRelay);

                // Streams are uploaded after the message itself, one at a time in list order, each
                // over its own channel.
                if (messageBase.CommunicationStreamHolders != null && messageBase.CommunicationStreamHolders.HasAny())
                {
                    foreach (CommunicationStreamHolder csh in messageBase.CommunicationStreamHolders)
                    {
                        await UploadFileAsync(csh, doNotRelay);
                    }
                }


                // Blocking wait with no timeout. It also returns when Dispose releases the
                // semaphore, and in that case Response was never set.
                semaphore.WaitOne();

                toReturn = (T)semaphoreMessageBase.Response;

            }
            catch (Exception ex)
            {
                toReturn.AddSystemErrorMessage(ex);
                return toReturn;
            }
            finally
            {
                _MessageHolder.TryRemove(requestId, out SemaphoreMessageBase removedMessageBase);
            }

            return toReturn;
        }

        /// <summary>
        /// Handles every reply. It first parses the text as ResultMessageWrapper&lt;object&gt; to
        /// learn the RequestId and attached stream holders, and appends errorString if given. If a
        /// request is waiting under that id and the reply is successful, each attached stream is
        /// downloaded through SignalRClient into a temporary file. The text is then parsed again
        /// into the request's stored Type with those holders. Replies that match no request go to
        /// OnMessageReceived.
        /// </summary>
        private async void CommunicationClientBase_InternalOnMessageReceived(string sender, string messageString, string errorString, EventArgs e)
        {
            IResultMessageWrapperBase toReturn = new ResultMessageWrapper<object>();

            if (!string.IsNullOrWhiteSpace(messageString))
            {
                toReturn = JsonConverter.DeserializeObject<ResultMessageWrapper<object>>(messageString);
            }

            if (!string.IsNullOrWhiteSpace(errorString))
            {
                toReturn.AddErrorMessage(errorString);
            }

            if (_MessageHolder.TryGetValue(toReturn.RequestId, out SemaphoreMessageBase semaphoreObject))
            {
                if (toReturn.IsSuccessful)
                {
                    if (toReturn.CommunicationStreamHolders != null && toReturn.CommunicationStreamHolders.HasAny())
                    {
                        List<CommunicationStreamHolder> csHolders = new List<CommunicationStreamHolder>();
                        csHolders.AddRange(toReturn.CommunicationStreamHolders);
                        foreach (CommunicationStreamHolder communicationStreamHolderItem in toReturn.CommunicationStreamHolders)
                        {
                            try
                            {
                                ChannelReader<dtoFileChunkHolder> streamChunks = await this.SignalRClient.RetrieveFile(communicationStreamHolderItem.Id, false);
                                await MakeStreamableFromRetrievedFileStream(communicationStreamHolderItem, streamChunks);
                            }
                            catch (Exception ex)
                            {
                                // A download error is added to the wrapper; if the wrapper then
                                // reports failure, the second parse below is skipped.
                                toReturn.AddSystemErrorMessage(ex);
                            }


                        }
                    }

                    if (toReturn.IsSuccessful)
                    {
                        // The second parse is needed because the first targeted object, while the
                        // waiter casts Response to its own wrapper type.
                        toReturn = (IResultMessageWrapperBase)MessageBaseSerializer.DeserializeObject(messageString, semaphoreObject.Type, toReturn.CommunicationStreamHolders);
                    }
                }

                if (!toReturn.IsSuccessful)
                {
                    IResultMessageWrapperBase copyOfMessage = toReturn;
                    toReturn = (IResultMessageWrapperBase)Activator.CreateInstance(semaphoreObject.Type);
                    CopyFunctions.FlatObjectCopy(toReturn, copyOfMessage, CopyFunctions.ListCopyMethod.copyListRef);
                }

                // Response is written before Release, so the waiter, which reads it right after
                // its wait returns, sees the finished value.
                semaphoreObject.Response = toReturn;
                semaphoreObject.Semaphore.Release();

            }
            else
            {
                _MessageReceived?.Invoke(sender, toReturn, e);
            }
        }

        /// <summary>
        /// Sends over SignalR when available, otherwise over HTTP; with neither client set, nothing
        /// is sent. The SignalR branch only sends, so the reply must later arrive through
        /// RaiseOnMessageReceived to release the waiter. The HTTP branch reads the reply itself and
        /// feeds it through RaiseOnMessageReceived, so both transports end in the same handler.
        /// </summary>
        private async Task InternalGetResultMessageWrapperAsync<T>(CommunicationMessage message, bool doNotRelay) where T : IResultMessageWrapperBase, new()
        {
            if (this.SignalRClient != null)
            {
                await this.SignalRClient.Send(SerializeMessage(message), doNotRelay);
            }
            else if (this.HttpClient != null)
            {
                HttpResponseMessage responseMessage = await this.HttpClient.SendAsync(this.BuildHttpRequestMessage(message));


                if (responseMessage.IsSuccessStatusCode)
                {
                    string messageString = responseMessage.Content.ReadAsStringAsync().Result;

                    RaiseOnMessageReceived<T>(null, messageString, null);
                }
                else
                {
                    // On a failed status the response body becomes the error text. An empty body
                    // falls back to the numeric code and its name; for example, status 404 gives
                    // "404 NotFound".
                    string errorString = responseMessage.Content.ReadAsStringAsync().Result;

                    if (string.IsNullOrEmpty(errorString))
                    {
                        errorString = ((int)responseMessage.StatusCode).ToString() + " " + responseMessage.StatusCode.ToString();
                    }

                    if (!string.IsNullOrEmpty(errorString))
                    {
                        // An empty wrapper carrying only the request id lets the handler find the
                        // waiting request. The error text travels separately as errorString.
                        ResultMessageWrapper<T> messageWrapper = new ResultMessageWrapper<T>();
                        messageWrapper.RequestId = message.Id;

                        string errorMessageString = JsonConverter.SerializeObject(messageWrapper);
                        RaiseOnMessageReceived<T>(null, errorMessageString, errorString);
                    }
                }
            }
        }

        private string SerializeMessage(CommunicationMessage message)
        {
            return JsonConverter.SerializeObject(message);
        }

        /// <summary>
        /// Marks the request with the GalvotorMessageHeader header set to "true" and carries the
        /// JSON message as the body. No method or URI is set here, so the HttpRequestMessage
        /// defaults and the HttpClient's BaseAddress apply.
        /// </summary>
        private HttpRequestMessage BuildHttpRequestMessage(CommunicationMessage message)
        {
            var request = new HttpRequestMessage
            {
                Headers =
                    {
                        { StaticStringsHelper.GalvotorMessageHeader, "true" }
                    },
                Content = new StringContent(SerializeMessage(message))
            };
            return request;
        }

        /// <summary>
        /// Carries the holder's Id in the file-id header and the holder's stream as the body.
        /// </summary>
        private HttpRequestMessage BuildHttpRequestMessageWithFile(CommunicationStreamHolder communicationStreamHolder)
        {
            var request = new HttpRequestMessage
            {
                Headers =
                    {
                        { StaticStringsHelper.GalvotorMessageHeader, "true" },
                        { StaticStringsHelper.GalvotorFileIdMessageHeader, communicationStreamHolder.Id }
                    },
                Content = new StreamContent(communicationStreamHolder.Stream)
            };
            return request;
        }
        /// <summary>
        /// Requests a stream by id through a header only; the request has no body.
        /// </summary>
        private HttpRequestMessage BuildHttpRequestMessageWithGetStreamId(string communicationStreamHolderId)
        {
            var request = new HttpRequestMessage
            {
                Headers =
                    {
                        { StaticStringsHelper.GalvotorMessageHeader, "true" },
                        { StaticStringsHelper.GalvotorGetStreamWithIdMessageHeader, communicationStreamHolderId }
                    },
            };
            return request;
        }

        /// <summary>
        /// Copies every chunk from the channel into a temporary file and makes that file the
        /// holder's Stream. WaitToReadAsync returns false once the writer completes, which ends the
        /// outer loop, and the inner loop drains whatever is buffered. Chunk bytes go straight to
        /// BaseStream, so the StreamWriter's UTF-8 encoding is never applied.
        /// </summary>
        private async Task MakeStreamableFromRetrievedFileStream(CommunicationStreamHolder communicationStreamHolder, ChannelReader<dtoFileChunkHolder> streamChunks)
        {
            FileStream _FileStream = DirectoryHelper.GetTemporaryFile(16384);

            // leaveOpen is true, so disposing the writer keeps the temporary file open for the
            // holder.
            using (StreamWriter streamWriterBytes = new StreamWriter(_FileStream, Encoding.UTF8, 16384, true))
            {
                streamWriterBytes.AutoFlush = true;
                while (await streamChunks.WaitToReadAsync())
                {
                    while (streamChunks.TryRead(out dtoFileChunkHolder chunkBytes))
                    {
                        streamWriterBytes.BaseStream.Write(chunkBytes.Data, 0, chunkBytes.Data.Length);
                    }
                }

                streamWriterBytes.Flush();
            }

            _FileStream.Flush();
            // Rewound so consumers read the file from its first byte.
            _FileStream.Position = 0;

            communicationStreamHolder.FileStream = _FileStream;
            communicationStreamHolder.Stream = communicationStreamHolder.FileStream;
        }

        /// <summary>
        /// Streams one holder to SignalRClient in 16384-byte chunks through a bounded channel of
        /// 20. The reader is handed to SendFile before any chunk is written. Once 20 chunks are
        /// queued, WaitToWriteAsync holds the loop until the consumer takes one. The holder's Id
        /// must parse as a Guid, or Guid.Parse throws.
        /// </summary>
        private async Task UploadFileAsync(CommunicationStreamHolder communicationStreamHolder, bool doNotRelay)
        {

            Channel<dtoFileChunkHolder> chunkChannel = Channel.CreateBounded<dtoFileChunkHolder>(new BoundedChannelOptions(20) { AllowSynchronousContinuations = true, Capacity = 20, SingleReader = true, SingleWriter = true, FullMode = BoundedChannelFullMode.Wait });

            await this.SignalRClient.SendFile(Guid.Parse(communicationStreamHolder.Id), doNotRelay, chunkChannel.Reader);

            byte[] buffer = new byte[16384];
            long counter = 0;
            int bytesRead;

            while ((bytesRead = communicationStreamHolder.Stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                byte[] bufferToSend = null;

                // A full buffer is cloned because the next Read reuses the same array, and a short
                // read is trimmed to its length. For example, a 40000-byte stream yields chunks of
                // 16384, 16384 and 7232 bytes with counters 0, 1 and 2.
                if (bytesRead == buffer.Length)
                {
                    bufferToSend = (byte[])buffer.Clone();
                }
                else
                {
                    bufferToSend = buffer.Take(bytesRead).ToArray();
                }

                await chunkChannel.Writer.WaitToWriteAsync();
                chunkChannel.Writer.TryWrite(new dtoFileChunkHolder(bufferToSend, counter));
                counter++;
            }

            // Completing the writer tells the reader that no more chunks follow.
            chunkChannel.Writer.TryComplete();
        }

        /// <summary>
        /// Reports the HttpClient's BaseAddress first, and the SignalR URL only when no HttpClient
        /// is set; this is the reverse of the send path's preference. Returns null when neither
        /// client is set or the BaseAddress is null.
        /// </summary>
        public string GetLocation()
        {
            if (this.HttpClient != null)
            {
                return this.HttpClient.BaseAddress?.ToString();
            }
            else if (this.SignalRClient != null)
            {
                return this.SignalRClient.Url;
            }

            return null;
        }

        /// <summary>
        /// Unsubscribes the four private handlers, then releases every pending semaphore so blocked
        /// Send calls and Relay tasks return, and empties both dictionaries. Send calls released
        /// this way return with Response still unset.
        /// </summary>
        public virtual void Dispose()
        {
            this.InternalOnMessageReceived -= CommunicationClientBase_InternalOnMessageReceived;
            this.InternalOnFileReceived -= CommunicationClientBase_InternalOnFileReceived;
            this.InternalOnSystemMessageReceived -= CommunicationClientBase_InternalOnSystemMessageReceived;
            this.InternalOnExecuteOnClientMessageReceived -= CommunicationClientBase_InternalOnExecuteOnClientMessageReceived;

            //clean all semaphores
            foreach (KeyValuePair<string, SemaphoreMessageBase> messageHolder in _MessageHolder)
            {
                messageHolder.Value.Semaphore.Release();
            }
            _MessageHolder.Clear();

            foreach (KeyValuePair<Guid, SemaphoreMessageBase> messageHolder2 in _MessageHolderForRelayedMessages)
            {
                messageHolder2.Value.Semaphore.Release();
            }
            _MessageHolderForRelayedMessages.Clear();
        }
    }
}
