using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Channels;

namespace galvotor.Library.Communication.Interfaces
{
    public class ClientMetaData
    {
        public ClientMetaData() { }
        /// <summary>
        /// LastActivity is set to the current UTC time, which starts the sliding timeout at
        /// creation; Id stays Guid.Empty.
        /// </summary>
        public ClientMetaData(object caller, string connectionId, ClientIdentificationHolderMetaData metaData = null)
        {
            Caller = caller;
            ConnectionId = connectionId;
            LastActivity = DateTimeOffset.UtcNow;
            MetaData = metaData;
        }

        /// <summary>
        /// Same as the base constructor, and also assigns Id for replies to a single client.
        /// </summary>
        public ClientMetaData(object caller, string connectionId, Guid id, ClientIdentificationHolderMetaData metaData = null) : this(caller, connectionId, metaData)
        {
            Id = id;
        }

        /// <summary>
        /// Typed as object, so callers must cast it to the hub caller type they expect.
        /// </summary>
        public object Caller { get; set; }

        public string ConnectionId { get; set; }
        /// <summary>
        /// This is used for sending a response to a single client.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// This is a sliding timeout for the ienumerable results.
        /// </summary>
        public DateTimeOffset LastActivity { get; set; }
        /// <summary>
        /// We create a thread when the client connects.
        /// This needs to be retained to make sure we do not leak threads. 
        /// </summary>
        public Thread MessageSendingThread { get; set; }

        /// <summary>
        /// Starts with count 0 and max 1, so the first Wait blocks until a Release; a second
        /// Release before a Wait throws SemaphoreFullException.
        /// </summary>
        public SemaphoreSlim SemaphoreSlim { get; private set; } = new SemaphoreSlim(0, 1);

        /// <summary>
        /// Concurrent queue, so producers can enqueue while the sending thread dequeues.
        /// </summary>
        public ConcurrentQueue<QueuedMessage> MessageQueue { get; private set; } = new ConcurrentQueue<QueuedMessage>();

        /// <summary>
        /// The default handling is to respond to the client an not relay the message.
        /// This is used if the respons shoudl be relayed to all clients or to all clients in the same scopeID.
        /// </summary>
        public Guid? ScopeId { get; set; }

        /// <summary>
        /// Won't be populated unless this client has subscribed to a scope
        /// </summary>
        public Guid? SubscribedScopeId { get; set; }

        /// <summary>
        /// Only for internal use. Populated when a client connects.
        /// </summary>
        public string IPAdress { get; set; }

        /// <summary>
        /// Info about the client
        /// </summary>
        public ClientIdentificationHolderMetaData MetaData { get; set; }
    }
}
