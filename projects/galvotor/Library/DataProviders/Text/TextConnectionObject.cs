using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Text
{
    /// <summary>
    /// Provider for text files. Has an instance, basically, by reason of FileLocations.
    /// As a whole, these settings take effect for every file.
    /// </summary>
    public class TextConnectionObject
    {
        /// <summary>
        /// The files to use as a source. Files either all need to have the same format (available settings) or you
        /// need to use the provider for each file individually.
        /// </summary>
        private readonly List<string> fileLocations = new List<string>();

        /// <summary>
        /// Defaults apply to any key missing from a connection string, because the builder only
        /// overwrites keys that are present.
        /// </summary>
        private char delimiter = ',';
        private char quote = '"';
        /// <summary>
        /// Escape defaults to the quote character, so a quote inside a quoted value is written as
        /// two quotes.
        /// </summary>
        private char escape = '"';
        private char comment = '#';
        /// <summary>
        /// This is kept as a name rather than an Encoding object so it can round-trip through a
        /// connection string as plain text.
        /// </summary>
        private string encoding = "UTF-8";

        /// <summary>
        /// The files to use as a source. Files either all need to have the same format (available settings) or you
        /// need to use the provider for each file individually.
        /// </summary>
        public List<string> FileLocations
        {
            // There is no setter, so callers and the builder fill this list in place. Reading a
            // connection string appends to it rather than replacing it.
            get { return fileLocations; }
        }
        /// <summary>
        /// The character delimiting the values
        /// </summary>
        /// <returns>The character delimiting the values (default: ,)</returns>
        public char Delimiter
        {
            get { return delimiter; }
            // Any char is accepted, including '\0', which the builder stores when the key's value
            // is empty.
            set { delimiter = value; }
        }
        /// <summary>
        /// The character that is quoting strings
        /// </summary>
        /// <returns>The character that is quoting strings (default: ")</returns>
        public char Quote
        {
            get { return quote; }
            set { quote = value; }
        }
        /// <summary>
        /// The character that is escaping strings (for string values, you should use the same character as the quoting character)
        /// </summary>
        /// <returns>The character that is escaping strings (for string values, you should use the same character as the quoting character) (default: ")</returns>
        public char Escape
        {
            get { return escape; }
            set { escape = value; }
        }
        /// <summary>
        /// The character that starts a comment line (when this is the first character in a line).
        /// </summary>
        /// <returns>The character that starts a comment line (when this is the first character in a line) (default: #)</returns>
        public char Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        /// <summary>
        /// The encoding of the text files
        /// </summary>
        /// <returns>The encoding of the text files (default: UTF-8)</returns>
        public string Encoding
        {
            get { return encoding; }
            // This can become null when the connection string holds an empty Encoding value. The
            // UTF-8 default does not come back.
            set { encoding = value; }
        }
    }
}
