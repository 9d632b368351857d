/*
 * Converts English nouns between singular and plural by testing word endings only. The rules are
 * checked in a fixed order, and the first one that matches wins. Both methods use the same
 * case-insensitive ending test and return null or empty input unchanged.
 */
using System;

namespace galvotor.Library.Language.Pluralization
{
    /// <summary>
    /// Simple English rules: "y" after a consonant becomes "ies" ("City" gives "Cities"); "s", "x",
    /// "z", "ch" and "sh" get "es"; any other noun gets "s". Singularize reverses these.
    /// </summary>
    internal sealed class EnPluralizationService : IPluralizationService
    {
        public string Pluralize(string singularNoun)
        {
            if (string.IsNullOrEmpty(singularNoun)) { return singularNoun; }
            // The length check keeps the index of the letter before "y" valid. A lone "y" skips
            // this rule and becomes "ys"; "Day" has a vowel before "y" and becomes "Days".
            if (EndsWith(singularNoun, "y") && singularNoun.Length > 1 && !IsVowel(singularNoun[singularNoun.Length - 2]))
            {
                return singularNoun.Substring(0, singularNoun.Length - 1) + "ies";
            }
            if (EndsWith(singularNoun, "s") || EndsWith(singularNoun, "x") || EndsWith(singularNoun, "z") || EndsWith(singularNoun, "ch") || EndsWith(singularNoun, "sh"))
            {
                return singularNoun + "es";
            }
            return singularNoun + "s";
        }

        public string Singularize(string pluralNoun)
        {
            if (string.IsNullOrEmpty(pluralNoun)) { return pluralNoun; }
            // Requiring more than three letters keeps a bare "ies" from turning into "y"; "Cities"
            // gives "City".
            if (EndsWith(pluralNoun, "ies") && pluralNoun.Length > 3)
            {
                return pluralNoun.Substring(0, pluralNoun.Length - 3) + "y";
            }
            // Only "es" is dropped, so "Boxes" gives "Box" and "Churches" gives "Church".
            if (EndsWith(pluralNoun, "ses") || EndsWith(pluralNoun, "xes") || EndsWith(pluralNoun, "zes") || EndsWith(pluralNoun, "ches") || EndsWith(pluralNoun, "shes"))
            {
                return pluralNoun.Substring(0, pluralNoun.Length - 2);
            }
            // Words ending in "ss" are kept as they are, so "Class" stays "Class", while "Cars"
            // gives "Car".
            if (EndsWith(pluralNoun, "s") && !EndsWith(pluralNoun, "ss"))
            {
                return pluralNoun.Substring(0, pluralNoun.Length - 1);
            }
            return pluralNoun;
        }

        private static bool EndsWith(string noun, string ending)
        {
            // Because case is ignored, "CITY" matches the lowercase rule endings.
            return noun.EndsWith(ending, StringComparison.InvariantCultureIgnoreCase);
        }

        private static bool IsVowel(char c)
        {
            return "aeiouAEIOU".IndexOf(c) >= 0;
        }
    }
}
