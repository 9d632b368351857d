namespace galvotor.Library.Logging
{
    /// <summary>
    /// Values rise with importance, so they can be compared numerically.
    /// </summary>
    public enum LogLevelEnum
    {
        Info = 0,
        Warning,
        Error,
        /// <summary>
        /// Above every level, so nothing is written.
        /// </summary>
        Off
    }
}
