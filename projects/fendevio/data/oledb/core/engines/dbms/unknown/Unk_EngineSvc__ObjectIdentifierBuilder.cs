/*
 * Quotes and unquotes identifiers for engines that have no specific handling, and checks the quote
 * characters a command builder tries to set. Every method reads the quote prefix and suffix from
 * the connection's literal list through ctx on each call, so the service keeps no state and one
 * shared instance serves all connections. When the data source reports no quoted-identifier
 * support, identifiers pass through unchanged and the only accepted prefix or suffix is empty.
 * Inside a quoted identifier, a literal suffix is written as two suffixes: QuoteIdentifier doubles
 * them and UnquoteIdentifier collapses them, and both scan with Helper__TestSeq.
 */
using System.Text;
using System.Data.OleDb;
using System.Data.Common;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;
using System.Data.OleDb;
using System.Data.Common;
using fendevio.lib.com;
namespace fendevio.data.oledb.core.engines.dbms.unknown
{
   internal class Unk_EngineSvc__ObjectIdentifierBuilder:
      EngineSvc__ObjectIdentifierBuilder,
      EngineSvc
   {
      private Unk_EngineSvc__ObjectIdentifierBuilder()
      {
      } //ctor
      private static readonly EngineSvc__ObjectIdentifierBuilder sm_Instance=new Unk_EngineSvc__ObjectIdentifierBuilder();
      public
      static
      EngineSvc__ObjectIdentifierBuilder
      Create()
      {
         return sm_Instance;
      } //method Create
      
     #region Internal methods
      /// <summary>
      /// Wraps the identifier in the prefix and suffix and doubles each occurrence of the suffix
      /// inside it. For example, with a double quote as both, a"b becomes "a""b". Only the suffix
      /// is searched for, so a prefix that differs from the suffix is copied inside unchanged.
      /// </summary>
      public
      void
      QuoteIdentifier(ref tagEngineSvcCtx ctx,string unquotedIdentifier,out string quotedIdentifier)
      {
         quotedIdentifier=null;
         Core_DbLiteralInfoList DbLiterals=ctx.CoreConnection.Dangerous__GetDbLiterals(ctx.Connection);
         if(! DbLiterals.HasSupportForQuotedIdentifier())
         {
            quotedIdentifier=unquotedIdentifier;
            return;
         } //if
         string QuotePrefix=DbLiterals.Get__QuotePrefix();
         string QuoteSuffix=DbLiterals.Get__QuoteSuffix();
         StringBuilder result=new StringBuilder();
         result.Append(QuotePrefix);
         for(int pos=0,Count=unquotedIdentifier.Length;pos!=Count;)
         {
            // The suffix test comes before the single-character copy, so a multi-character suffix
            // is doubled as a unit rather than character by character.
            if(! Helper__TestSeq(unquotedIdentifier,pos,QuoteSuffix))
            {
               result.Append(unquotedIdentifier[pos]);
               ++pos;
            }
            else
            {
               result.Append(QuoteSuffix);
               result.Append(QuoteSuffix);
               pos+=QuoteSuffix.Length;
            } //if
         } //for pos
         result.Append(QuoteSuffix);
         quotedIdentifier=result.ToString();
      } //method QuoteIdentifier
      
      
      /// <summary>
      /// Reverses QuoteIdentifier. Returns original_id_was_unquoted with the input unchanged when
      /// quoting is unsupported, the input is empty or the input does not start with the prefix.
      /// Returns original_id_was_quoted with the inner text when a single suffix ends the input
      /// exactly. Otherwise returns original_id_has_bad_format with the input unchanged.
      /// </summary>
      public
      UnquoteIdentifierResultCode
      UnquoteIdentifier(ref tagEngineSvcCtx ctx,string quotedIdentifier,out string unquotedIdentifier)
      {
         unquotedIdentifier=null;
         Core_DbLiteralInfoList DbLiterals=ctx.CoreConnection.Dangerous__GetDbLiterals(ctx.Connection);
         if(! DbLiterals.HasSupportForQuotedIdentifier())
         {
            unquotedIdentifier=quotedIdentifier;
            return UnquoteIdentifierResultCode.original_id_was_unquoted;
         } //if
         int Count=quotedIdentifier.Length;
         if(Count==0) // An empty identifier
         {
            unquotedIdentifier=quotedIdentifier;
            return UnquoteIdentifierResultCode.original_id_was_unquoted;
         } //if
         string QuotePrefix=DbLiterals.Get__QuotePrefix();
         string QuoteSuffix=DbLiterals.Get__QuoteSuffix();
         if(! Helper__TestSeq(quotedIdentifier,0,QuotePrefix))
         {
            unquotedIdentifier=quotedIdentifier;
            return UnquoteIdentifierResultCode.original_id_was_unquoted;
         } //if
         StringBuilder result=new StringBuilder();
         // Traces with a double quote as both prefix and suffix: "a""b" yields a"b and was_quoted.
         // "ab"c stops at the lone suffix followed by c and gives bad format. "ab has no closing
         // suffix, so the loop runs to the end and also gives bad format.
         for(int pos=QuotePrefix.Length;pos!=Count;)
         {
            if(! Helper__TestSeq(quotedIdentifier,pos,QuoteSuffix))
            {
               result.Append(quotedIdentifier[pos]);
               ++pos;
            }
            else
            {
               // A suffix either ends the string, which closes the identifier, or must be followed
               // by a second suffix that stands for one literal suffix.
               pos+=QuoteSuffix.Length;
               if(pos!=Count)
               {
                  if(! Helper__TestSeq(quotedIdentifier,pos,QuoteSuffix))
                  {
                     // A lone suffix with more text after it leaves the loop and goes to the
                     // bad-format result.
                     break;
                  } //if
                  result.Append(QuoteSuffix);
                  pos+=QuoteSuffix.Length;
               }
               else
               {
                  unquotedIdentifier=result.ToString();
                  return UnquoteIdentifierResultCode.original_id_was_quoted;
               } //if
            } //if
         } //for pos
         // Reached through the break or by running off the end without a closing suffix. The
         // output is still set to the input, so callers always receive a value.
         unquotedIdentifier=quotedIdentifier;
         return UnquoteIdentifierResultCode.original_id_has_bad_format;
      } //method UnquoteIdentifier
      
      
      /// <summary>
      /// Returns the prefix from the literal list, or an empty string when quoting is unsupported.
      /// This is the same value CommandBuilder__CheckNewQuotePrefix accepts.
      /// </summary>
      public
      string
      GetQuotePrefix(ref tagEngineSvcCtx ctx,string currentQuotePrefix)
      {
         Core_DbLiteralInfoList DbLiterals=ctx.CoreConnection.Dangerous__GetDbLiterals(ctx.Connection);
         if(! DbLiterals.HasSupportForQuotedIdentifier())
         {
            return string.Empty;
         } //if
         return DbLiterals.Get__QuotePrefix();
      } //method GetQuotePrefix
      
      
      /// <summary>
      /// Counterpart of GetQuotePrefix for the suffix, with the same empty result when quoting is
      /// unsupported.
      /// </summary>
      public
      string
      GetQuoteSuffix(ref tagEngineSvcCtx ctx,string currentQuoteSuffix)
      {
         Core_DbLiteralInfoList DbLiterals=ctx.CoreConnection.Dangerous__GetDbLiterals(ctx.Connection);
         if(! DbLiterals.HasSupportForQuotedIdentifier())
         {
            return string.Empty;
         } //if
         return DbLiterals.Get__QuoteSuffix();
      } //method GetQuoteSuffix
      
      
      /// <summary>
      /// Checks a prefix that a command builder tries to set. Null is allowed only when quoting is
      /// unsupported. Without support, only an empty string passes. With support, the value must
      /// equal the provider's prefix exactly. Each path that returns gives false, and a failed
      /// check goes to one of the error helpers.
      /// </summary>
      public
      bool
      CommandBuilder__CheckNewQuotePrefix(ref tagEngineSvcCtx ctx,ref string newQuotePrefix)
      {
         Core_DbLiteralInfoList DbLiterals=ctx.CoreConnection.Dangerous__GetDbLiterals(ctx.Connection);
         if(newQuotePrefix==null)
         {
            if(! DbLiterals.HasSupportForQuotedIdentifier())
            {
               return false;
            } //if
            // A null value with quoting supported is reported as a null argument for
            // set_QuotePrefix.
            ThrowSysError.argument_is_null(ErrSourceID.OleDbCommandBuilder,"set_QuotePrefix","newQuotePrefix");
         } //if
         
         if(! DbLiterals.HasSupportForQuotedIdentifier())
         {
            if(newQuotePrefix.Length>0)
            {
               Helper__ThrowArgError__BadQuotePrefixValue__must_be_empty(newQuotePrefix);
            } //if
         }
         else
         {
            string QuotePrefix=DbLiterals.Get__QuotePrefix();
            // C# string inequality is ordinal and case-sensitive, so a value that differs from the
            // provider's prefix only in case is rejected.
            if(newQuotePrefix!=QuotePrefix)
            {
               Helper__ThrowArgError__BadQuotePrefixValue(newQuotePrefix,QuotePrefix);
            } //if
         } //if
         return false;
      } //method CommandBuilder__CheckNewQuotePrefix
      
      
      /// <summary>
      /// Applies the same rules as CommandBuilder__CheckNewQuotePrefix to the suffix, with errors
      /// naming set_QuoteSuffix and newQuoteSuffix.
      /// </summary>
      public
      bool
      CommandBuilder__CheckNewQuoteSuffix(ref tagEngineSvcCtx ctx,ref string newQuoteSuffix)
      {
         Core_DbLiteralInfoList DbLiterals=ctx.CoreConnection.Dangerous__GetDbLiterals(ctx.Connection);
         if(newQuoteSuffix==null)
         {
            if(! DbLiterals.HasSupportForQuotedIdentifier())
            {
               return false;
            } //if
            ThrowSysError.argument_is_null(ErrSourceID.OleDbCommandBuilder,"set_QuoteSuffix","newQuoteSuffix");
         } //if
         
         if(! DbLiterals.HasSupportForQuotedIdentifier())
         {
            if(newQuoteSuffix.Length>0)
            {
               Helper__ThrowArgError__BadQuoteSuffixValue__must_be_empty(newQuoteSuffix);
            } //if
         }
         else
         {
            string QuoteSuffix=DbLiterals.Get__QuoteSuffix();
            if(newQuoteSuffix!=QuoteSuffix)
            {
               Helper__ThrowArgError__BadQuoteSuffixValue(newQuoteSuffix,QuoteSuffix);
            } //if
         } //if
         return false;
      } //method CommandBuilder__CheckNewQuoteSuffix
      #endregion Internal methods
     #region Private service methods
      /// <summary>
      /// Reports whether TestStr occurs in Str at StartPos, using plain char comparison. It returns
      /// false as soon as Str runs out or a character differs. For example, with Str ab"c and
      /// TestStr ", StartPos 2 gives true and StartPos 3 gives false. StartPos must lie between 0
      /// and Str.Length.
      /// </summary>
      private
      static
      bool
      Helper__TestSeq(string Str,int StartPos,string TestStr)
      {
         for(int pos=0,Count=TestStr.Length;pos!=Count;++pos)
         {
            if(StartPos==Str.Length)
            {
               return false;
            } //if
            if(Str[StartPos]!=TestStr[pos])
            {
               return false;
            } //if
            ++StartPos;
         } //for pos
         return true;
      } //method Helper__TestSeq
      
      
      /// <summary>
      /// Builds an E_INVALIDARG record holding the rejected prefix and passes it to
      /// ThrowSysError.invalid_arg. Used when quoting is unsupported and a nonempty prefix was
      /// given.
      /// </summary>
      private
      static
      void
      Helper__ThrowArgError__BadQuotePrefixValue__must_be_empty(string newQuotePrefix)
      {
         Core_ExceptionRecord errRecord=new Core_ExceptionRecord(HResultCode.E_INVALIDARG,ErrSourceID.OleDbCommandBuilder,ErrMessageID.cmd_builder_err__set_bad_QuotePrefix__1);
         errRecord.push(newQuotePrefix);
         ThrowSysError.invalid_arg(errRecord,"newQuotePrefix");
      } //method Helper__ThrowArgError__BadQuotePrefixValue__must_be_empty
      
      
      /// <summary>
      /// Like the must-be-empty case, but the record also carries the expected prefix so the
      /// message can show both values.
      /// </summary>
      private
      static
      void
      Helper__ThrowArgError__BadQuotePrefixValue(string newQuotePrefix,string correctQuotePrefix)
      {
         Core_ExceptionRecord errRecord=new Core_ExceptionRecord(HResultCode.E_INVALIDARG,ErrSourceID.OleDbCommandBuilder,ErrMessageID.cmd_builder_err__set_bad_QuotePrefix__2);
         errRecord.push(newQuotePrefix).push(correctQuotePrefix);
         ThrowSysError.invalid_arg(errRecord,"newQuotePrefix");
      } //method Helper__ThrowArgError__BadQuotePrefixValue
      
      
      /// <summary>
      /// Suffix counterpart of the must-be-empty prefix error.
      /// </summary>
      private
      static
      void
      Helper__ThrowArgError__BadQuoteSuffixValue__must_be_empty(string newQuoteSuffix)
      {
         Core_ExceptionRecord errRecord=new Core_ExceptionRecord(HResultCode.E_INVALIDARG,ErrSourceID.OleDbCommandBuilder,ErrMessageID.cmd_builder_err__set_bad_QuoteSuffix__1);
         errRecord.push(newQuoteSuffix);
         ThrowSysError.invalid_arg(errRecord,"newQuoteSuffix");
      } //method Helper__ThrowArgError__BadQuoteSuffixValue__must_be_empty
      
      
      /// <summary>
      /// Suffix counterpart of the mismatch error, carrying both the given and the expected suffix.
      /// </summary>
      private
      static
      void
      Helper__ThrowArgError__BadQuoteSuffixValue(string newQuoteSuffix,string correctQuoteSuffix)
      {
         Core_ExceptionRecord errRecord=new Core_ExceptionRecord(HResultCode.E_INVALIDARG,ErrSourceID.OleDbCommandBuilder,ErrMessageID.cmd_builder_err__set_bad_QuoteSuffix__2);
         errRecord.push(newQuoteSuffix).push(correctQuoteSuffix);
         ThrowSysError.invalid_arg(errRecord,"newQuoteSuffix");
      } //method Helper__ThrowArgError__BadQuoteSuffixValue
     #endregion
   } //class Unk_EngineSvc__ObjectIdentifierBuilder
} //namespace
