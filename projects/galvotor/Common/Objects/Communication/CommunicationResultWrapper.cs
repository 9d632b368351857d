using System;
using System.Collections.Generic;

namespace galvotor.Common.Objects.Communication
{
    /// <summary>
    /// A portal result as the program keeps it: the result with the server's error and
    /// information messages and its time stamp. Successful while it holds no error. The result
    /// starts as a new T where T has a parameterless constructor (lists, result objects), so
    /// callers can add to it; otherwise as default(T).
    /// </summary>
    [Serializable]
    public class CommunicationResultWrapper<T>
    {
        #region Members

        List<string> _ErrorList = new List<string>();
        List<string> _InformationList = new List<string>();
        T _Result = CreateResult();

        #endregion

        #region Public Properties

        public bool IsSuccessful
        {
            get { return this.ErrorList == null || this.ErrorList.Count == 0; }
        }

        public List<string> ErrorList
        {
            get { return _ErrorList; }
            set { _ErrorList = value; }
        }

        public List<string> InformationList
        {
            get { return _InformationList; }
            set { _InformationList = value; }
        }

        /// <summary>
        /// The server's time of the answer, for the next request of what changed since.
        /// </summary>
        public DateTimeOffset? LastServerTimeStamp { get; set; }

        public T Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        #endregion

        #region Public Methods

        public void AddErrorMessage(string message)
        {
            if (this.ErrorList == null)
            {
                this.ErrorList = new List<string>();
            }
            this.ErrorList.Add(message);
        }

        /// <summary>
        /// The error messages, one per line.
        /// </summary>
        public string GetErrorMessages()
        {
            return string.Join(Environment.NewLine, this.ErrorList ?? new List<string>());
        }

        #endregion

        #region Private Methods

        private static T CreateResult()
        {
            Type type = typeof(T);
            if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return default(T);
            }
            return (T)Activator.CreateInstance(type);
        }

        #endregion
    }
}
