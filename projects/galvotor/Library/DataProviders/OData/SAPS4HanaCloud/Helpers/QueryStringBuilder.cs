/*
 * Builds a query string piece by piece after an optional prefix. The first non-blank piece is
 * preceded by the first separator and each later piece by the other separator.
 */
using System.Linq;
using System.Text;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers
{
    public class QueryStringBuilder
    {
        private bool _first = true;
        private string _firstseparator = "?";
        private string _separator = "$";
        private StringBuilder _sb = new StringBuilder();

        public QueryStringBuilder(string prefix, string firstseparator, string separator)
        {
            _sb.Append(prefix);
            _separator = separator;
            _firstseparator = firstseparator;
        }

        public QueryStringBuilder(string firstseparator, string separator)
        {
            _separator = separator;
            _firstseparator = firstseparator;
        }

        /// <summary>
        /// value must not be null, since ToString is called on it.
        /// </summary>
        public void Append(object value)
        {
            Append(value.ToString());
        }

        public void Append(string text)
        {
            // Blank pieces are skipped without using up the first separator, so the result is
            // still "A?x&y" when an empty piece came first.
            if (string.IsNullOrWhiteSpace(text))
                return;

            if (_first)
                _sb.Append(_firstseparator);
            else
                _sb.Append(_separator);

            _sb.Append(text);
            _first = false;
        }

        public override string ToString()
        {
            return _sb.ToString();
        }
    }
}
