using galvotor.Library.Logging;
using System;
using System.IO.Pipes;
using System.Text;

namespace galvotor.Library.NamedPipeChannel
{
    /// <summary>
    /// Client end of a named pipe on the local machine. It reads in byte mode and raises
    /// MessageReceived once for each complete message.
    /// </summary>
    public sealed class PipeClient : IDisposable
    {
        private NamedPipeClientStream PipeStream { get; set; }

        private bool _disposeValue;
        private IAsyncResult _lastWrite;
        private EventHandler<MessageReceivedEventArgs> _messageReceived;

        public event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            // Lock-free subscribe. It retries the compare-exchange until no other thread has
            // swapped the delegate between the read and the write.
            add
            {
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

        public PipeClient(string pipeName, PipeDirection pipeDirection)
        {
            // "." means the local machine. Asynchronous is needed for the BeginRead and BeginWrite
            // calls used below.
            this.PipeStream = new NamedPipeClientStream(
                ".",
                pipeName,
                pipeDirection,
                PipeOptions.Asynchronous);
        }

        public void Connect(int timeout = 1000)
        {
            if (this._disposeValue) throw new ObjectDisposedException(typeof(PipeClient).Name);
            // The timeout is in milliseconds. If the server is not listening in time, this throws
            // and no read loop is started.
            this.PipeStream.Connect(timeout);
            // This must be set after Connect, because the mode can only be set on a connected
            // pipe. Message mode does not exist on Mono, so messages carry their own end.
            this.PipeStream.ReadMode = PipeTransmissionMode.Byte;

            ReadState state = new ReadState(this.PipeStream);
            // The first read starts the callback chain. Each callback queues the next read on the
            // same ReadState.
            this.PipeStream.BeginRead(state.Buffer, 0, state.Buffer.Length, OnAsyncMessage, state);
        }

        private void OnAsyncMessage(IAsyncResult ar)
        {
            var asyncState = (ReadState)ar.AsyncState;
            int numBytesRead;
            try
            {
                numBytesRead = asyncState.Stream.EndRead(ar);
            }
            catch (ObjectDisposedException)
            {
                // Disposed while this read was pending: the chain ends here.
                return;
            }
            catch (System.IO.IOException)
            {
                // The server went away mid-read: the chain ends here.
                return;
            }

            string message = asyncState.Decode(numBytesRead);

            //Append the message
            asyncState.MessageBuilder.Append(message);

            // A message longer than one read arrives in pieces, and one read may hold several.
            // Text accumulates until the terminator, so the event fires once with each message.
            foreach (string completeMessage in asyncState.TakeCompleteMessages())
            {
                Logger.Instance.Debug(string.Format("Client received message: {0}", completeMessage));
                this.OnMessageReceived(new MessageReceivedEventArgs(completeMessage));
            }

            // A read of 0 bytes is the end of the stream: the server has gone.
            if (asyncState.Stream.IsConnected && numBytesRead > 0)
            {
                // The next read reuses the same buffer and builder, so reads must stay sequential.
                // Once the server disconnects, the chain ends and no further reads are made.
                try
                {
                    asyncState.Stream.BeginRead(asyncState.Buffer, 0, 255, OnAsyncMessage, asyncState);
                }
                catch (ObjectDisposedException)
                {
                    // Disposed meanwhile: the chain ends here.
                }
            }
        }

        private void OnMessageReceived(MessageReceivedEventArgs e)
        {
            // A local copy keeps a concurrent unsubscribe from making the delegate null between
            // the check and the call.
            EventHandler<MessageReceivedEventArgs> handler = this._messageReceived;
            handler?.Invoke(this, e);
        }

        public void Send(string value)
        {
            if (this._disposeValue) throw new ObjectDisposedException(typeof(PipeClient).Name);
            Logger.Instance.Debug(string.Format("Client sending message: {0}", value));
            var bytes = MessageFraming.Frame(value);
            // Each call writes one pipe message. The write completes on another thread, and the
            // stream passed as state lets that callback end it.
            this._lastWrite = this.PipeStream.BeginWrite(bytes, 0, bytes.Length, ar => ((NamedPipeClientStream)ar.AsyncState).EndWrite(ar), this.PipeStream);
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposeValue)
            {
                if (disposing)
                {
                    // The last message is written out first: disposed under a pending write, it
                    // would be lost. Disposing the stream also ends any pending read, which
                    // completes the callback chain.
                    this._lastWrite?.AsyncWaitHandle.WaitOne();
                    this.PipeStream.Dispose();
                }

                this._disposeValue = true;
            }
        }
    }
}
