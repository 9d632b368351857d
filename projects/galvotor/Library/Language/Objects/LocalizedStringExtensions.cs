namespace galvotor.Library.Language.Objects
{
    public static class LocalizedStringExtensions
    {
        /// <summary>
        /// Formats <paramref name="format"/> with <paramref name="args"/>, see <see cref="LocalizedString.Format(ILocalizedString, object[])"/>.
        /// </summary>
        public static ILocalizedString Format(this ILocalizedString format, params object[] args)
        {
            return LocalizedString.Format(format, args);
        }
    }
}
