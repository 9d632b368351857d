/*
 * Handles double-quote identifiers. QuoteIdentifier wraps a name in double quotes and doubles
 * every quote inside it. UnquoteIdentifier reverses that and classifies its input as unquoted,
 * quoted or badly formed. The quote prefix and suffix are always a single double quote, and the
 * command-builder checks reject null and every other value. One shared stateless instance serves
 * every caller.
 */
using System.Text;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.engines.dbms.isc_base
{
    // ------------------------------------------------------------------------

    internal sealed class IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d3 : EngineSvc__ObjectIdentifierBuilder
    {
        // --------------------------------------------------------------------

        private const char   c_chIdQuote  = '"';
        private const string c_strIdQuote = "\"";

        private static readonly EngineSvc__ObjectIdentifierBuilder sm_Instance = new IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d3();

        // --------------------------------------------------------------------

        private IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d3()
        {
        }

        // --------------------------------------------------------------------

        public static EngineSvc__ObjectIdentifierBuilder Create()
        {
            return sm_Instance;
        }

        // --------------------------------------------------------------------

        public void QuoteIdentifier(ref tagEngineSvcCtx ctx, string unquotedIdentifier, out string quotedIdentifier)
        {
            quotedIdentifier = null;

            // Inner quotes are counted first so the builder can be sized exactly.
            int nQuotes = 0;

            // A null identifier throws NullReferenceException here.
            foreach(char ch in unquotedIdentifier)
            {
                if(ch == c_chIdQuote)
                    ++nQuotes;
            }

            // Two outer quotes plus one extra character per inner quote. For a"b this is 2 + 1 + 3
            // = 6, the length of "a""b".
            var sb = new StringBuilder(2 + nQuotes + unquotedIdentifier.Length);

            sb.Append(c_chIdQuote);

            // When nothing needs doubling, the name is appended in one piece.
            if(nQuotes == 0)
            {
                sb.Append(unquotedIdentifier);
            }
            else
            {
                foreach(char ch in unquotedIdentifier)
                {
                    // Each inner quote is written twice, so a"b becomes a""b between the outer
                    // quotes.
                    if(ch == c_chIdQuote)
                        sb.Append(ch);

                    sb.Append(ch);
                }
            }

            sb.Append(c_chIdQuote);

            quotedIdentifier = sb.ToString();
        }

        // --------------------------------------------------------------------

        public UnquoteIdentifierResultCode UnquoteIdentifier(ref tagEngineSvcCtx ctx, string quotedIdentifier, out string unquotedIdentifier)
        {
            unquotedIdentifier = null;

            int len = quotedIdentifier.Length;

            // Empty input, or input that does not start with a quote, comes back unchanged and is
            // reported as unquoted. A null input throws at Length.
            if(len == 0 || quotedIdentifier[0] != c_chIdQuote)
            {
                unquotedIdentifier = quotedIdentifier;

                return UnquoteIdentifierResultCode.original_id_was_unquoted;
            }

            var sb = new StringBuilder();

            // Starts after the opening quote.
            int pos = 1;

            while(pos != len)
            {
                char ch = quotedIdentifier[pos];

                ++pos;

                if(ch != c_chIdQuote)
                {
                    sb.Append(ch);
                    continue;
                }

                // A quote that is the last character closes the name. "a""b" ends here with a"b,
                // and "" gives an empty name.
                if(pos == len)
                {
                    unquotedIdentifier = sb.ToString();

                    return UnquoteIdentifierResultCode.original_id_was_quoted;
                }

                // A quote followed by anything other than a second quote, as in "a"b, closes the
                // name too early and is treated as bad format.
                if(quotedIdentifier[pos] != c_chIdQuote)
                    break;

                // A doubled quote yields one quote, and both characters are consumed.
                sb.Append(ch);

                ++pos;
            }

            // Reached after the break above, or when the input ends without a closing quote, as in
            // "ab or a lone ". The original string is returned with the bad-format code.
            unquotedIdentifier = quotedIdentifier;

            return UnquoteIdentifierResultCode.original_id_has_bad_format;
        }

        // --------------------------------------------------------------------

        public string GetQuotePrefix(ref tagEngineSvcCtx ctx, string currentQuotePrefix)
        {
            return c_strIdQuote;
        }

        // --------------------------------------------------------------------

        public string GetQuoteSuffix(ref tagEngineSvcCtx ctx, string currentQuoteSuffix)
        {
            return c_strIdQuote;
        }

        // --------------------------------------------------------------------

        public bool CommandBuilder__CheckNewQuotePrefix(ref tagEngineSvcCtx ctx, ref string newQuotePrefix)
        {
            // Unlike the pass-through builder, this one treats null as an error.
            if(newQuotePrefix == null)
                ThrowSysError.argument_is_null(ErrSourceID.OleDbCommandBuilder, "set_QuotePrefix", "newQuotePrefix");

            // Only a single double quote is accepted. Every path that returns at all returns
            // false.
            if(newQuotePrefix != c_strIdQuote)
                Helper__ThrowArgError__BadQuotePrefixValue(newQuotePrefix);

            return false;
        }

        // --------------------------------------------------------------------

        public bool CommandBuilder__CheckNewQuoteSuffix(ref tagEngineSvcCtx ctx, ref string newQuoteSuffix)
        {
            // The same rules as for the prefix: null is an error, and anything other than a single
            // double quote is rejected.
            if(newQuoteSuffix == null)
                ThrowSysError.argument_is_null(ErrSourceID.OleDbCommandBuilder, "set_QuoteSuffix", "newQuoteSuffix");

            if(newQuoteSuffix != c_strIdQuote)
                Helper__ThrowArgError__BadQuoteSuffixValue(newQuoteSuffix);

            return false;
        }

        // --------------------------------------------------------------------

        private static void Helper__ThrowArgError__BadQuotePrefixValue(string newQuotePrefix)
        {
            var exc = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, ErrSourceID.OleDbCommandBuilder, ErrMessageID.cmd_builder_err__set_bad_QuotePrefix__2);

            // The message receives both the rejected value and the one accepted quote.
            exc.push(newQuotePrefix).push(c_strIdQuote);

            ThrowSysError.invalid_arg(exc, "newQuotePrefix");
        }

        // --------------------------------------------------------------------

        private static void Helper__ThrowArgError__BadQuoteSuffixValue(string newQuoteSuffix)
        {
            var exc = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, ErrSourceID.OleDbCommandBuilder, ErrMessageID.cmd_builder_err__set_bad_QuoteSuffix__2);

            exc.push(newQuoteSuffix).push(c_strIdQuote);

            ThrowSysError.invalid_arg(exc, "newQuoteSuffix");
        }
    }
}
