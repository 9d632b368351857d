using System;

namespace galvotor.Library.Communication.Interfaces
{
    public class QueuedMessage
    {
        /// <summary>
        /// By default the message may be relayed and carries no RequestId.
        /// </summary>
        public QueuedMessage(SignalRHubMessageType signalRHubMessageType, string message, bool doNotRelay = false, Guid? requestId = null)
        {
            SignalRHubMessageType = signalRHubMessageType;
            Message = message;
            DoNotRelay = doNotRelay;
            RequestId = requestId;
        }
        public SignalRHubMessageType SignalRHubMessageType { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// true if this message needs to be sent only to the specified client. Default is false;
        /// </summary>
        public bool DoNotRelay { get; set; }
        /// <summary>
        /// Null when the message does not answer a particular request.
        /// </summary>
        public Guid? RequestId { get; set; }
    }
}
