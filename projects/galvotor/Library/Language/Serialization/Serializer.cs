/*
 * Converts localized-string objects to the text form the parser reads, and converts that text
 * back. Serialize dispatches on the runtime type. A LocalizedString becomes its English text as a
 * quoted string, joined and formatted strings become join(...) and format(...) with recursively
 * serialized parts, a keyed string becomes its raw key, and anything else is quoted through
 * ToString. Deserialize parses the text and converts the result to an ILocalizedString. Null maps
 * to null in both directions.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Serialization.Parser;
using System.Linq;
using System.Text;

namespace galvotor.Library.Language.Serialization
{
    public static class Serializer
    {
        public static string Serialize(ILocalizedString localizedString)
        {
            if (localizedString == null) return null;
            return SerializeAnything(localizedString);
        }
        public static ILocalizedString Deserialize(string serialized)
        {
            if (serialized == null) return null;
            return Parser.SerializedLocalizedStringParser.ParseLocalizedString(serialized).ToLocalizedString();

        }

        private static string SerializeAnything(object s)
        {
            // The checks run in order, so a value that fits several types takes the first match.
            // Only the "en" text of a LocalizedString is written.
            if (s is LocalizedString)
                return SerializeAnything(((LocalizedString)s).GetString("en"));
            // The cast selects the typed overload; without it, the call would come back to this
            // object overload.
            if (s is JoinedLocalizedString)
                return SerializeAnything((JoinedLocalizedString)s);
            if (s is FormattedLocalizedString)
                return SerializeAnything((FormattedLocalizedString)s);
            // The key is written as is, with no quotes and no escaping.
            if (s is ILocalizedStringWithKey)
                return ((ILocalizedStringWithKey)s).GetKey();
            return SerializeAnything(s.ToString());
        }
        private static string SerializeAnything(FormattedLocalizedString s)
        {
            // Parts are joined by bare commas with no spaces, for example format("x","y").
            StringBuilder output = new StringBuilder("format(");
            output.Append(SerializeAnything(s.FormatString));
            foreach (var arg in s.FormatArgs)
            {
                output.Append(',');
                output.Append(SerializeAnything(arg));
            }
            output.Append(')');
            return output.ToString();
        }
        private static string SerializeAnything(JoinedLocalizedString s)
        {
            StringBuilder output = new StringBuilder("join(");
            output.Append(SerializeAnything(s.Separator));
            foreach (var arg in s.JoinArgs)
            {
                output.Append(',');
                output.Append(SerializeAnything(arg));
            }
            output.Append(')');
            return output.ToString();
        }
        /// <summary>
        /// Quotes and backslashes each get a preceding backslash, matching ParseQuoted, which
        /// accepts only those two after a backslash. For example, a"b\ becomes "a\"b\\".
        /// </summary>
        private static string SerializeAnything(string s)
        {
            StringBuilder output = new StringBuilder();
            output.Append('\"');
            foreach(char c in s)
            {
                if (c == '\"')
                    output.Append('\\');
                else if (c == '\\')
                    output.Append('\\');
                output.Append(c);
            }
            output.Append('\"');
            return output.ToString();
        }
    }
}
