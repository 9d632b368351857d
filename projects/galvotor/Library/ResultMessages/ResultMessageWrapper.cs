using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Interfaces;
using galvotor.Library.Messages;

namespace galvotor.Library.ResultMessages
{
    /// <summary>
    /// Result of a communication message: errors, information, the ids that link it to its request
    /// and flow, and the streams and messages that came with it.
    /// </summary>
    [Serializable]
    public class ResultMessageWrapper : IResultMessageWrapperBase
    {
        private List<ResultErrorMessageBase> _ErrorList = new List<ResultErrorMessageBase>();
        private List<ResultInformationMessageBase> _InformationList = new List<ResultInformationMessageBase>();

        public List<CommunicationStreamHolder> CommunicationStreamHolders { get; set; }

        /// <summary>
        /// True while no error has been added.
        /// </summary>
        public bool IsSuccessful
        {
            get { return this.ErrorList == null || this.ErrorList.Count == 0; }
        }

        public List<ResultErrorMessageBase> ErrorList
        {
            get { return _ErrorList; }
            set { _ErrorList = value; }
        }

        public List<ResultInformationMessageBase> InformationList
        {
            get { return _InformationList; }
            set { _InformationList = value; }
        }

        /// <summary>
        /// The error texts, one per line.
        /// </summary>
        public string GetErrorMessages()
        {
            return string.Join(Environment.NewLine, (this.ErrorList ?? new List<ResultErrorMessageBase>()).Select(e => e.Message));
        }

        /// <summary>
        /// The information texts, one per line.
        /// </summary>
        public string GetInformationMessages()
        {
            return string.Join(Environment.NewLine, (this.InformationList ?? new List<ResultInformationMessageBase>()).Select(e => e.Message));
        }

        public void AddInfoMessage(string message)
        {
            this.InformationList.Add(new ResultInformationMessageBase(message));
        }

        public void AddErrorMessage(string message)
        {
            this.ErrorList.Add(new ResultErrorMessageBase(message));
        }

        public void AddErrorMessage(Exception exception, string message = null)
        {
            this.ErrorList.Add(new ResultErrorMessageBase(GetExceptionMessage(exception, message)));
        }

        public void AddSystemErrorMessage(string message)
        {
            this.ErrorList.Add(new ResultErrorMessageBase(message, true));
        }

        public void AddSystemErrorMessage(Exception exception, string message = null)
        {
            this.ErrorList.Add(new ResultErrorMessageBase(GetExceptionMessage(exception, message), true));
        }

        /// <summary>
        /// The exception's message, after the given text when there is one.
        /// </summary>
        private static string GetExceptionMessage(Exception exception, string message)
        {
            if (string.IsNullOrEmpty(message)) { return exception?.Message; }
            return exception == null ? message : message + ": " + exception.Message;
        }

        public string Token { get; set; }

        public string RequestId { get; set; }

        public string AnswerId { get; set; }

        public string FlowId { get; set; }

        public string StyleId { get; set; }

        public string ScopeId { get; set; }

        public string SubscribedScopeId { get; set; }

        public List<CommunicationMessage> Messages { get; set; }
    }

    /// <summary>
    /// Result message with a typed result.
    /// </summary>
    [Serializable]
    public class ResultMessageWrapper<T> : ResultMessageWrapper, IResultMessageWrapperBase<T>
    {
        public T Result { get; set; }
    }
}
