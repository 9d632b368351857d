using System.Linq;

namespace galvotor.Library.Language.Objects
{
    /// <summary>
    /// ILocalizedString implementation using the new Key format.
    /// </summary>
    public class TranslationKeyLocalizedString : ILocalizedStringWithKey
    {
        private string key;

        public TranslationKeyLocalizedString(string translationKey)
        {
            this.key = translationKey;
        }

        /// <summary>
        /// The key as given, so a string read back by the serializer is written out again as the same key.
        /// </summary>
        public string GetKey()
        {
            return this.key;
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public string GetString(string languageCode)
        {
            // The key layout is namespace.member.type. For example, "A.B.Name.2" gives namespace
            // "A.B", member "Name" and type 2. A key with one part, or a non-numeric last part,
            // throws.
            var splitKey = this.key.Split('.');

            var nameSpace = string.Join(".", splitKey.Take(splitKey.Length - 2));

            var memberInfo = splitKey[splitKey.Length - 2];

            var enType = (LanguageAttributeTypeEnum)int.Parse(splitKey[splitKey.Length - 1]);

            return
                LanguageManager.GetTranslatedItem(nameSpace, memberInfo, enType, languageCode);
        }
    }
}
