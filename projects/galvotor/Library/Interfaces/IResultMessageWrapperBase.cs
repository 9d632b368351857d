/*
 * Result wrapper contract: error and information lists with methods to add to them, a read-only
 * success flag, joined message text, and string identifiers for token, request, answer, flow,
 * style, scope and subscribed scope. It also carries stream holders and a list of
 * CommunicationMessage objects.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.Messages;
using galvotor.Library.ResultMessages;

namespace galvotor.Library.Interfaces
{
    public interface IResultMessageWrapperBase
    {
        List<CommunicationStreamHolder> CommunicationStreamHolders { get; set; }

        bool IsSuccessful { get; }

        List<ResultErrorMessageBase> ErrorList { get; set; }

        List<ResultInformationMessageBase> InformationList { get; set; }

        string GetErrorMessages();

        string GetInformationMessages();

        void AddInfoMessage(string message);

        void AddErrorMessage(string message);

        void AddErrorMessage(Exception exception, string message = null);

        void AddSystemErrorMessage(string message);

        void AddSystemErrorMessage(Exception exception, string message = null);

        string Token { get; set; }

        string RequestId { get; set; }

        string AnswerId { get; set; }

        string FlowId { get; set; }

        string StyleId { get; set; }

        string ScopeId { get; set; }

        string SubscribedScopeId { get; set; }

        List<CommunicationMessage> Messages { get; set; }
    }

    /// <summary>
    /// The generic form adds a typed Result alongside the base members.
    /// </summary>
    public interface IResultMessageWrapperBase<T> : IResultMessageWrapperBase
    {
        T Result { get; set; }
    }
}
