/*
 * Server end of a local named pipe that serves one client at a time on a single stream, reads
 * bytes asynchronously and raises MessageReceived once per terminated message, framing outgoing
 * text with MessageFraming. Start queues a wait for a connection; OnClientConnected then starts a
 * read chain in which each OnAsyncMessage completion decodes the bytes into the state's builder,
 * raises the complete messages and queues the next read. When a read yields 0 bytes or fails with
 * IOException, the stream is disconnected and waits for a new client, reusing the same
 * ServerReadState. The chain ends when the start token is cancelled or the stream is disposed.
 */
using galvotor.Library.Logging;
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace galvotor.Library.NamedPipeChannel
{
    public sealed class PipeServer : IDisposable
    {
        public NamedPipeServerStream ServerStream { get; private set; }
        private bool _disposeValue;
        private EventHandler<MessageReceivedEventArgs> _messageReceived;
        private EventHandler _pipeBrokenBecauseOfClientDisconnect;
        /// <summary>
        /// Stop cancels this source, and only the parameterless Start passes its token into the
        /// read state, so only chains started that way see Stop.
        /// </summary>
        private CancellationTokenSource _ctsSource;
        private CancellationToken _cancellationToken;

        public event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add
            {
                // Lock-free subscribe: combine onto the handler last read, and store the result
                // only if the field still holds that same delegate; if another thread changed it
                // meanwhile, CompareExchange returns the newer value and the loop retries on it,
                // so no concurrent subscription is lost.
                EventHandler<MessageReceivedEventArgs> expected;
                EventHandler<MessageReceivedEventArgs> current = this._messageReceived;
                do
                {
                    expected = current;
                    EventHandler<MessageReceivedEventArgs> updated = (EventHandler<MessageReceivedEventArgs>)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<MessageReceivedEventArgs>>(ref this._messageReceived, updated, expected);
                }
                while ((object)current != (object)expected);
            }
            remove
            {
                EventHandler<MessageReceivedEventArgs> expected;
                EventHandler<MessageReceivedEventArgs> current = this._messageReceived;
                do
                {
                    expected = current;
                    EventHandler<MessageReceivedEventArgs> updated = (EventHandler<MessageReceivedEventArgs>)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<MessageReceivedEventArgs>>(ref this._messageReceived, updated, expected);
                }
                while ((object)current != (object)expected);
            }
        }
        /// <summary>
        /// Raised when queuing the next read or the wait for a new client throws IOException;
        /// handlers run synchronously inside the read callback that was completing.
        /// </summary>
        public event EventHandler PipeBrokenBecauseOfClientDisconnect
        {
            add
            {
                EventHandler expected;
                EventHandler current = this._pipeBrokenBecauseOfClientDisconnect;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._pipeBrokenBecauseOfClientDisconnect, updated, expected);
                }
                while ((object)current != (object)expected);
            }
            remove
            {
                EventHandler expected;
                EventHandler current = this._pipeBrokenBecauseOfClientDisconnect;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._pipeBrokenBecauseOfClientDisconnect, updated, expected);
                }
                while ((object)current != (object)expected);
            }
        }
        public PipeServer(string pipeName, PipeDirection pipeDirection)
        {
            // Up to 100 server instances may share this pipe name. Byte mode, because message mode
            // does not exist on Mono: Send ends each message with a terminator instead.
            this.ServerStream = new NamedPipeServerStream(
                pipeName,
                pipeDirection,
                100,
                PipeTransmissionMode.Byte,
                PipeOptions.Asynchronous);

            this._ctsSource = new CancellationTokenSource();
        }
        public void Start()
        {
            this.Start(this._ctsSource.Token);
        }

        public void Start(CancellationToken token)
        {
            if (this._disposeValue) throw new ObjectDisposedException(typeof(PipeServer).Name);
            // One state object carries the stream, token, buffer and message builder through every
            // callback of this chain, across reconnections too.
            ServerReadState state = new ServerReadState(ServerStream, token);
            // Returns at once; OnClientConnected runs when a client connects or the stream is
            // disposed.
            this.ServerStream.BeginWaitForConnection(OnClientConnected, state);
        }

        private void OnClientConnected(IAsyncResult ar)
        {
            try
            {
                var asyncState = (ServerReadState)ar.AsyncState;
                asyncState.ServerStream.EndWaitForConnection(ar);
                // Starts the read chain; each request asks for at most 255 bytes, and
                // OnAsyncMessage queues the next one.
                asyncState.ServerStream.BeginRead(asyncState.Buffer, 0, 255, OnAsyncMessage, asyncState);
            }
            catch
            {
            }
        }

        public void Stop()
        {
            if (this._disposeValue) throw new ObjectDisposedException(typeof(PipeServer).Name);
            // Cancellation is checked only after a read completes, so a pending wait or read is
            // not interrupted; once it is seen, OnAsyncMessage queues nothing more and the chain
            // ends.
            this._ctsSource.Cancel();
        }

        public void Send(string value)
        {
            Logger.Instance.Debug($"Server sending message: {value}");
            if (this._disposeValue) throw new ObjectDisposedException(typeof(PipeServer).Name);

            var bytes = MessageFraming.Frame(value);
            // The write is only queued: Send returns before the bytes are written, and the
            // callback completes the write using the stream passed as state.
            this.ServerStream.BeginWrite(
                bytes,
                0,
                bytes.Length,
                (ar) => ((NamedPipeServerStream)ar.AsyncState).EndWrite(ar),
                this.ServerStream);
        }

        private void OnAsyncMessage(IAsyncResult ar)
        {
            var asyncState = (ServerReadState)ar.AsyncState;
            // When the client disconnects, EndRead returns 0, which adds no message and leads to
            // the branch that waits for a new connection.
            int numBytesRead;
            try
            {
                numBytesRead = asyncState.ServerStream.EndRead(ar);
            }
            catch (ObjectDisposedException)
            {
                // Disposed while this read was pending: the chain ends here.
                return;
            }
            catch (IOException)
            {
                // The client went away mid-read (on Mono: "connection reset"): as a read of 0 bytes.
                numBytesRead = 0;
            }

            // Example: if a read of 255 bytes ends partway through a message, the decoded tail
            // stays in the builder and is completed by text from a later read.
            string message = asyncState.Decode(numBytesRead);

            //Append the message
            asyncState.MessageBuilder.Append(message);

            // Each message that is complete is raised, the rest waits for the next read
            foreach (string completeMessage in asyncState.TakeCompleteMessages())
            {
                Logger.Instance.Debug($"Server receivedmessage: {completeMessage}");
                // Handlers run synchronously here, before the next read is queued, so a slow
                // handler delays the receiving of further data.
                this.OnMessageReceived(new MessageReceivedEventArgs(completeMessage));
            }

            #region Start Listening for the next message with a safety wrapper in case the pipe gets disconnected
            // _ctsSource and this.cancellationToken indicate that we should not be listening for client messages
            if (_cancellationToken.IsCancellationRequested == false)
                if (asyncState.CancellationToken.IsCancellationRequested == false)
                {
                    // Reads are re-queued only while the client is connected (on Mono IsConnected
                    // stays true after the client has gone; the read of 0 bytes tells). Otherwise
                    // the stream is reused for a new client.
                    if (asyncState.ServerStream.IsConnected && numBytesRead > 0)
                    {
                        try
                        {
                            asyncState.ServerStream.BeginRead(asyncState.Buffer, 0, 255, OnAsyncMessage, asyncState);
                        }
                        catch (IOException)
                        {
                            // Subscribers are told the pipe is broken, and no further read is
                            // queued, so this chain stops here.
                            this.OnPipeBrokenBecauseOfClientDisconnect();
                        }
                        catch (ObjectDisposedException)
                        {
                            // The server was stopped meanwhile: nothing more to listen for.
                        }
                    }
                    else
                    {
                        try
                        {
                            // The server end must be disconnected before it can wait again.
                            asyncState.ServerStream.Disconnect();
                            // The same state object is passed on, so the next client's reads use
                            // the same buffer, builder and token.
                            asyncState.ServerStream.BeginWaitForConnection(OnClientConnected, asyncState);
                        }
                        catch (IOException)
                        {
                            // Disconnect or the new wait failed: subscribers are told, and no
                            // further wait is queued, so no new client is accepted by this chain.
                            this.OnPipeBrokenBecauseOfClientDisconnect();
                        }
                        catch (ObjectDisposedException)
                        {
                            // The server was stopped meanwhile: nothing more to listen for.
                        }
                    }
                }
            #endregion
        }

        private void OnMessageReceived(MessageReceivedEventArgs e)
        {
            EventHandler<MessageReceivedEventArgs> handler = this._messageReceived;
            // The field is copied to a local first, so a handler removed on another thread between
            // the null check and the call cannot make the call fail on null.
            handler?.Invoke(this, e);
        }

        private void OnPipeBrokenBecauseOfClientDisconnect()
        {
            EventHandler handler = this._pipeBrokenBecauseOfClientDisconnect;
            handler?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Disposing the stream ends any pending wait or read, whose callbacks then stop without
        /// queuing more; a second call does nothing, and Stop after Dispose throws
        /// ObjectDisposedException before touching the disposed source.
        /// </summary>
        public void Dispose()
        {
            if (!this._disposeValue)
            {
                this._ctsSource.Dispose();
                this.ServerStream.Dispose();
                this._disposeValue = true;
            }
        }

    }
}
