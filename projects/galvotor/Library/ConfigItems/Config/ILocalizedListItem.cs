using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
    /// <summary>
    /// A list item with a language independent value and a localized label.
    /// </summary>
    public interface ILocalizedListItem
    {
        /// <summary>
        /// The unique, localized label.
        /// </summary>
        ILocalizedString Label { get; }

        /// <summary>
        /// The language independent value.
        /// </summary>
        object Value { get; }
    }
}
