/*
 * The constructor builds the hub connection and registers one handler per SignalRHubMessageType
 * member, and each handler passes the payload to the matching Raise method. Every outgoing call
 * first runs EnsureConnectedAsync, which starts the connection under a one-permit lock and raises
 * ConnectFailure or ConnectSucces. When the connection closes, each request still waiting for an
 * answer gets an error result of its expected type. Dispose removes the Closed handler and the
 * registrations before it disposes the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using galvotor.Library.Communication.Interfaces;
using galvotor.Library.Filesystem;
using galvotor.Library.Interfaces;
using galvotor.Library.ResultMessages;
using Microsoft.AspNetCore.SignalR.Client;

namespace galvotor.Library.Communication
{
    /// <summary>
    /// Communication client over one SignalR hub connection ("{url}/{hubName}"). Requests go to
    /// the hub method Send; the hub answers by calling the client method named after a
    /// <see cref="SignalRHubMessageType"/>. Files go as chunk streams through SendFile and
    /// RetrieveFile.
    /// </summary>
    public class SignalRClient : CommunicationClientBase
    {
        private readonly HubConnection _HubConnection;
        private readonly string _HubName;
        /// <summary>
        /// One permit, so only one caller can start the connection; the others wait and then find
        /// it no longer Disconnected.
        /// </summary>
        private readonly SemaphoreSlim _ConnectLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Kept so that Dispose can remove each registration.
        /// </summary>
        private readonly List<IDisposable> _HubHandlers = new List<IDisposable>();
        private bool _Disposed;

        /// <summary>
        /// Without connectImmediately the connection is opened by the first call. The server
        /// counts as gone, and open requests fail, after timeoutInSeconds without a sign of it.
        /// </summary>
        public SignalRClient(string url, string hubName, bool connectImmediately, int timeoutInSeconds)
        {
            Url = url;
            SignalRClient = this;
            _HubName = hubName;

            _HubConnection = new HubConnectionBuilder()
                .WithUrl(url.TrimEnd('/') + "/" + hubName)
                .Build();
            _HubConnection.ServerTimeout = TimeSpan.FromSeconds(timeoutInSeconds);
            _HubConnection.Closed += HubConnection_Closed;

            // Each handler is registered under the enum member's name, so a hub call to "Message"
            // with one string argument arrives here.
            _HubHandlers.Add(_HubConnection.On<string>(SignalRHubMessageType.Message.ToString(),
                message => RaiseOnMessageReceived<ResultMessageWrapper>(_HubName, message, null)));
            _HubHandlers.Add(_HubConnection.On<string>(SignalRHubMessageType.SystemMessage.ToString(),
                message => RaiseOnSystemMessageReceived<SystemMessageHolder>(_HubName, message)));
            // This payload comes with the request id of the message to execute, and
            // SendResponseToExecuteOnClient takes a request id with its answer.
            _HubHandlers.Add(_HubConnection.On<string, Guid>(SignalRHubMessageType.ExecuteOnClient.ToString(),
                (message, requestId) => RaiseOnExecuteOnClientMessageReceived(message, requestId)));
            // The relayed client id can be null, so it is registered as Guid?.
            _HubHandlers.Add(_HubConnection.On<string, Guid, Guid?>(SignalRHubMessageType.RelayedMessage.ToString(),
                (message, requestId, relayedClientId) => RaiseOnRelayedMessageReceived(_HubName, message, requestId, relayedClientId)));

            if (connectImmediately)
            {
                try
                {
                    // A constructor cannot await, so this blocks. A failure has already raised
                    // ConnectFailure inside EnsureConnectedAsync.
                    EnsureConnectedAsync().GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                    // Reported through ConnectFailure; the next call tries again.
                }
            }
        }

        public Task Send(string message, bool doNotRelay)
        {
            // InvokeAsync waits until the hub method has finished and passes on a hub-side error.
            // The other calls use SendAsync, which completes once the message has gone out.
            return InvokeConnectedAsync(() => _HubConnection.InvokeAsync(nameof(Send), message, doNotRelay));
        }

        public Task RelayMessage(string message, Guid requestId, Guid fromClientId)
        {
            return InvokeConnectedAsync(() => _HubConnection.SendAsync(nameof(RelayMessage), message, requestId, fromClientId));
        }

        public Task SendResponseToExecuteOnClient(string message, Guid requestId)
        {
            return InvokeConnectedAsync(() => _HubConnection.SendAsync(nameof(SendResponseToExecuteOnClient), message, requestId));
        }

        /// <summary>
        /// Returns once the hub has the call; the chunks are sent as the writer fills the channel.
        /// </summary>
        public Task SendFile(Guid fileId, bool doNotRelay, ChannelReader<dtoFileChunkHolder> stream)
        {
            return InvokeConnectedAsync(() => _HubConnection.SendAsync(nameof(SendFile), fileId, doNotRelay, stream));
        }

        public async Task<ChannelReader<dtoFileChunkHolder>> RetrieveFile(string fileId, bool doNotRelay)
        {
            await EnsureConnectedAsync();
            // This is not wrapped in InvokeConnectedAsync because it returns the channel reader.
            // The chunks arrive on that reader as the hub streams them.
            return await _HubConnection.StreamAsChannelAsync<dtoFileChunkHolder>(nameof(RetrieveFile), fileId, doNotRelay);
        }

        /// <summary>
        /// The hub call is made only after the connection is up. If connecting throws, the call
        /// never runs and the returned task faults.
        /// </summary>
        private async Task InvokeConnectedAsync(Func<Task> call)
        {
            await EnsureConnectedAsync();
            await call();
        }

        private async Task EnsureConnectedAsync()
        {
            // The permit is released in finally even when StartAsync throws, so a later call can
            // try again.
            await _ConnectLock.WaitAsync();
            try
            {
                // Only a Disconnected connection is started. When the connection is already open,
                // no start is made and no event is raised.
                if (_HubConnection.State == HubConnectionState.Disconnected)
                {
                    try
                    {
                        await _HubConnection.StartAsync();
                    }
                    catch (Exception)
                    {
                        OnConnectFailure(this, EventArgs.Empty);
                        // The exception is rethrown after the event, so the caller's task faults
                        // as well.
                        throw;
                    }

                    OnConnectSucces(this, EventArgs.Empty);
                }
            }
            finally
            {
                _ConnectLock.Release();
            }
        }

        /// <summary>
        /// No answer comes over a closed connection: every request still waiting gets an error
        /// result instead.
        /// </summary>
        private Task HubConnection_Closed(Exception exception)
        {
            // The list is copied before entries are changed. An entry without a Type is skipped,
            // because its error result could not be created.
            foreach (SemaphoreMessageBase waiting in _MessageHolder.Values.Where(m => m.Response == null && m.Type != null).ToList())
            {
                // The result is built from the stored type with Activator, so that type needs a
                // parameterless constructor.
                IResultMessageWrapperBase response = (IResultMessageWrapperBase)Activator.CreateInstance(waiting.Type);
                response.RequestId = waiting.Message?.Id;
                response.AddSystemErrorMessage(exception, "The connection to " + Url + " was closed");
                waiting.Response = response;
                // This wakes the sender that is waiting on this entry's semaphore.
                waiting.Semaphore.Release();
            }

            OnConnectionClosed(this, EventArgs.Empty);
            return Task.CompletedTask;
        }

        public override void Dispose()
        {
            if (_Disposed)
            {
                return;
            }
            _Disposed = true;

            base.Dispose();

            // Closed is unhooked before the connection is disposed, so closing it here creates no
            // error results and raises no ConnectionClosed.
            _HubConnection.Closed -= HubConnection_Closed;
            foreach (IDisposable handler in _HubHandlers)
            {
                handler.Dispose();
            }
            _HubConnection.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
