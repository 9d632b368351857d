using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Library.Communication.Interfaces;
using galvotor.Library.Converters;
using galvotor.Library.Interfaces;
using galvotor.Library.Messages;
using galvotor.Library.ResultMessages;

namespace galvotor.Library.Communication
{
    /// <summary>
    /// Turns calls on a service interface into communication messages (through the resolver),
    /// sends them with the session token over a communication client and hands back the typed
    /// result; messages the other side asks this client to execute run on the same resolver.
    /// </summary>
    public class MessageHandler : IMessageHandler, IDisposable
    {
        private readonly IResolver _Resolver;
        private readonly ICommunicationClientBase _CommunicationClient;
        private readonly bool _DisposeCommunicationClient;
        private bool _Disposed;

        /// <summary>
        /// With disposeCommunicationClient the client (and its connection) ends with this handler.
        /// An authentication service given here checks the messages executed on this client.
        /// </summary>
        public MessageHandler(IResolver resolver, ICommunicationClientBase communicationClient, IAuthenticationService authenticationService, bool disposeCommunicationClient, string token)
        {
            _Resolver = resolver;
            _CommunicationClient = communicationClient;
            _DisposeCommunicationClient = disposeCommunicationClient;
            Token = token;

            if (authenticationService != null)
            {
                _Resolver.AuthenticationService = authenticationService;
            }

            _CommunicationClient.MessageHandler = this;
        }

        public IResolver Resolver { get { return _Resolver; } }

        /// <summary>
        /// Sent with every message.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Calls the method of TService that the expression names, with the values of its
        /// arguments, on the other side. withoutTypeReduction sends the full type name instead of
        /// the resolver's short name.
        /// </summary>
        public ResultMessageWrapper<TResult> Execute<TService, TResult>(Expression<Func<TService, TResult>> action, CommunicationMessage originalMessage, bool doNotRelay, bool withoutTypeReduction)
        {
            CommunicationMessage message = withoutTypeReduction
                ? _Resolver.BuildMessageWithoutTypeReduction(action, originalMessage)
                : _Resolver.BuildMessage(action, originalMessage);

            message.Token = Token;
            message.DoNotRelay = doNotRelay;

            return _CommunicationClient.Send<TResult>(message, doNotRelay);
        }

        public string ExecuteMessage(CommunicationMessage message, string token)
        {
            ResultMessageWrapper<object> result = new ResultMessageWrapper<object>();
            result.RequestId = message.Id;

            if (token != null)
            {
                message.Token = token;
            }

            try
            {
                _Resolver.Execute(message, out object value);
                result.Result = value;
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                result.AddSystemErrorMessage(ex.InnerException);
            }
            catch (Exception ex)
            {
                result.AddSystemErrorMessage(ex);
            }

            return MessageBaseSerializer.SerializeObject(result, out List<CommunicationStreamHolder> streams);
        }

        public void Dispose()
        {
            if (_Disposed)
            {
                return;
            }
            _Disposed = true;

            if (_DisposeCommunicationClient)
            {
                _CommunicationClient.Dispose();
            }
        }
    }
}
