/*
 * Defines an exception type carrying a message and, optionally, an underlying cause.
 */
using System;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
    public class AfasDataProviderException : Exception
    {
        public AfasDataProviderException(string Message) : base(Message) { }
        /// <summary>
        /// The cause becomes InnerException, keeping its own stack trace.
        /// </summary>
        public AfasDataProviderException(string message, Exception innerException) : base(message, innerException) { }
    }
}
