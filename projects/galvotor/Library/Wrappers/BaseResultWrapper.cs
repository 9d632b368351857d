using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Messages;

namespace galvotor.Library.Wrappers
{
    /// <summary>
    /// Result wrapper whose messages are plain strings; successful while it holds no error.
    /// </summary>
    [Serializable]
    public class BaseResultWrapper : IBaseResultWrapper
    {
        private List<ErrorMessage> _ErrorList = new List<ErrorMessage>();
        private List<InformationMessage> _InformationList = new List<InformationMessage>();

        public bool IsSuccessful
        {
            get { return this.ErrorList == null || this.ErrorList.Count == 0; }
        }

        public List<ErrorMessage> ErrorList
        {
            get { return _ErrorList; }
            set { _ErrorList = value; }
        }

        public List<InformationMessage> InformationList
        {
            get { return _InformationList; }
            set { _InformationList = value; }
        }

        /// <summary>
        /// The error texts, one per line.
        /// </summary>
        public string GetErrorMessages()
        {
            return string.Join(Environment.NewLine, (this.ErrorList ?? new List<ErrorMessage>()).Select(e => e.Text));
        }

        /// <summary>
        /// The information texts, one per line.
        /// </summary>
        public string GetInformationMessages()
        {
            return string.Join(Environment.NewLine, (this.InformationList ?? new List<InformationMessage>()).Select(e => e.Text));
        }

        public void AddInfoMessage(string message)
        {
            this.InformationList.Add(new InformationMessage(message));
        }

        public void AddErrorMessage(string message)
        {
            this.ErrorList.Add(new ErrorMessage(message));
        }

        /// <summary>
        /// A system error is an error whose ErrorType is "SystemError".
        /// </summary>
        public void AddSystemErrorMessage(string message)
        {
            this.ErrorList.Add(new ErrorMessage(message) { ErrorType = "SystemError" });
        }
    }
}
