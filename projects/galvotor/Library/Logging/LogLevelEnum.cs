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
        /// Above every level; the program starts its logging with it (the loggers write every
        /// line whatever level they are given).
        /// </summary>
        Off
    }
}
