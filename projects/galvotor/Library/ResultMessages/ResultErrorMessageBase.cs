using System;

namespace galvotor.Library.ResultMessages
{
    /// <summary>
    /// An error carried in a result message.
    /// </summary>
    [Serializable]
    public class ResultErrorMessageBase
    {
        public ResultErrorMessageBase()
        {
        }

        public ResultErrorMessageBase(string message, bool isSystemError = false)
        {
            Message = message;
            IsSystemError = isSystemError;
        }

        /// <summary>
        /// The error text.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// True for an internal failure, false for an error meant for the user.
        /// </summary>
        public bool IsSystemError { get; set; }
    }
}
