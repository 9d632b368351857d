/*
 * Handles identifiers for connections without quoted-identifier support. Names pass through
 * unchanged in both directions, and the reported quote prefix and suffix are both c_strIdQuote.
 * The command-builder checks accept null or that same string for a new prefix or suffix and raise
 * an invalid-argument error for anything else. The class keeps no instance state, so one shared
 * instance serves every caller.
 */
using fendevio.lib.com;

namespace fendevio.data.oledb.core.engines.dbms.isc_base
{
    // ------------------------------------------------------------------------

    internal sealed class IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d1 : EngineSvc__ObjectIdentifierBuilder
    {
        // --------------------------------------------------------------------

        private static readonly string c_strIdQuote = string.Empty;

        private static readonly EngineSvc__ObjectIdentifierBuilder sm_Instance = new IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d1();

        // --------------------------------------------------------------------

        private IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d1()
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
            // Nothing is escaped: the name is returned exactly as given, null included.
            quotedIdentifier = unquotedIdentifier;
        }

        // --------------------------------------------------------------------

        public UnquoteIdentifierResultCode UnquoteIdentifier(ref tagEngineSvcCtx ctx, string quotedIdentifier, out string unquotedIdentifier)
        {
            unquotedIdentifier = quotedIdentifier;

            // Every input, even one that begins with a quote character, is reported as having been
            // unquoted.
            return UnquoteIdentifierResultCode.original_id_was_unquoted;
        }

        // --------------------------------------------------------------------

        public string GetQuotePrefix(ref tagEngineSvcCtx ctx, string userQuotePrefix)
        {
            // The caller's requested prefix is ignored.
            return c_strIdQuote;
        }

        // --------------------------------------------------------------------

        public string GetQuoteSuffix(ref tagEngineSvcCtx ctx, string userQuoteSuffix)
        {
            return c_strIdQuote;
        }

        // --------------------------------------------------------------------

        public bool CommandBuilder__CheckNewQuotePrefix(ref tagEngineSvcCtx ctx, ref string newQuotePrefix)
        {
            // Null is accepted without error and leaves nothing to apply, hence the false result.
            if(newQuotePrefix == null)
                return false;

            // Only the value that GetQuotePrefix reports passes, so writing back what was read
            // succeeds.
            if(newQuotePrefix != c_strIdQuote)
                Helper__ThrowArgError__BadQuotePrefixValue(newQuotePrefix);

            // Every path that returns at all returns false.
            return false;
        }

        // --------------------------------------------------------------------

        public bool CommandBuilder__CheckNewQuoteSuffix(ref tagEngineSvcCtx ctx, ref string newQuoteSuffix)
        {
            // As with the prefix, null passes silently and only the value GetQuoteSuffix reports
            // is accepted.
            if(newQuoteSuffix == null)
                return false;

            if(newQuoteSuffix != c_strIdQuote)
                Helper__ThrowArgError__BadQuoteSuffixValue(newQuoteSuffix);

            return false;
        }

        // --------------------------------------------------------------------

        private static void Helper__ThrowArgError__BadQuotePrefixValue(string newQuotePrefix)
        {
            // This message gets one argument, the rejected value. The cn_d3 builder also pushes
            // the accepted quote.
            var exc = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, ErrSourceID.OleDbCommandBuilder, ErrMessageID.cmd_builder_err__set_bad_QuotePrefix__1);

            exc.push(newQuotePrefix);

            // The error is raised with "newQuotePrefix" as the parameter name.
            ThrowSysError.invalid_arg(exc, "newQuotePrefix");
        }

        // --------------------------------------------------------------------

        private static void Helper__ThrowArgError__BadQuoteSuffixValue(string newQuoteSuffix)
        {
            var exc = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, ErrSourceID.OleDbCommandBuilder, ErrMessageID.cmd_builder_err__set_bad_QuoteSuffix__1);

            exc.push(newQuoteSuffix);

            ThrowSysError.invalid_arg(exc, "newQuoteSuffix");
        }
    }
}
