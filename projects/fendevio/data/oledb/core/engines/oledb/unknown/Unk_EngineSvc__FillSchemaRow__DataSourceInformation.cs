/*
 * Fills a DataSourceInformation row for OLE DB providers that have no specific handling. The
 * engine-level filler from the DBMS provider writes the general columns first. This class then
 * overwrites the parameter columns with the positional form, matching the "?" placeholders of
 * Unk_EngineSvc__CommandParameterNameBuilder.
 */
using System;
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
namespace fendevio.data.oledb.core.engines.oledb.unknown
{
   internal sealed class Unk_EngineSvc__FillSchemaRow__DataSourceInformation:
      EngineSvc__FillSchemaRow,
      EngineSvc
   {
      public
      static
      EngineSvc__FillSchemaRow
      Create(EngineSvcProvider DBMS_Svcs)
      {
         // The engine-level filler is fetched once here and reused on every later call.
         return new
            Unk_EngineSvc__FillSchemaRow__DataSourceInformation(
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
         m_DBMS_Svc.FillSchemaRow(ownerConnection,coreConnection,Row);
         // Writes "?" as the marker, its regex-escaped form as the pattern, 0 as the name length,
         // and DBNull for the name pattern and for columns 17 and 18. These are the same values
         // the IBP filler writes when no prefix is reported.
         Row[8]="?";
         Row[9]=@"\?";
         Row[10]=0;
         Row[11]=DBNull.Value;
         Row[17]=DBNull.Value;
         Row[18]=DBNull.Value;
      } //method FillSchemaRow
     #endregion
     #region Private service fields
      private
      readonly
      EngineSvc__FillSchemaRow
      m_DBMS_Svc;
     #endregion
     #region Private service methods
      private Unk_EngineSvc__FillSchemaRow__DataSourceInformation(EngineSvc__FillSchemaRow DBMS_Svc)
      {
         m_DBMS_Svc=DBMS_Svc;
      } //ctor
     #endregion
   } //class Unk_EngineSvc__FillSchemaRow__DataSourceInformation
} //namespace
