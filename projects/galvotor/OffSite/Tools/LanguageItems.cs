/*
 * Declares one language item property, the read-more link text, tagged with its LanguageItem
 * attribute text.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Tools
{
    public class LanguageItems : LanguageItemsBase
    {
        [LanguageItem("Read more")]
        public string NewsGeneratorLinkTextReadMore { get; set; }
    }
}
