using System;
using System.Data;

namespace galvotor.Library.DataProviders.SapRfc.Objects
{
    /// <summary>
    /// Reads the rows of one RFC table call column by column (RfcTableReader): the schema of the
    /// returned fields, then Read and GetValue per row.
    /// </summary>
    internal interface IColumnReader : IDisposable
    {
        DataTable GetSchemaTable();

        bool Read();

        object GetValue(int i);

        int RowCount();
    }
}
