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
    }
}
