/*
 * Adds extra columns to a DataColumnCollection and fills a DataRow given two connection objects.
 */
using System.Data;

namespace fendevio.data.oledb.core.engines
{
    interface EngineSvc__FillSchemaRow: EngineSvc
    {
        void DefineAdditionalColumns(DataColumnCollection Columns);
        void FillSchemaRow(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, DataRow Row);
    }
}
