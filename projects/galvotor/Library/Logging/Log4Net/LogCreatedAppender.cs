namespace galvotor.Library.Logging.Log4Net
{
    public partial class Logger
    {
        private sealed partial class LogCreatedAppender
        {
            /// <summary>
            /// Hands the rendered line to the appender's subscribers, the owning logger among them.
            /// </summary>
            private void OnLogCreated(string message)
            {
                if (LogCreated != null)
                {
                    LogCreated(this, message);
                }
            }
        }
    }
}
