/*
 * Turns an enum type's members into display-name and value pairs, with the name translated for the
 * given culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using galvotor.Library.Language;

namespace galvotor.Library.Language
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Takes an Enum type and returns a list of the custom 
        /// enum translations, marked with [DisplayName]
        /// </summary>
        public static IEnumerable<TranslatedEnumItem> GetItemsWithTranslatedDisplayNames(this Type type, string language_cultureinfo)
        {
            // Non-enum types produce an empty sequence instead of an error.
            if(type.IsEnum)
            {
                var members = Enum.GetNames(type);
                foreach (var item in members)
                {
                    var member = type.GetField(item);
                    // Parsing the member name back gives the boxed enum value that goes with each
                    // translated name.
                    yield return new TranslatedEnumItem {
                        DisplayName = LanguageManager.GetDisplayName(member).GetString(language_cultureinfo),
                        Value = Enum.Parse(type, item)
                    };
                }
            }
        }
    }
}
