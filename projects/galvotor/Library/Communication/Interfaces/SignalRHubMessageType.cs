namespace galvotor.Library.Communication.Interfaces
{
    /// <summary>
    /// What a message sent to a client over the hub carries; the member name is the client
    /// method the hub calls (see <see cref="SignalRClient"/>).
    /// </summary>
    public enum SignalRHubMessageType
    {
        /// <summary>
        /// A serialized result wrapper answering a request.
        /// </summary>
        Message = 0,
        /// <summary>
        /// A serialized <see cref="SystemMessageHolder"/>.
        /// </summary>
        SystemMessage,
        /// <summary>
        /// A serialized communication message the client must execute and answer.
        /// </summary>
        ExecuteOnClient,
        /// <summary>
        /// The answer to a message this client relayed to another client.
        /// </summary>
        RelayedMessage
    }
}
