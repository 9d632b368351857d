/*
 * Declares a language-item class whose string property gets its translation for a language code,
 * with the attribute text as default.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Language.Helpers
{
    public class LanguageItems : LanguageItemsBase
    {
        private string pathFormat;

        /// <summary>Format which joins two path elements: "{0}.{1}"</summary>
        [LanguageItem("{0}.{1}")]
        public string PathFormat { get => pathFormat; set => pathFormat = value; }
    }
}
