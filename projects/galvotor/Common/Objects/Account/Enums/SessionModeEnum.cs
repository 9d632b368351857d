using galvotor.Library.Language.Objects.Attributes;

// ReSharper disable CheckNamespace

namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// How a session was started. Zero is Unknown, so an unset value reads as Unknown.
    /// </summary>
    public enum SessionModeEnum
    {
        /// <summary>
        /// The attribute argument is the display label for each member.
        /// </summary>
        [LanguageDisplayName("Unknown")]
        Unknown = 0,

        [LanguageDisplayName("Manual")]
        Manual = 1,

        [LanguageDisplayName("Scheduler")]
        Scheduler = 2,
        /// <summary>
        /// Names the callers use for the same modes: a session opened by the user online is
        /// Manual; the scheduled (offline) run, which the portal reports as run by the scheduler
        /// (CollectorServer), is Scheduler; Default is an unset mode.
        /// </summary>
        Default = Unknown,
        Online = Manual,
        Offline = Scheduler,
        CollectorServer = Scheduler,
    }
}
