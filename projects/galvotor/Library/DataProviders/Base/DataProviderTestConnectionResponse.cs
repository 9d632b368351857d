/*
 * The outcome of a connection test: a success flag, a message and any exception, all fixed at
 * construction and read-only afterwards.
 */
using System;

namespace galvotor.Library.DataProviders.Base
{
    public class DataProviderTestConnectionResponse : IDataProviderTestConnectionResponse
    {
        private bool _success;
        private string _message = string.Empty;
        private Exception _exception;

        /// <summary>
        /// On success, TestConnection passes an empty message and a null exception.
        /// </summary>
        public DataProviderTestConnectionResponse(bool success, string message, Exception ex)
        {
            _success = success;
            _message = message;
            _exception = ex;
        }

        /// <summary>
        /// A shortcut for a failure that copies ex.Message, so ex must not be null.
        /// </summary>
        public DataProviderTestConnectionResponse(Exception ex)
        {
            _success = false;
            _message = ex.Message;
            _exception = ex;
        }



        #region IDataProviderTestConnectionResponse Members

        public bool Success
        {
            get { return _success; }
        }

        public string Message
        {
            get { return _message; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }

        #endregion
    }
}
