using System.Collections.Generic;

namespace galvotor.Library.Language
{
    /// <summary>
    /// Entry point to the texts of the standard expressions.
    /// </summary>
    public static class Language
    {
        private static readonly LanguageProvider provider = new LanguageProvider();

        public static LanguageProvider GetLanguageProvider()
        {
            return provider;
        }
    }

    /// <summary>
    /// Gives the (English) text of a standard expression; an identifier without a text gives its
    /// name.
    /// </summary>
    public class LanguageProvider
    {
        private static readonly Dictionary<StandardExpressionIdentifierEnum, string> defaultTexts = new Dictionary<StandardExpressionIdentifierEnum, string>
        {
            { StandardExpressionIdentifierEnum.ValueOrSubcollection, "Value or subcollection" },
            { StandardExpressionIdentifierEnum.ValueOrSubcollection_Description, "The value, or a subcollection of values, to process." },
            { StandardExpressionIdentifierEnum.NotValidExpression, "The expression is not valid." }
        };

        public string GetStandardExpression(StandardExpressionIdentifierEnum identifier)
        {
            string text;
            return defaultTexts.TryGetValue(identifier, out text) ? text : identifier.ToString();
        }
    }
}
