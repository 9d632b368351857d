/*
 * Hands out one cached wrapper per language code and forwards Pluralize and Singularize to the
 * provider chosen for that code. Only "en_US" is mapped, to EnPluralizationService. Any other code
 * throws NotSupportedException, and nothing is cached for it.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.Language.Pluralization
{
    /// <summary>
    /// Provides the ability to convert a singular noun to its plural form.
    /// </summary>
    public class PluralizationService
    {
        private IPluralizationService innerProvider;

        private PluralizationService(IPluralizationService innerProvider)
        {
            this.innerProvider = innerProvider;
        }

        /// <summary>
        /// Static cache shared by all callers. Keys use the dictionary's default ordinal,
        /// case-sensitive comparison, so "en_us" misses the "en_US" entry and throws.
        /// </summary>
        private static Dictionary<string, PluralizationService> g_cache = new
            Dictionary<string, PluralizationService>();

        public static PluralizationService GetService()
        {
            return GetService("en_US");
        }

        public static PluralizationService GetService(string languageCode)
        {
            PluralizationService ps;

            if (!g_cache.TryGetValue(languageCode, out ps))
            {
                if (languageCode == "en_US")
                {
                    ps = new PluralizationService(new EnPluralizationService());
                }
                else
                {
                    throw new NotSupportedException("Not support pluralization for language: " + languageCode);
                }

                g_cache.Add(languageCode, ps);
            }

            return ps;
        }

        public string Pluralize(string singlarNoun)
        {
            return this.innerProvider.Pluralize(singlarNoun);
        }

        public string Singularize(string pluralNoun)
        {
            return this.innerProvider.Singularize(pluralNoun);
        }
    }
}
