using galvotor.Library.Language.Objects;
using System.Collections.Generic;

namespace galvotor.Library.Language
{
    public static partial class LanguageManager
    {
        /// <summary>The data half of the pack wrapper: the translations of one <see cref="LanguagePack"/> indexed for lookup.</summary>
        sealed partial class LanguagePackForManager
        {
            /// <summary>Fills the index from the pack; deleted items and deleted attributes are left out.</summary>
            private void generate()
            {
                if (this.pack?.TranslationItems == null) { return; }
                foreach (var translationItem in this.pack.TranslationItems)
                {
                    if (translationItem == null || translationItem.IsDeleted || translationItem.MemberAttribute == null) { continue; }
                    Dictionary<string, Dictionary<LanguageAttributeTypeEnum, string>> items;
                    if (!this.completePack.TryGetValue(translationItem.MemberClassName ?? string.Empty, out items))
                    {
                        items = new Dictionary<string, Dictionary<LanguageAttributeTypeEnum, string>>();
                        this.completePack.Add(translationItem.MemberClassName ?? string.Empty, items);
                    }
                    Dictionary<LanguageAttributeTypeEnum, string> texts;
                    if (!items.TryGetValue(translationItem.MemberName ?? string.Empty, out texts))
                    {
                        texts = new Dictionary<LanguageAttributeTypeEnum, string>();
                        items.Add(translationItem.MemberName ?? string.Empty, texts);
                    }
                    foreach (var memberAttribute in translationItem.MemberAttribute)
                    {
                        if (memberAttribute == null || memberAttribute.IsDeleted) { continue; }
                        // A later attribute of the same type overrides an earlier one.
                        texts[memberAttribute.LanguageAttributeType] = memberAttribute.MemberText;
                    }
                }
            }

            /// <summary>Gets the translation of an item, or null when the pack has none.</summary>
            /// <param name="typeName">The full name of the type on which the item is placed.</param>
            /// <param name="itemName">The name of the item ("Name()" for methods).</param>
            /// <param name="translationType">The <see cref="LanguageAttributeTypeEnum"/> of the translation.</param>
            internal string Get(string typeName, string itemName, LanguageAttributeTypeEnum translationType)
            {
                Dictionary<string, Dictionary<LanguageAttributeTypeEnum, string>> items;
                Dictionary<LanguageAttributeTypeEnum, string> texts;
                string text;
                if (typeName != null && itemName != null
                    && this.completePack.TryGetValue(typeName, out items)
                    && items.TryGetValue(itemName, out texts)
                    && texts.TryGetValue(translationType, out text))
                {
                    return text;
                }
                return null;
            }

            /// <summary>Gets the <see cref="LanguagePack"/> this index was built from.</summary>
            internal LanguagePack GetLanguagePack()
            {
                return this.pack;
            }
        }
    }
}
