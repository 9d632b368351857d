/*
 * Wraps an IExcelDataReader so that columns are named by spreadsheet letters (A, B, …, Z, AA, …)
 * instead of by cell contents, and describes every column in the schema table as an object of
 * unbounded size. GetName and GetSchemaTable both go through ConvertToExcelColumn, so the names a
 * caller sees from either always agree. Members not overridden here come from DataReaderWrapper,
 * which is built over the same inner reader.
 */
using ExcelDataReader;
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using galvotor.Library.DataReaders;

namespace galvotor.Library.DataProviders.Excel
{
    public class ExcelDataReader : DataReaderWrapper
    {
        private readonly IExcelDataReader _inner;

        public ExcelDataReader(IExcelDataReader dataReader)
            : base(dataReader)
        {
            _inner = dataReader;
        }

        public override string GetName(int i)
        {
            // The ordinal is zero-based: 0 gives "A" and 27 gives "AB".
            return ConvertToExcelColumn(i);
        }

        // https://stackoverflow.com/questions/13961079/converting-a-cell-number-to-letter-codes-similar-to-excel/13961247
        private string ConvertToExcelColumn(int column)
        {
            var columnString = new System.Text.StringBuilder();
            // Letters are worked out from the last one first. For 27: 27 % 26 = 1 gives 'B', then
            // column = 27 / 26 - 1 = 0; 0 % 26 gives 'A' in front, making "AB"; column becomes -1
            // and the loop ends.
            do
            {
                // Adding 65 shifts the remainder 0..25 into the character range 'A'..'Z'; the
                // ordinal is expected to be non-negative.
                char columnChar = (char)((column % 26) + 65);
                // Inserting at the front keeps the letter just computed ahead of the ones found
                // before it.
                columnString.Insert(0, columnChar);
                // Ordinals 0..25 give one letter; 26 gives "AA", because 26 % 26 = 0 gives 'A' and
                // 26 / 26 - 1 = 0 gives 'A'.
                column = column / 26 - 1;
            }
            while (column >= 0);
            return columnString.ToString();
        }

        public override int GetValues(object[] values)
        {
            // values needs at least FieldCount slots; a shorter array makes the loop throw
            // IndexOutOfRangeException.
            for (int i = 0; i < FieldCount; i++)
                values[i] = GetValue(i);
            return FieldCount;
        }

