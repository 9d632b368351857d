using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.UI
{
    /// <summary>
    /// Language Items for the account selection.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        /// <summary>
        /// Initializes a new instance of <see cref="LanguageItems"/>
        /// </summary>
        public LanguageItems()
        {
        }

        /// <summary>
        /// Label showing that account should be selected
        /// </summary>
        [LanguageItem("Select an account: ")]
        public string AccountLabelSelectAnAccount { get; set; }

        /// <summary>
        /// The attribute supplies the default text that is used when no translation exists for the
        /// selected language.
        /// </summary>
        [LanguageItem("There are no accounts available.")]
        public string AccountShowNoAccountSummaryLabel { get; set; }
    }
}
