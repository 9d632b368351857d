/*
 * Fills a DataSourceInformation row for this OLE DB provider in two steps. First, the engine-level
 * filler from the DBMS provider writes the general columns. Then this class overwrites the
 * parameter columns 8 to 11 and writes columns 17 and 18. The values follow the same three cases
 * as IBP_EngineSvc__CommandParameterNameBuilder: no prefix, a prefix with bit 0 clear, and a
 * prefix with bit 0 set. Extra column definitions are left entirely to the engine-level filler.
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
namespace fendevio.data.oledb.core.engines.oledb.ibprovider
{
   internal sealed class IBP_EngineSvc__FillSchemaRow__DataSourceInformation:
      EngineSvc__FillSchemaRow,
      EngineSvc
   {
      public
      static
      EngineSvc__FillSchemaRow
      Create(EngineSvcProvider DBMS_Svcs)
      {
         // The engine-level filler is looked up once at creation and kept. This relies on the DBMS
         // provider having a filler registered under the same service ID.
         return new
            IBP_EngineSvc__FillSchemaRow__DataSourceInformation(
               EngineSvcUtils.QuerySvc<EngineSvc__FillSchemaRow>(DBMS_Svcs,EngineSvcID.EngineSvc__FillSchemaRow__DataSourceInformation)
            );
      } //method Create
      
     #region Internal methods
      public
      void
      DefineAdditionalColumns(DataColumnCollection Columns)
      {
         m_DBMS_Svc.DefineAdditionalColumns(Columns);
         return;
      } //method DefineAdditionalColumns
      
      
      public
      void
      FillSchemaRow(OleDbConnection ownerConnection,Core_Connection__Opened coreConnection,DataRow Row)
      {
         // The engine-level fill must run first, because it writes DBNull into the parameter
         // columns that are replaced below.
         m_DBMS_Svc.FillSchemaRow(ownerConnection,coreConnection,Row);
         Core_DataSourceInfo__IBP DataSourceInfo=coreConnection.Dangerous__GetDataSourceInfo__IBP(ownerConnection);
         
         string ibp_named_param_prefix=DataSourceInfo.Get2__IBP_NamedParamPrefix();
         
         // Unnamed parameters
         if(ibp_named_param_prefix==null)
         {
            // Positional parameters: the marker is "?", the marker pattern is the regex-escaped
            // "\?", and no name length or name pattern applies.
            Row[8]="?";
            Row[9]=@"\?";
            Row[10]=0;
            Row[11]=DBNull.Value;
            Row[17]=DBNull.Value;
            Row[18]=DBNull.Value;
            return;
         } //if
         
         // Named parameters with simple parameter pattern
         if(((uint)DataSourceInfo.Get2__IBP_NamedParamRules() & (1<<0))==0)
         {
            StringBuilder tmpSB=new StringBuilder();
            
            // A NetProvider_ParameterMarkerFormat set in the connection options replaces the
            // default built from the prefix.
            string NetProvider_ParameterMarkerFormat=coreConnection.GetConnectionOptions().NetProvider_ParameterMarkerFormat;
            if(NetProvider_ParameterMarkerFormat==null)
            {
               tmpSB.Clear(); // StringBuilder.Length=0
               Structure_ADP.Format__EscapeSpecialCharacters(ibp_named_param_prefix,tmpSB);
               tmpSB.Append(@"{0}");
               NetProvider_ParameterMarkerFormat=tmpSB.ToString();
            } //if
            Row[8]=NetProvider_ParameterMarkerFormat;
            tmpSB.Clear(); // StringBuilder.Length=0
            Structure_ADP.RegExp__EscapeSpecialCharacters(ibp_named_param_prefix,tmpSB);
            tmpSB.Append(@"(");
            tmpSB.Append(IBP__Const.c_cmd_named_param_pattern);
            tmpSB.Append(@")");
            Row[9]=tmpSB.ToString();
            Row[10]=IBP__Const.c_cmd_named_param_maxLen;
            Row[11]=IBP__Const.c_cmd_named_param_pattern__complete;
            Row[17]=ibp_named_param_prefix;
            Row[18]=false;
            return;
         } //if
         
         
         { // Named parameters with advanced parameter pattern
         // Bit 0 set: names from GetParameterName already start with the prefix. The default
         // format is therefore plain {0}, and the prefix sits inside the capture group, giving
         // (E[a-zA-Z_][a-zA-Z_0-9$]*).
         StringBuilder tmpSB=new StringBuilder();
         string NetProvider_ParameterMarkerFormat=coreConnection.GetConnectionOptions().NetProvider_ParameterMarkerFormat;
         if(NetProvider_ParameterMarkerFormat==null)
         {
            NetProvider_ParameterMarkerFormat=@"{0}";
         } //if
         Row[8]=NetProvider_ParameterMarkerFormat;
         tmpSB.Clear(); // StringBuilder.Length=0
         tmpSB.Append(@"(");
         Structure_ADP.RegExp__EscapeSpecialCharacters(ibp_named_param_prefix,tmpSB);
         tmpSB.Append(IBP__Const.c_cmd_named_param_pattern);
         tmpSB.Append(@")");
         Row[9]=tmpSB.ToString();
         Row[10]=IBP__Const.c_cmd_named_param_maxLen;
         Row[11]=IBP__Const.c_cmd_named_param_pattern__complete;
         
         Row[17]=ibp_named_param_prefix;
         // Column 18 tells the two named forms apart: true here and false in the bit-0-clear case.
         Row[18]=true;
         } //block
         return;
      } //method FillSchemaRow
     #endregion
     #region Private service fields
      private
      readonly
      EngineSvc__FillSchemaRow
      m_DBMS_Svc;
     #endregion
     #region Private service methods
      private IBP_EngineSvc__FillSchemaRow__DataSourceInformation(EngineSvc__FillSchemaRow DBMS_Svc)
      {
         m_DBMS_Svc=DBMS_Svc;
      } //ctor
     #endregion
   } //class IBP_EngineSvc__FillSchemaRow__DataSourceInformation
} //namespace
