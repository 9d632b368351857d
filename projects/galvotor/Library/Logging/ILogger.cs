/*
 * Logger contract with Debug, Error, Fatal, Info and Warn levels; each has a plain message call
 * and a Format call taking params arguments, and Debug, Error and Fatal also accept an exception.
 */
using System;

namespace galvotor.Library.Logging
{
    public interface ILogger
    {
        void Debug(string message, Exception exception);

        void Debug(string message);

        void DebugFormat(string message, params object[] args);

        void Error(string message);

        void Error(string message, Exception exception);

        void ErrorFormat(string message, params object[] args);

        void Fatal(string message);

        void Fatal(string message, Exception exception);

        void FatalFormat(string message, params object[] args);

        void Info(string message);

        void InfoFormat(string message, params object[] args);

        void Warn(string message);

        void WarnFormat(string message, params object[] args);
    }
}
