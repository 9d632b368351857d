/*
 * Fills the general columns of a DataSourceInformation schema row for engines that have no
 * specific handling. FillSchemaRow reads the data source info and the literal list of the opened
 * connection and copies the name, version, grouping, case and ordering values into fixed column
 * indices. It also derives two regular expressions from the literal list: one for plain table-name
 * identifiers and one for quoted identifiers. The instance holds no state and is shared as a
 * single object. The parameter columns are left as DBNull here; the OLE DB-level fillers overwrite
 * them afterwards.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Data.Common;
using System.Data;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;
using System.Data.OleDb;
using System.Data.Common;
using System.Data;
namespace fendevio.data.oledb.core.engines.dbms.unknown
{
   internal sealed class Unk_EngineSvc__FillSchemaRow__DataSourceInformation:
      EngineSvc__FillSchemaRow,
      EngineSvc
   {
      private static readonly EngineSvc__FillSchemaRow sm_Instance=new Unk_EngineSvc__FillSchemaRow__DataSourceInformation();
      public
      static
      EngineSvc__FillSchemaRow
      Create()
      {
         return sm_Instance;
      } //method Create
      
     #region Internal methods
      public
      void
      DefineAdditionalColumns(DataColumnCollection Columns)
      {
         return;
      } //method DefineAdditionalColumns
      
      
      public
      void
      FillSchemaRow(OleDbConnection ownerConnection,Core_Connection__Opened coreConnection,DataRow Row)
      {
         Core_DataSourceInfo DataSourceInfo=coreConnection.Dangerous__GetDataSourceInfo(ownerConnection);
         Core_DbLiteralInfoList DbLiterals=coreConnection.Dangerous__GetDbLiterals(ownerConnection);
         
         // Both pattern helpers share one builder. Each clears it before use, so the order of the
         // two calls does not matter.
         StringBuilder tmpSB=new StringBuilder();
         
         // Columns this engine has no value for are written explicitly as DBNull.
         Row[0]=DBNull.Value;
         Row[1]=DataSourceInfo.Get__DBMS_Name_N().GetAsDBValue();
         Row[2]=DataSourceInfo.Get__DBMS_Version_N().GetAsDBValue();
         Row[3]=DBNull.Value;
         Row[4]=DataSourceInfo.Get__GroupByBehavior();
         Row[5]=Helper__BuildIdentifierPattern(DbLiterals,tmpSB);
         Row[6]=DataSourceInfo.Get__IdentifierCase();
         Row[7]=DataSourceInfo.Get__OrderByColumnsInSelect_N().GetAsDBValue();
         Row[8]=DBNull.Value;
         Row[9]=DBNull.Value;
         Row[10]=DBNull.Value;
         Row[11]=DBNull.Value;
         Row[12]=Helper__QuotedIdentifierPattern(DbLiterals,tmpSB);
         Row[13]=DataSourceInfo.Get__QuotedIdentifierCase();
         Row[14]=DBNull.Value;
         Row[15]=DBNull.Value;
         Row[16]=DBNull.Value;
         Row[19]=DBNull.Value;
         return;
      } //method FillSchemaRow
     #endregion
     #region Private service methods
      private Unk_EngineSvc__FillSchemaRow__DataSourceInformation()
      {
      } //ctor
      
      
      /// <summary>
      /// Derives a regex for unquoted identifiers from the TABLE_NAME literal. The first character
      /// must avoid the invalid starting characters, and every later character must avoid the
      /// invalid characters. Returns DBNull when the literal is unknown or neither character set is
      /// given.
      /// </summary>
      private
      static
      object
      Helper__BuildIdentifierPattern(Core_DbLiteralInfoList Literals,StringBuilder tmpSB)
      {
         TDBLiteralInfo literalInfo=Literals.Find(DBLITERAL.TABLE_NAME);
         if(literalInfo==null)
         {
            return DBNull.Value;
         } //if
         
         string invalidChars=null;
         if(literalInfo.InvalidChars!=null)
         {
            invalidChars=literalInfo.InvalidChars;
         } //if
         // When no separate starting set is reported, the general invalid set also governs the
         // first character.
         string invalidCharsStart=null;
         if(literalInfo.InvalidStartingChars!=null)
         {
            invalidCharsStart=literalInfo.InvalidStartingChars;
         }
         else
         {
            invalidCharsStart=invalidChars;
         } //if
         // With only a starting set, invalidChars becomes empty, so the rest of the name is
         // unrestricted. The pattern is then "[^" plus the escaped starting set plus "].*".
         if(invalidChars==null)
         {
            if(invalidCharsStart==null)
            {
               return DBNull.Value;
            } //if
            invalidChars=string.Empty;
         } //if
         if(invalidCharsStart==null)
         {
            invalidCharsStart=invalidChars;
         } //if
         bool noInvalidChars=(invalidChars.Length==0);
         bool noStartingInvalidChars=(invalidCharsStart.Length==0);
         // Both sets being empty means any nonempty string qualifies.
         if(noStartingInvalidChars&&noInvalidChars)
         {
            return @".+";
         } //if
         
         // RegExp__EscapeSpecialCharacters
         tmpSB.Clear(); // StringBuilder.Length=0
         // Each nonempty set is regex-escaped into a negated class. For example, an empty starting
         // set with a nonempty invalid set gives "." followed by "[^", the escaped set and "]*",
         // so the first character is free.
         if(noStartingInvalidChars)
         {
            tmpSB.Append(@".");
         }
         else
         {
            tmpSB.Append(@"[^");
            Structure_ADP.RegExp__EscapeSpecialCharacters(invalidCharsStart,tmpSB);
            tmpSB.Append(@"]");
         } //if
         if(noInvalidChars)
         {
            tmpSB.Append(@".*");
         }
         else
         {
            tmpSB.Append(@"[^");
            Structure_ADP.RegExp__EscapeSpecialCharacters(invalidChars,tmpSB);
            tmpSB.Append(@"]*");
         } //if
         return tmpSB.ToString();
      } //method Helper__BuildIdentifierPattern
      
      
      /// <summary>
      /// Builds a regex that matches a whole quoted identifier: the escaped prefix, then a captured
      /// body of characters other than the suffix or of doubled suffixes, then the escaped suffix.
      /// For example, with Q as both prefix and suffix and no escaping needed, the text is
      /// Q(([^Q]|QQ)*)Q. Returns DBNull when quoting is unsupported.
      /// </summary>
      private
      static
      object
      Helper__QuotedIdentifierPattern(Core_DbLiteralInfoList Literals,StringBuilder tmpSB)
      {
         if(! Literals.HasSupportForQuotedIdentifier())
         {
            return DBNull.Value;
         } //if
         
         string QuotePrefix=Literals.Get__QuotePrefix();
         string QuoteSuffix=Literals.Get__QuoteSuffix();
         
         // RegExp__EscapeSpecialCharacters
         tmpSB.Clear(); // StringBuilder.Length=0
         // The escaped suffix is saved as a string first. The builder is then cleared and reused
         // for the final pattern, which needs the suffix in four places.
         Structure_ADP.RegExp__EscapeSpecialCharacters(QuoteSuffix,tmpSB);
         string QuoteSuffix_RE=tmpSB.ToString();
         tmpSB.Clear(); // StringBuilder.Length=0
         Structure_ADP.RegExp__EscapeSpecialCharacters(QuotePrefix,tmpSB);
         tmpSB.Append(@"(([^");
         tmpSB.Append(QuoteSuffix_RE);
         tmpSB.Append(@"]|");
         tmpSB.Append(QuoteSuffix_RE);
         tmpSB.Append(QuoteSuffix_RE);
         tmpSB.Append(@")*)");
         tmpSB.Append(QuoteSuffix_RE);
         return tmpSB.ToString();
      } //method Helper__QuotedIdentifierPattern
     #endregion
   } //class Unk_EngineSvc__FillSchemaRow__DataSourceInformation
} //namespace
