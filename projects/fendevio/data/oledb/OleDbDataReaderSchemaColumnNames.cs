/*
 * Gathers, as shared string fields, the column names of the schema table that describes a data
 * reader's result columns. The names cover column name, ordinal, size, numeric precision and
 * scale, types, nullability, key, row-version and hidden flags, and base schema, catalog, table
 * and column. Each value is the same text as its field name.
 */
using fendevio.data.oledb.core;

namespace fendevio.data.oledb
{
    public static class OleDbDataReaderSchemaColumnNames
    {
        /// <summary>
        /// These are static readonly fields, not constants, so other assemblies read each value at
        /// run time rather than copying it in when they are compiled.
        /// </summary>
        public static readonly string ColumnName         = "ColumnName"        ;
        public static readonly string ColumnOrdinal      = "ColumnOrdinal"     ;
        public static readonly string ColumnSize         = "ColumnSize"        ;
        public static readonly string NumericPrecision   = "NumericPrecision"  ;
        public static readonly string NumericScale       = "NumericScale"      ;
        public static readonly string DataType           = "DataType"          ;
        public static readonly string ProviderType       = "ProviderType"      ;
        public static readonly string IsLong             = "IsLong"            ;
        public static readonly string AllowDBNull        = "AllowDBNull"       ;
        public static readonly string IsReadOnly         = "IsReadOnly"        ;
        public static readonly string IsRowVersion       = "IsRowVersion"      ;
        public static readonly string IsUnique           = "IsUnique"          ;
        public static readonly string IsKey              = "IsKey"             ;
        public static readonly string IsAutoIncrement    = "IsAutoIncrement"   ;
        public static readonly string IsHidden           = "IsHidden"          ;
        public static readonly string BaseSchemaName     = "BaseSchemaName"    ;
        public static readonly string BaseCatalogName    = "BaseCatalogName"   ;
        public static readonly string BaseTableName      = "BaseTableName"     ;
        public static readonly string BaseColumnName     = "BaseColumnName"    ;
    }
}
