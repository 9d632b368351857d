namespace galvotor.Library.BaseObjects
{
    /// <summary>
    /// Levels rise in severity from None at 0 to BreakApplication at 6, so the values can be
    /// compared numerically.
    /// </summary>
    public enum SeverityEnum
    {
        None = 0,
        Info = 1,
        WarningContinue = 2,
        WarningSkip = 3,
        ErrorSkip = 4,
        BreakProcess = 5,
        BreakApplication = 6,
        /// <summary>
        /// The default of validation attributes: a failed validation skips the record.
        /// </summary>
        Validation = ErrorSkip,
        Fail = ErrorSkip,
        Error = ErrorSkip,
        /// <summary>
        /// Names of the action-data and export code: NoChange = None, Information = Info, Warning =
        /// WarningContinue, ContinueWithActionState = WarningContinue (the highest level that goes on
        /// with the record), Critical = WarningSkip (the highest warning; above it is an error).
        /// </summary>
        NoChange = None,
        Information = Info,
        Warning = WarningContinue,
        ContinueWithActionState = WarningContinue,
        Critical = WarningSkip
    }
}
