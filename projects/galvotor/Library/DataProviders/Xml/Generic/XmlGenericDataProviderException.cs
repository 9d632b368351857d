/*
 * Exception type for reporting failures, built from a message alone or with a wrapped cause.
 */
using System;

namespace galvotor.Library.DataProviders.Xml.Generic {

    public class XmlGenericDataProviderException : Exception {

        public XmlGenericDataProviderException(string Message) : base(Message) {}
        /// <summary>
        /// Keeps the original failure available through InnerException.
        /// </summary>
        public XmlGenericDataProviderException(string message, Exception innerException) : base(message, innerException){}
    }
}
