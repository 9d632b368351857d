/*
 * Quotes and unquotes identifiers, supplies the quote prefix and suffix, and checks proposed ones;
 * every method takes the context by ref.
 */
namespace fendevio.data.oledb.core.engines
{
    /// <summary>
    /// The three outcomes UnquoteIdentifier can report.
    /// </summary>
    enum UnquoteIdentifierResultCode
    {
        original_id_was_quoted,
        original_id_was_unquoted,
        original_id_has_bad_format,
    }

    interface EngineSvc__ObjectIdentifierBuilder: EngineSvc
    {
        void QuoteIdentifier(ref tagEngineSvcCtx ctx, string unquotedIdentifier, out string quotedIdentifier);
        UnquoteIdentifierResultCode UnquoteIdentifier(ref tagEngineSvcCtx ctx, string quotedIdentifier, out string unquotedIdentifier);

        string GetQuotePrefix(ref tagEngineSvcCtx ctx, string currentQuotePrefix);
        string GetQuoteSuffix(ref tagEngineSvcCtx ctx, string currentQuoteSuffix);

        /// <summary>
        /// The new value is passed by ref, so the check may also change it.
        /// </summary>
        bool CommandBuilder__CheckNewQuotePrefix(ref tagEngineSvcCtx ctx, ref string newQuotePrefix);
        bool CommandBuilder__CheckNewQuoteSuffix(ref tagEngineSvcCtx ctx, ref string newQuoteSuffix);
    }
}
