using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
    /// <summary>
    /// A list item with a language independent value and a localized label. 
    /// </summary>
    public class LocalizedListItem : ILocalizedListItem
    {
        /// <summary>
        /// The backing fields are only reached through the properties; both stay null when the
        /// parameterless constructor is used.
        /// </summary>
        private ILocalizedString label;
        private object value;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LocalizedListItem() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="label">The unique, localized label.</param>
        /// <param name="value">The language independent value.</param>
        public LocalizedListItem(ILocalizedString label, object value)
        {
            // Assigning through the properties keeps one path for setting the label and value.
            this.Label = label;
            this.Value = value;
        }

        /// <summary>
        /// Constructor. Wraps the string label into an <see cref="ILocalizedString"/>.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="value">The value.</param>
        public LocalizedListItem(string label, object value) : this(new LocalizedString(label), value) { }

        /// <summary>
        /// The unique, localized label.
        /// </summary>
        public ILocalizedString Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// The language independent value.
        /// </summary>
        public object Value
        {
            // The parameter named value hides the field, so the setter has to use this.value.
            get { return value; }
            set { this.value = value; }
        }
    }
}
