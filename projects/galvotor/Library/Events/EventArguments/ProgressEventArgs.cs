using System;

namespace galvotor.Library.Events.EventArguments
{
    /// <summary>
    /// A progress report: the text describing the current status.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string status)
        {
            Status = status;
        }

        public string Status { get; private set; }
    }
}
