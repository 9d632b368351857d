/*
 * Supplies the DataSourceInformation schema row for this engine family through one shared instance
 * that holds no per-connection state. DefineAdditionalColumns adds four engine-specific columns.
 * FillSchemaRow, which needs those columns to exist already, writes the standard cells by position
 * from the connection's data source info and literal info, then writes the four extra cells by
 * name from the engine-specific data source info.
 */
using System.Data;
using System.Data.Common;

using fendevio.lib.oledb;
using fendevio.lib.structure;

using fendevio.data.oledb.structure;

using Schema_Std__Names = fendevio.data.oledb.core.schema.std.Schema_Std__Names;

namespace fendevio.data.oledb.core.engines.dbms.isc_base
{
    // ------------------------------------------------------------------------

    internal sealed class IscBase_EngineSvc__FillSchemaRow__DataSourceInformation : EngineSvc__FillSchemaRow
    {
        // --------------------------------------------------------------------

        private static readonly int[]                   sm_DBMS_NormalizedVersionPartWidths = new int[] { 2, 2, 2, 6 };
        /// <summary>
        /// The class has no instance fields, so this single instance serves every connection.
        /// </summary>
        private static readonly EngineSvc__FillSchemaRow sm_Instance = new IscBase_EngineSvc__FillSchemaRow__DataSourceInformation();

        // --------------------------------------------------------------------

        private IscBase_EngineSvc__FillSchemaRow__DataSourceInformation()
        {
        }

        // --------------------------------------------------------------------

        public static EngineSvc__FillSchemaRow Create()
        {
            return sm_Instance;
        }

        // --------------------------------------------------------------------

        public void DefineAdditionalColumns(DataColumnCollection Columns)
        {
            // These columns must be added before FillSchemaRow runs, because it writes them by
            // name and the DataRow indexer throws on an unknown column name.
            Columns.Add(Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabaseDialect, Structure_TypeCache.TypeOf__System_Int32);
            Columns.Add(Schema_Std__Names.DataSourceInformation.Columns.ISC.ConnectionDialect, Structure_TypeCache.TypeOf__System_Int32);
            Columns.Add(Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabaseOdsVersion, Structure_TypeCache.TypeOf__System_String);
            Columns.Add(Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabasePageSize, Structure_TypeCache.TypeOf__System_Int32);
        }

        // --------------------------------------------------------------------

        public void FillSchemaRow
        (
            OleDbConnection      ownerConnection,
            Core_Connection__Opened coreConnection,
            DataRow              Row
        )
        {
            Core_DataSourceInfo      dsio;
            Core_DbLiteralInfoList    dli;
            Structure_ValueWithNull<string> DBMS_Version_N;

            dsio = coreConnection.Dangerous__GetDataSourceInfo(ownerConnection);
            dli = coreConnection.Dangerous__GetDbLiterals(ownerConnection);

            // A regular expression that matches one literal dot.
            Row[ 0] = @"\.";
            Row[ 1] = dsio.Get__DBMS_Name_N().GetAsDBValue();
            DBMS_Version_N = dsio.Get__DBMS_Version_N();
            Row[ 2] = dsio.Get__DBMS_Version_N().GetAsDBValue();
            // Index 3 is written only for a non-null version; otherwise it keeps whatever value
            // the row already held. The normalized text comes from DBMS_Version_N with part widths
            // 2, 2, 2 and 6.
            if(!dsio.Get__DBMS_Version_N().IsNull)
            {
                Row[3] = Structure_ADP.BuildNormalizedVersion_N(DBMS_Version_N.Value, sm_DBMS_NormalizedVersionPartWidths).GetAsDBValue();
            }
            Row[ 4] = dsio.Get__GroupByBehavior();
            // Matches a name that starts with a Unicode letter (categories Lo, Lu or Ll) and
            // continues with letters, decimal digits, $ or _.
            Row[ 5] = @"([\p{Lo}\p{Lu}\p{Ll}][\p{Lo}\p{Lu}\p{Ll}\p{Nd}$_]*)";
            Row[ 6] = dsio.Get__IdentifierCase();
            Row[ 7] = dsio.Get__OrderByColumnsInSelect_N().GetAsDBValue();
            // IscBase__EngineSvcFactories uses the same test to choose the quoting builder, so
            // indexes 12 and 13 are filled only when the double-quote builder is in use; otherwise
            // they keep their prior values.
            if(dli.HasSupportForQuotedIdentifier())
            {
                // Matches a double-quoted name with inner quotes doubled, the same form that
                // IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d3.QuoteIdentifier produces.
                Row[12] = "\"(([^\"]|\"\")*)\"";
                Row[13] = dsio.Get__QuotedIdentifierCase();
            }

            Row[14] = ";";
            // Matches a single-quoted literal in which an embedded quote is written twice.
            Row[15] = "('([^']|'')*')";
            Row[16] = SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter | SupportedJoinOperators.RightOuter | SupportedJoinOperators.FullOuter;
            // This method never writes indexes 8 to 11, 17 or 18.
            Row[19] = true;

            Core_DataSourceInfo__ISC dsi = coreConnection.Dangerous__GetDataSourceInfo__ISC(ownerConnection);

            // These name-based writes depend on DefineAdditionalColumns having already added the
            // columns to the row's table.
            Row[Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabaseDialect]    = dsi.Get2__IB_DatabaseDialect();
            Row[Schema_Std__Names.DataSourceInformation.Columns.ISC.ConnectionDialect]  = dsi.Get2__IB_ConnectionDialect();
            Row[Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabaseOdsVersion] = dsi.Get2__IB_DatabaseOdsVersion();
            Row[Schema_Std__Names.DataSourceInformation.Columns.ISC.DatabasePageSize]   = dsi.Get2__IB_DatabasePageSize();
        }
    }
}
