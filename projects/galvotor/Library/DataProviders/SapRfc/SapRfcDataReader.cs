/*
 * Adapts an IColumnReader, built as an RfcTableReader from the logon settings and the read
 * parameters, to IDataReader. Column names come from the ColumnName entries of the cached schema
 * table, mapped through the parameters' SapToAlias lookup. The typed getters convert the text
 * values with the invariant culture. Close disposes the table reader once, and Read returns false
 * from then on. There is a single result set and no nesting.
 */
using galvotor.Library.DataProviders.SapRfc.Objects;
using galvotor.Library.DataProviders.SapRfc.RfcFunctions;
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace galvotor.Library.DataProviders.SapRfc
{
    // The global-namespace IColumnReader would hide the imported one.
    using IColumnReader = galvotor.Library.DataProviders.SapRfc.Objects.IColumnReader;

    /// <summary>
    /// Rows of an RFC table read (RfcTableReader) as a data reader. The columns are the returned
    /// fields in the order of the query; a field selected under an alias is named by its alias.
    /// Every value is text.
    /// </summary>
    public class SapRfcDataReader : IDataReader
    {
        /// <summary>
        /// This reader owns the column reader and disposes it in Close.
        /// </summary>
        private readonly IColumnReader tableReader;
        private readonly RfcReadTableParameters parameters;
        /// <summary>
        /// Stays null until GetSchemaTable runs or Read returns its first row; once set, it is not
        /// fetched again.
        /// </summary>
        private DataTable schemaTable;
        private bool closed;

        /// <summary>
        /// A reader on the system of the given host alone (the host is also the destination's
        /// name).
        /// </summary>
        public SapRfcDataReader(string host, RfcReadTableParameters parameters)
            : this(new SapRfcConnectionObject() { NAME = host, ASHOST = host }, parameters)
        {
        }

        /// <summary>
        /// The parameters are kept so that GetName can look up aliases.
        /// </summary>
        public SapRfcDataReader(SapRfcConnectionObject connection, RfcReadTableParameters parameters)
        {
            this.parameters = parameters;
            this.tableReader = new RfcTableReader(connection, parameters);
        }

        /// <summary>
        /// The fields' schema: asked of the system once (before the first Read it takes a call of
        /// its own).
        /// </summary>
        public DataTable GetSchemaTable()
        {
            return schemaTable ?? (schemaTable = tableReader.GetSchemaTable());
        }

        public bool Read()
        {
            // After Close the table reader has been disposed, so Read answers false without
            // touching it.
            if (closed)
            {
                return false;
            }
            bool hasRow = tableReader.Read();
            // If no earlier GetSchemaTable call stored a schema, it is fetched here once a row
            // exists, so FieldCount and GetName then use the cache.
            if (hasRow && schemaTable == null)
            {
                schemaTable = tableReader.GetSchemaTable();
            }
            return hasRow;
        }

        public int FieldCount
        {
            // Each schema row describes one field, so the row count is the field count.
            get { return GetSchemaTable().Rows.Count; }
        }

        /// <summary>
        /// The first alias the query gives the field, else the field's name.
        /// </summary>
        public string GetName(int i)
        {
            string field = GetSchemaTable().Rows[i]["ColumnName"].ToString();
            if (parameters.SapToAlias != null && parameters.SapToAlias.Contains(field))
            {
                return parameters.SapToAlias[field].First();
            }
            return field;
        }

        public int GetOrdinal(string name)
        {
            // Both the alias and the raw field name match, ignoring case, and the first match
            // wins; with field KUNNR aliased as Customer, "customer" and "kunnr" both return its
            // index.
            for (int i = 0; i < FieldCount; i++)
            {
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(GetSchemaTable().Rows[i]["ColumnName"].ToString(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            // When no field matches, this exception is thrown, as the IDataReader convention
            // expects.
            throw new IndexOutOfRangeException(name);
        }

        public object GetValue(int i)
        {
            return tableReader.GetValue(i);
        }

        public int GetValues(object[] values)
        {
            // Copies only as many values as both the array and the field count allow; an array of
            // 3 with 5 fields gets 3 values, and 3 is returned.
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public object this[int i]
        {
            get { return GetValue(i); }
        }

        public object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public string GetString(int i)
        {
            // A null value passes this cast as null.
            return (string)GetValue(i);
        }

        public Type GetFieldType(int i)
        {
            return typeof(string);
        }

        public string GetDataTypeName(int i)
        {
            // The SAP type name comes from the schema table, while GetFieldType reports string for
            // every field.
            return GetSchemaTable().Rows[i]["SAP_TYPE"].ToString();
        }

        public bool IsDBNull(int i)
        {
            // Only null counts as a database null; an empty string does not.
            return GetValue(i) == null;
        }

        /// <summary>
        /// Parsing uses the invariant culture, so "1.5" reads as 1.5 under any thread culture;
        /// Convert turns a null value into the type's default, such as 0 or false.
        /// </summary>
        public bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i), CultureInfo.InvariantCulture); }

        public byte GetByte(int i) { return Convert.ToByte(GetValue(i), CultureInfo.InvariantCulture); }

        public char GetChar(int i) { return Convert.ToChar(GetValue(i), CultureInfo.InvariantCulture); }

        public DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i), CultureInfo.InvariantCulture); }

        public decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i), CultureInfo.InvariantCulture); }

        public double GetDouble(int i) { return Convert.ToDouble(GetValue(i), CultureInfo.InvariantCulture); }

        public float GetFloat(int i) { return Convert.ToSingle(GetValue(i), CultureInfo.InvariantCulture); }

        public Guid GetGuid(int i) { return new Guid(GetString(i)); }

        public short GetInt16(int i) { return Convert.ToInt16(GetValue(i), CultureInfo.InvariantCulture); }

        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i), CultureInfo.InvariantCulture); }

        public long GetInt64(int i) { return Convert.ToInt64(GetValue(i), CultureInfo.InvariantCulture); }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public int Depth
        {
            get { return 0; }
        }

        public bool IsClosed
        {
            get { return closed; }
        }

        public int RecordsAffected
        {
            // -1 because reading rows changes none.
            get { return -1; }
        }

        public bool NextResult()
        {
            return false;
        }

        public void Close()
        {
            // The guard keeps a second Close, or a Dispose after a Close, from disposing the table
            // reader again.
            if (!closed)
            {
                tableReader.Dispose();
                closed = true;
            }
        }

        public void Dispose()
        {
            // Because Dispose just calls Close, a using block releases the table reader.
            Close();
        }
    }
}
