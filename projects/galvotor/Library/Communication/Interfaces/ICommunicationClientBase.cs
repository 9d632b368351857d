using System;
using galvotor.Library.Messages;
using galvotor.Library.ResultMessages;

namespace galvotor.Library.Communication.Interfaces
{
    /// <summary>
    /// A transport that sends communication messages and waits for their result.
    /// </summary>
    public interface ICommunicationClientBase : IDisposable
    {
        IMessageHandler MessageHandler { get; set; }

        ResultMessageWrapper<T> Send<T>(CommunicationMessage messageBase, bool doNotRelay = false);
    }
}
