using System;

namespace galvotor.Library.NamedPipeChannel
{
    /// <summary>
    /// Carries one complete message read from the pipe.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(string message)
        {
            this.Message = message;
        }

        public string Message { get; private set; }
    }
}
