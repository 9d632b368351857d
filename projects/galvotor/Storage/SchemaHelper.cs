/*
 * Builds lists of ColumnDefinition from a data reader's schema table or from ORM entity fields,
 * turns such a list back into a schema DataTable, and resolves table names through ORM type info.
 * Column definitions built from fields carry a default of "0" for bool and numeric types. Column
 * definitions read from a reader carry only a name and a type. CreateSchemaTable writes the same
 * ColumnName and DataType column names that GetColumns(IDataReader) reads, and adds a
 * BaseTableName column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Storage
{
    public static class SchemaHelper
    {
        /// <summary>
        /// Prefix of named command parameters, e.g. @Name for the column Name.
        /// </summary>
        public const string ParameterPrefix = "@";

        #region Types

        /// <summary>
        /// These types are matched against each field's Type in GetColumnDefinitionsByEntityFields.
        /// intType and int32Type both hold int, and singleType and floatType both hold float, so
        /// each pair matches the same fields.
        /// </summary>
        private static Type boolType = typeof(bool);
        private static Type decimalType = typeof(decimal);
        private static Type singleType = typeof(float);
        private static Type intType = typeof(int);
        private static Type shortType = typeof(short);
        private static Type int32Type = typeof(int);
        private static Type longType = typeof(long);
        private static Type doubleType = typeof(double);
        private static Type floatType = typeof(float);

        /// <summary>
        /// Adds one ColumnDefinition per row of the schema table, which means one per result
        /// column. A ColumnName or DataType cell that is not a string or a Type becomes null
        /// through the as cast. DefaultValue is left null.
        /// </summary>
        public static IList<ColumnDefinition> GetColumns(IDataReader reader)
        {
            var columns = new List<ColumnDefinition>();
            DataTable schemaTable = reader.GetSchemaTable();
            for (int i = 0; i < schemaTable.Rows.Count; i++)
            {
                var name = schemaTable.Rows[i]["ColumnName"] as string;
                var type = schemaTable.Rows[i]["DataType"] as Type;
                columns.Add(new ColumnDefinition { ColumnName = name, ColumnType = type });
            }

            return columns;
        }

        public static IList<ColumnDefinition> GetColumns(OrmTypeInfo ormTypeInfo)
        {
            return GetColumnDefinitionsByEntityFields(ormTypeInfo.OrmFields);
        }

        public static IList<ColumnDefinition> GetPrimaryKeyColumns(OrmTypeInfo ormTypeInfo)
        {
            var primaryKey = ormTypeInfo.PrimaryKey;
            // An entity without a primary key yields an empty list rather than null, so callers
            // can iterate without checking.
            if (primaryKey == null)
            {
                return new List<ColumnDefinition>();
            }

            return GetColumnDefinitionsByEntityFields(primaryKey.Fields);
        }

        public static List<ColumnDefinition> GetColumnDefinitionsByEntityFields(IList<OrmField> fields)
        {
            var columns = new List<ColumnDefinition>();
            for (int i = 0; i < fields.Count; i++)
            {
                string columnName = fields[i].FieldName;
                Type type = fields[i].Type;
                string defaultValue = null;

                // Only these exact types get the default "0". Nullable forms, strings, DateTime
                // and every other type keep a null default. For example, a bool field gets "0",
                // while a bool? field gets null.
                if (type == boolType || type == decimalType || type == singleType || type == intType || type == shortType || type == int32Type
                    || type == longType || type == doubleType || type == floatType)
                {
                    defaultValue = "0";
                }

                columns.Add(new ColumnDefinition { ColumnName = columnName, ColumnType = type, DefaultValue = defaultValue });
            }

            return columns;
        }

        public static DataTable CreateSchemaTable(string tableName, IList<ColumnDefinition> columns)
        {
            var schemaTable = new DataTable("SchemaTable");
            // Setting the invariant culture keeps the table's string comparisons independent of
            // the current thread's culture.
            schemaTable.Locale = CultureInfo.InvariantCulture;
            schemaTable.Columns.Add(new DataColumn("ColumnName", typeof(string)));
            schemaTable.Columns.Add(new DataColumn("DataType", typeof(Type)));
            // No type is given for this column, so it takes DataColumn's default of string. Every
            // row receives the same tableName.
            schemaTable.Columns.Add(new DataColumn("BaseTableName"));

            foreach (var columnDefinition in columns)
            {
                var dataRow = schemaTable.NewRow();
                dataRow["ColumnName"] = columnDefinition.ColumnName;
                // The schema table has no column for DefaultValue, so that value is dropped here.
                dataRow["DataType"] = columnDefinition.ColumnType;
                dataRow["BaseTableName"] = tableName;
                schemaTable.Rows.Add(dataRow);
            }

            return schemaTable;
        }

        public static string GetTableName<T>(OrmTypeInfoContainer ormTypeInfoContainer)
        {
            return GetTableName(typeof(T), ormTypeInfoContainer);
        }

        public static string GetTableName(Type t, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            // The generic overload routes here with typeof(T). The type info returned by
            // GetIncompleteOrmTypeInfoForType is then passed to the OrmTypeInfo overload, which
            // simply returns TableName.
            return GetTableName(ormTypeInfoContainer.GetIncompleteOrmTypeInfoForType(t));
        }

        public static string GetTableName(OrmTypeInfo ormTypeInfo)
        {
            return ormTypeInfo.TableName;
        }
        #endregion

        /// <summary>
        /// A mutable holder for one column's name, CLR type and default value as text. All three
        /// fields start as null until they are set.
        /// </summary>
        public class ColumnDefinition
        {
            string columnName;
            Type columnType;
            string defaultValue;

            public ColumnDefinition()
            {

            }

            public string ColumnName
            {
                get => columnName;
                set => columnName = value;
            }

            public Type ColumnType
            {
                get => columnType;
                set => columnType = value;
            }

            public string DefaultValue
            {
                get => defaultValue;
                set => defaultValue = value;
            }
        }
    }

}
