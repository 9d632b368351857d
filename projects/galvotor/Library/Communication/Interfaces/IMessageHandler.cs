using galvotor.Library.Interfaces;
using galvotor.Library.Messages;

namespace galvotor.Library.Communication.Interfaces
{
    /// <summary>
    /// Runs messages that arrive over a communication client with its resolver.
    /// </summary>
    public interface IMessageHandler
    {
        IResolver Resolver { get; }

        /// <summary>
        /// Executes the message and returns the serialized result wrapper, answering the message's
        /// Id; a non-null token replaces the message's own.
        /// </summary>
        string ExecuteMessage(CommunicationMessage message, string token);
    }
}