        public override DataTable GetSchemaTable()
        {
            DataTable result;

            int numFields = FieldCount;

            result = new DataTable("SchemaTable");
            // The invariant culture keeps sorting and comparison in the schema table independent
            // of the current culture.
            result.Locale = CultureInfo.InvariantCulture;
            // Reserves room for one row per field.
            result.MinimumCapacity = numFields;

            DataColumn columnNameColumn = new DataColumn(SchemaTableColumn.ColumnName, typeof(string));
            DataColumn ordinalColumn = new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(int));
            DataColumn maxLengthColumn = new DataColumn(SchemaTableColumn.ColumnSize, typeof(int));
            DataColumn numericPrecisionColumn = new DataColumn(SchemaTableColumn.NumericPrecision, typeof(short));
            DataColumn numericScaleColumn = new DataColumn(SchemaTableColumn.NumericScale, typeof(short));
            DataColumn dataTypeColumn = new DataColumn(SchemaTableColumn.DataType, typeof(Type));
            DataColumn providerSpecificDataTypeColumn = new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(Type));
            DataColumn nonVersionedProviderTypeColumn = new DataColumn(SchemaTableColumn.NonVersionedProviderType, typeof(int));
            DataColumn providerTypeColumn = new DataColumn(SchemaTableColumn.ProviderType, typeof(int));
            DataColumn isLongColumn = new DataColumn(SchemaTableColumn.IsLong, typeof(bool));
            DataColumn allowDBNullColumn = new DataColumn(SchemaTableColumn.AllowDBNull, typeof(bool));
            DataColumn isReadOnlyColumn = new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(bool));
            DataColumn isRowVersionColumn = new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(bool));
            DataColumn isUniqueColumn = new DataColumn(SchemaTableColumn.IsUnique, typeof(bool));
            DataColumn isKeyColumn = new DataColumn(SchemaTableColumn.IsKey, typeof(bool));
            DataColumn isAutoIncrementColumn = new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool));
            DataColumn isHiddenColumn = new DataColumn(SchemaTableOptionalColumn.IsHidden, typeof(bool));
            DataColumn baseCatalogNameColumn = new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(string));
            DataColumn baseSchemaNameColumn = new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(string));
            DataColumn baseTableNameColumn = new DataColumn(SchemaTableColumn.BaseTableName, typeof(string));
            DataColumn baseColumnNameColumn = new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string));
            DataColumn baseServerNameColumn = new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(string));

            DataColumn isAliasedColumn = new DataColumn(SchemaTableColumn.IsAliased, typeof(bool));
            DataColumn isExpressionColumn = new DataColumn(SchemaTableColumn.IsExpression, typeof(bool));
            // This name and the ones after it are added by string, not from SchemaTableColumn or
            // SchemaTableOptionalColumn.
            DataColumn isIdentityColumn = new DataColumn("IsIdentity", typeof(bool));

            DataColumn dataSourceColumn = new DataColumn("DataSource", typeof(string));// Not in .NET 2 schema
            DataColumn defaultValueColumn = new DataColumn("DefaultValue", typeof(string));// Not in .NET 2 schema

            //--Additional unique metadata--
            DataColumn autoIncrementSeedColumn = new DataColumn("AutoIncrementSeed", typeof(string));
            DataColumn autoIncrementStepColumn = new DataColumn("AutoIncrementStep", typeof(string));
            DataColumn defaultCollationColumn = new DataColumn("DefaultCollation", typeof(string));

            DataColumn isPrimaryKeyColumn = new DataColumn("IsPrimaryKey", typeof(bool));

            // With these defaults, rows that never set the ordinal or IsLong hold 0 and false
            // instead of DBNull.
            ordinalColumn.DefaultValue = 0;
            isLongColumn.DefaultValue = false;

            // The order of these Add calls fixes each column's position, as the trailing index
            // comments mark; code that reads the schema table by position depends on it.
            DataColumnCollection columns = result.Columns;
            columns.Add(columnNameColumn);  // 0
            columns.Add(ordinalColumn);
            columns.Add(maxLengthColumn);
            columns.Add(numericPrecisionColumn);
            columns.Add(numericScaleColumn);
            columns.Add(isUniqueColumn);    // 5
            columns.Add(isKeyColumn);
            columns.Add(baseServerNameColumn);
            columns.Add(baseCatalogNameColumn);
            columns.Add(baseColumnNameColumn);
            columns.Add(baseSchemaNameColumn);  // 10
            columns.Add(baseTableNameColumn);
            columns.Add(dataTypeColumn);
            columns.Add(allowDBNullColumn);
            columns.Add(providerTypeColumn);
            columns.Add(isAliasedColumn);   // 15
            columns.Add(isExpressionColumn);
            columns.Add(isIdentityColumn);
            columns.Add(isAutoIncrementColumn);
            columns.Add(isRowVersionColumn);
            columns.Add(isHiddenColumn);    // 20
            columns.Add(isLongColumn);
            columns.Add(isReadOnlyColumn);
            columns.Add(providerSpecificDataTypeColumn);
            columns.Add(dataSourceColumn);  // 24
            columns.Add(autoIncrementSeedColumn);   // 25
            columns.Add(autoIncrementStepColumn);
            columns.Add(defaultCollationColumn);
            columns.Add(defaultValueColumn);
            columns.Add(nonVersionedProviderTypeColumn);
            columns.Add(isPrimaryKeyColumn);

            // Use the column metadata to fill in the schema table
            for (int i = 0; i < numFields; i++)
            {
                // Each row sets only the name, ordinal, size and data type; all other columns stay
                // DBNull, except IsLong, which takes its default.
                DataRow dataRow = result.NewRow();
                dataRow[columnNameColumn] = ConvertToExcelColumn(i);
                dataRow[ordinalColumn] = i;
                // No length is known for a spreadsheet column, so the largest int stands for
                // unbounded.
                dataRow[maxLengthColumn] = int.MaxValue;
                // Cell types are not inspected here, so every column is reported as object.
                dataRow[dataTypeColumn] = typeof(object);
                result.Rows.Add(dataRow);
                // Marks the row Unchanged, so the returned table carries no pending added rows.
                dataRow.AcceptChanges();
            }

            // The table holds one row per field, in ordinal order.
            return result;
        }
    }
}
