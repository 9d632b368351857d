/*
 * Reads records of one record type from a CashWin file through the IDataReader interface, driven
 * by a small SQL-like text. The constructor parses the text into a CashQuery plus equality
 * filters. It then opens a CashFile with the configured encoding and buffer size, starts reading
 * with that query, and builds the schema table from the file's query fields. Read advances the
 * file, skipping records that fail any filter and stopping at the Top limit. The typed getters
 * then convert fields of the file's current record, and GetValue picks the getter from the query
 * type name kept in the schema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace galvotor.Library.DataProviders.CashWin.Objects
{
    public class CashDataReader : IDataReader, IDataRecord
    {
        /// <summary>
        /// Every getter reads from myFile.CurrentRecord, so the values they return change with each
        /// call to Read.
        /// </summary>
        CashFile myFile;
        /// <summary>
        /// Built once in the constructor. Its row order is the field ordinal used by all the
        /// getters, and its CSharpDataType column holds the query type name that GetValue switches
        /// on.
        /// </summary>
        DataTable _schemaTable;
        CashQuery myQuery;
        /// <summary>
        /// Counts the rows Read has returned; it is compared with the Top limit kept in the query's
        /// MaxRows.
        /// </summary>
        long myRowCount = 0;

        /// <summary>
        /// Filled by parseQuery as a side effect on this instance. Read requires a record to match
        /// all of these filters, combined with AND.
        /// </summary>
        List<CashFilter> myFilters = new List<CashFilter>();

        /// <summary>
        /// Parsing comes first, so a query the regex rejects throws SyntaxErrorException before any
        /// file is opened. A blank Encoding setting falls back to ASCII.
        /// </summary>
        public CashDataReader(CashWinConnectionObject connectionObject, string commandText)
        {      
            CashQuery myCommand = parseQuery(commandText);
            Encoding encode;
            if (string.IsNullOrWhiteSpace(connectionObject.Encoding))
            { 
                encode=Encoding.ASCII;
            }
            else
            {
                encode = Encoding.GetEncoding(connectionObject.Encoding);
            }          
            myFile = new CashFile(connectionObject.DatabaseFile, ref encode);
            myFile.BufferSize = connectionObject.BufferSize;
            myFile.Open();
            myFile.StartRead(myCommand);
            this.myQuery = myCommand;
            this.myRowCount = 0;
            // The schema is built last, from myFile.Query, after the file is open and StartRead
            // has been given the parsed query.
            this._schemaTable = GetDataset();
        }

        /// <summary>
        /// Regex groups: 1 is the Top count, 2 the column list or star, 3 the record type digits,
        /// and 4 the whole Where part. Groups 5, 6 and 7 hold one capture per filter for column,
        /// operator and value. Example: the sample query gives MaxRows 10, two fields, RecordType
        /// 70 and the filters Date=700101 and Amount=-4830.
        /// </summary>
        private CashQuery parseQuery(string query)
        {
            // MATCH: Select Top 10 Amount|#cashdecimal|$2,Date|#cashdate|$1 From #70 Where Date='700101' AND Amount='-4830'
            // The blanks after the record number are taken greedily, so "Where" is matched as the
            // keyword and does not become part of the first filter's column name.
            string strRegex = @"^\s*Select\s+(?:Top\s+(\d+)\s+)?(\*|\$?""?(?:[^|,]*\|[^|,\s]+,{0,1}[^|,""]*?(?:""){0,1},*)+""?)\s+(?:From\s+|=)?(?:#|\$)(\d+)\s*[^,""]*?(?:(?:W|w)here\s+|=)?((?:\$?(""?[^=""]+""?)\s*(=)\s*(""?(?:[^""]*[^\\])+}?""|'(?:[^']*)')\s*(?:(AND)\s*)*)*)$";

            Match m;
            try
            {
                // A match that takes longer than two seconds becomes a SyntaxErrorException
                // carrying the query and the timeout details.
                m = Regex.Match(query, strRegex, RegexOptions.None, TimeSpan.FromSeconds(2));
            }
            catch (RegexMatchTimeoutException ex)
            {
                throw new SyntaxErrorException("Parsing time exceeded for " + query + Environment.NewLine + ex.ToString());
            }

            CashQuery myQuery = new CashQuery();
            // -1 means there is no Top clause; Read treats both -1 and 0 as no row limit.
            int maxRows = -1;
            if (m.Success)
            {
                string query_recordtype = m.Groups[3].Value;

                if (m.Groups[1].Success)
                {                    
                    maxRows = int.Parse(m.Groups[1].Value);        
                }

                if (m.Groups[2].Value.StartsWith("*"))
                {
                    myQuery.QueryFields = new List<CashQueryField>();
                    // A star select adds 9998 string columns named "1" to "9998", each with offset
                    // "$" plus its number. The schema then has that many columns, whatever the
                    // record holds.
                    for (int i = 1; i < 9999; i++)
                    {
                        myQuery.QueryFields.Add(new CashQueryField(i.ToString(), "$255", "$" + i, string.Empty));
                    }
                }
                else
                {
                    myQuery.QueryFields = new List<CashQueryField>();

                    // Each column is name|type|offset, with an optional fourth part as its default
                    // value. Items are split on commas and again on newline characters, so a
                    // column list may span lines. Example: "Amount|#cashdecimal|$2" gives name
                    // Amount, type #cashdecimal, offset $2 and an empty default.
                    foreach (string col in m.Groups[2].Value.Split(','))
                    {
                        if (!string.IsNullOrWhiteSpace(col.Trim().Trim('\"')))
                        {
                            foreach (string line in col.Split(Environment.NewLine.ToCharArray()))
                            {
                                if (!string.IsNullOrWhiteSpace(line))
                                {
                                    // A spec with fewer than three parts throws
                                    // IndexOutOfRangeException at the reads of parts 1 and 2.
                                    string[] fieldproperties = line.Split('|');
                                    string query_columnname = fieldproperties[0].Trim();

                                    // Only the first character is removed, and only when it is a
                                    // double quote or a dollar sign.
                                    if (query_columnname.StartsWith("\"") || query_columnname.StartsWith("$"))
                                    {
                                        query_columnname = query_columnname.Substring(1, query_columnname.Length - 1);
                                    }


                                    string query_columntypename = fieldproperties[1].Trim();
                                    string query_offset = fieldproperties[2].Trim();
                                    string query_columndefaultvalue = string.Empty;

                                    if (fieldproperties.Length > 3)
                                    {
                                        query_columndefaultvalue = fieldproperties[3];
                                    }


                                    myQuery.QueryFields.Add(new CashQueryField(query_columnname, query_columntypename, query_offset, query_columndefaultvalue));
                                }
                            }
                        }
                    }
                }

                if (query_recordtype.StartsWith("$"))
                {
                    query_recordtype = query_recordtype.Substring(1, query_recordtype.Length - 1);
                }

                // int.Parse throws OverflowException for a record number above Int32.MaxValue,
                // since the regex accepts any run of digits.
                myQuery.RecordType = int.Parse(query_recordtype);
                myQuery.RecordTypeName = query_recordtype;

                if (m.Groups[4].Success == true)
                {
                    // The captures of groups 5, 6 and 7 line up by index, one per filter, in query
                    // order.
                    for (int i = 0; i < m.Groups[5].Captures.Count; i++)
                    {
                        var filter_value = string.Empty;
                        // Surrounding single and double quotes are trimmed, so Date='700101' gives
                        // the value 700101.
                        filter_value = m.Groups[7].Captures[i].Value.ToString().Trim('\'', '\"');
                        var query_operator = m.Groups[6].Captures[i].Value.ToString();
                        if (query_operator == "=")
                        {
                            if (string.IsNullOrEmpty(filter_value))
                            {
                                filter_value = string.Empty;
                            }
                        }
                        else
                        {
                            throw new NotImplementedException("Not defined for " + query_operator + " operator yet.");
                        }

                        // The column name keeps its letter case, with only surrounding double
                        // quotes trimmed.
                        myFilters.Add(new CashFilter
                        {
                            ColumnName = m.Groups[5].Captures[i].Value.Trim('\"'),
                            Value = filter_value
                        });
                    }
                }

                // Each filter gets the index of the first selected field with exactly the same
                // name, compared case-sensitively. That index is the ordinal Read passes to
                // GetValue.
                foreach (var filter in myFilters)
                {
                    for (int i = 0; i < myQuery.QueryFields.Count; i++)
                    {
                        if (myQuery.QueryFields[i].ColumnName == filter.ColumnName)
                        {
                            filter.ColumnIndex = i;
                            break;
                        }
                    }
                }

            }
            else
            {
                throw new SyntaxErrorException("Unable to understand/parse query: " + query + Environment.NewLine + "Correct Syntax RegEx: " + strRegex);
            }
            myQuery.MaxRows = maxRows;
            return myQuery;
        }

        /// <summary>
        /// Builds a schema table using the standard SchemaTableColumn and SchemaTableOptionalColumn
        /// names plus a few columns named by string, with one row per query field in order. Only
        /// ColumnName, ColumnOrdinal, DataType, DataTypeName, CSharpDataType and, for strings and
        /// byte arrays, ColumnSize are set. The other cells stay null or at their column default.
        /// </summary>
        public DataTable GetDataset()
        {
            DataRow schemaRow;

            DataTable dt = new DataTable("SchemaTable");
            dt.Locale = CultureInfo.InvariantCulture;
            Type fieldtype = null;

            // Define column properties using the DataColumn class.        

            DataColumn dataColumnName = new DataColumn(SchemaTableColumn.ColumnName, typeof(string));
            DataColumn dataColumnOrdinal = new DataColumn(SchemaTableColumn.ColumnOrdinal, typeof(Int32));
            DataColumn dataColumnSize = new DataColumn(SchemaTableColumn.ColumnSize, typeof(Int32));
            DataColumn dataColumnNumericPrecision = new DataColumn(SchemaTableColumn.NumericPrecision, typeof(Int16));
            DataColumn dataColumnNumericScale = new DataColumn(SchemaTableColumn.NumericScale, typeof(Int16));
            DataColumn dataColumnDataType = new DataColumn(SchemaTableColumn.DataType, typeof(Type));
            DataColumn dataColumnProviderSpecificDataType = new DataColumn(SchemaTableOptionalColumn.ProviderSpecificDataType, typeof(Type));
            DataColumn dataColumnNonVersionedProviderType = new DataColumn(SchemaTableColumn.NonVersionedProviderType, typeof(Int32));
            DataColumn dataColumnProviderType = new DataColumn(SchemaTableColumn.ProviderType, typeof(Int32));
            DataColumn dataColumnIsLong = new DataColumn(SchemaTableColumn.IsLong, typeof(Boolean));
            DataColumn dataColumnAllowDBNull = new DataColumn(SchemaTableColumn.AllowDBNull, typeof(Boolean));
            DataColumn dataColumnIsReadOnly = new DataColumn(SchemaTableOptionalColumn.IsReadOnly, typeof(Boolean));
            DataColumn dataColumnIsRowVersion = new DataColumn(SchemaTableOptionalColumn.IsRowVersion, typeof(Boolean));
            DataColumn dataColumnIsUnique = new DataColumn(SchemaTableColumn.IsUnique, typeof(Boolean));
            DataColumn dataColumnIsKey = new DataColumn(SchemaTableColumn.IsKey, typeof(Boolean));
            DataColumn dataColumnIsAutoIncrement = new DataColumn(SchemaTableOptionalColumn.IsAutoIncrement, typeof(Boolean));
            DataColumn dataColumnIsHidden = new DataColumn(SchemaTableOptionalColumn.IsHidden, typeof(Boolean));
            DataColumn dataColumnBaseCatalogName = new DataColumn(SchemaTableOptionalColumn.BaseCatalogName, typeof(string));
            DataColumn dataColumnBaseSchemaName = new DataColumn(SchemaTableColumn.BaseSchemaName, typeof(string));
            DataColumn dataColumnBaseTableName = new DataColumn(SchemaTableColumn.BaseTableName, typeof(string));
            DataColumn dataColumnBaseColumnName = new DataColumn(SchemaTableColumn.BaseColumnName, typeof(string));
            DataColumn dataColumnBaseServerName = new DataColumn(SchemaTableOptionalColumn.BaseServerName, typeof(string));
            DataColumn dataColumnIsAliased = new DataColumn(SchemaTableColumn.IsAliased, typeof(Boolean));
            DataColumn dataColumnIsExpression = new DataColumn(SchemaTableColumn.IsExpression, typeof(Boolean));
            DataColumn dataColumnIsSparse = new DataColumn("IsSparse", typeof(Boolean));
            DataColumn dataColumnDataTypeName = new DataColumn("DataTypeName", typeof(string));
            DataColumn dataColumnDefaultValue = new DataColumn("DefaultValue", typeof(string));
            DataColumn dataColumnIsColumnSet = new DataColumn("IsColumnSet", typeof(Boolean));
            DataColumn dataColumnCSharpDataType = new DataColumn("CSharpDataType", typeof(string));

            // Set the default value for the ordinal and Boolean columns.
            dataColumnOrdinal.DefaultValue = 0;
            dataColumnIsLong.DefaultValue = false;

            // Add the columns to the DataColumnCollection.
            DataColumnCollection columns = dt.Columns;
            columns.Add(dataColumnName);
            columns.Add(dataColumnOrdinal);
            columns.Add(dataColumnSize);
            columns.Add(dataColumnNumericPrecision);
            columns.Add(dataColumnNumericScale);
            columns.Add(dataColumnIsUnique);
            columns.Add(dataColumnIsKey);
            columns.Add(dataColumnBaseServerName);
            columns.Add(dataColumnBaseCatalogName);
            columns.Add(dataColumnBaseColumnName);
            columns.Add(dataColumnBaseSchemaName);
            columns.Add(dataColumnBaseTableName);
            columns.Add(dataColumnDataType);
            columns.Add(dataColumnAllowDBNull);
            columns.Add(dataColumnProviderType);
            columns.Add(dataColumnIsAliased);
            columns.Add(dataColumnIsExpression);
            columns.Add(dataColumnIsSparse);
            columns.Add(dataColumnIsAutoIncrement);
            columns.Add(dataColumnIsRowVersion);
            columns.Add(dataColumnIsHidden);
            columns.Add(dataColumnIsLong);
            columns.Add(dataColumnIsReadOnly);
            columns.Add(dataColumnProviderSpecificDataType);
            columns.Add(dataColumnDataTypeName);
            columns.Add(dataColumnDefaultValue);
            columns.Add(dataColumnNonVersionedProviderType);
            columns.Add(dataColumnIsColumnSet);
            columns.Add(dataColumnCSharpDataType);

            int fieldCount = this.myFile.Query.QueryFields.Count;
            dt.MinimumCapacity = fieldCount;
            int ordinal = 0;
            string columnName;
            foreach (var field in this.myFile.Query.QueryFields)
            {
                columnName = field.ColumnName;

                var fieldTypeName = field.FieldTypeName;
                fieldtype = null;
                schemaRow = dt.NewRow();

                // An unknown type name throws NotImplementedException here, so the constructor
                // fails for it.
                fieldtype = getFieldType(fieldTypeName);

                schemaRow[dataColumnDataType] = fieldtype;
                // The query type name, not a .NET type, is stored here; GetValue switches on it.
                schemaRow[dataColumnCSharpDataType] = fieldTypeName;
                schemaRow[dataColumnName] = columnName;
                schemaRow[dataColumnOrdinal] = ordinal;
                schemaRow[dataColumnDataTypeName] = fieldtype.Name;

                if (fieldtype == typeof(String))
                {
                    // String and byte-array columns report Int32.MaxValue as their size; the other
                    // types leave ColumnSize null.
                    schemaRow[dataColumnSize] = Int32.MaxValue;
                }

                if (fieldtype == typeof(byte[]))
                {
                    schemaRow[dataColumnSize] = Int32.MaxValue;
                }

                dt.Rows.Add(schemaRow);
                // Marks the row as Unchanged, so the schema table carries no pending row changes.
                schemaRow.AcceptChanges();
                ordinal++;
            }
            return dt;
        }

        /// <summary>
        /// Maps a query type name, with any letter case, to the .NET type in the schema, the type
        /// that GetValue returns for it.
        /// </summary>
        private Type getFieldType(string FieldTypeName)
        {
            var fieldType = FieldTypeName.ToLower();
            switch (fieldType)
            {
                case "#cashstring":
                case "$255":
                    // "$255" is the type of the columns of a star select; CashQueryField reads
                    // them as strings.
                    return typeof(string);
                case "#cashyear":
                    return typeof(int);
                case "#cashinteger":
                    return typeof(long);
                case "#cashdate":
                    return typeof(DateTime);
                case "#cashdecimal":
                    return typeof(decimal);
                case "#recordvalue":
                    return typeof(string);
                case "#cashhexstr":
                    return typeof(byte[]);
                case "#recordvaluehexstring":
                    return typeof(string);
                case "#$278":
                    return typeof(long);
                case "#recordstart":
                case "#recordsize":
                    return typeof(long);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Both indexers throw, so callers must use GetValue or the typed getters, with an ordinal
        /// from GetOrdinal.
        /// </summary>
        public object this[int i]
        {
            get { throw new NotImplementedException(); }
        }

        public object this[string name]
        {
            get { throw new NotImplementedException(); }
        }

        public int Depth
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Stays false, even after Close.
        /// </summary>
        public bool IsClosed
        {
            get { return false; }
        }

        public int RecordsAffected
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Equals the number of query fields, since the schema has one row per field.
        /// </summary>
        public int FieldCount
        {
            get { return this._schemaTable.Rows.Count; }
        }

        /// <summary>
        /// Releases the CashFile that the constructor opened; Dispose does the same by calling this
        /// method.
        /// </summary>
        public void Close()
        {
            if(myFile != null)
            {
                myFile.Dispose();
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        /// <summary>
        /// bool.Parse accepts only "True" or "False" in any letter case, with surrounding blanks.
        /// Any other text throws FormatException.
        /// </summary>
        public bool GetBoolean(int i)
        {
            var value = GetString(i);
            return bool.Parse(value);
        }

        public byte GetByte(int i)
        {
            throw new NotImplementedException();
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // Without a buffer only the length of the raw field bytes is returned; with one, up to
            // length bytes from fieldOffset are copied and their count returned.
            byte[] data = this.myFile.CurrentRecord.Fields[i].FieldValueBytes;
            if (buffer == null)
                return data.Length;
            // Example: with 10 field bytes, fieldOffset 8 and length 5, min(5, 2) = 2 bytes are
            // copied. An offset at or past the end copies nothing and returns 0.
            long count = Math.Min(length, data.Length - fieldOffset);
            if (count <= 0)
                return 0;
            Array.Copy(data, fieldOffset, buffer, bufferoffset, count);
            return count;
        }

        public char GetChar(int i)
        {
            throw new NotImplementedException();
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotImplementedException();
        }

        public IDataReader GetData(int i)
        {
            throw new NotImplementedException();
        }

        public string GetDataTypeName(int i)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GetValue calls this for a date only after IsDBNull is false.
        /// </summary>
        public DateTime GetDateTime(int i)
        {
            return myFile.CurrentRecord.Fields[i].GetDateTime();
        }

        public decimal GetDecimal(int i)
        {
            return myFile.CurrentRecord.Fields[i].GetDecimal();
        }

        public double GetDouble(int i)
        {
            var value = GetString(i);
            // A decimal comma is turned into a dot and parsed with the invariant culture, so "3,5"
            // and "3.5" both give 3.5.
            return double.Parse(value.Replace(',','.'), CultureInfo.InvariantCulture);
        }

        public Type GetFieldType(int i)
        {
            // Reads the DataType cell that getFieldType filled; an ordinal outside the schema
            // throws from the row collection.
            return GetSchemaTable().Rows[i]["DataType"] as Type;
        }

        public float GetFloat(int i)
        {
            var value = GetString(i);
            return float.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        public Guid GetGuid(int i)
        {
            throw new NotImplementedException();
        }

        public Int16 GetInt16(int i)
        {
            throw new NotImplementedException();
        }

        public Int32 GetInt32(int i)
        {
            // A #cashyear field has its two-character year code decoded in CashField.GetInt; other
            // types are parsed as plain integers.
            return myFile.CurrentRecord.Fields[i].GetInt();
        }

        public Int64 GetInt64(int i)
        {
            // #recordstart and #recordsize return record-level values, and #cashinteger returns
            // its digits as a whole number. Any other field type yields 0.
            return myFile.CurrentRecord.Fields[i].GetLong();
        }

        /// <summary>
        /// Does a linear, case-sensitive search of the schema rows, and returns -1 when no column
        /// has that name instead of throwing.
        /// </summary>
        public int GetOrdinal(string name)
        {
            DataTable table = GetSchemaTable();
            int ordinal = -1;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if ((table.Rows[i]["ColumnName"] as string) == name)
                {
                    ordinal = i;
                    break;
                }
            }
            return ordinal;
        }

        public string GetString(int i)
        {
            return myFile.CurrentRecord.Fields[i].GetString();
        }

        public object GetValue(int i)
        {
            // The switch key is the query's own type name, such as "#cashdate", kept in the schema
            // next to its .NET type; a null date or year gives DBNull.
            var typeName = (_schemaTable.Rows[i]["CSharpDataType"] as string).ToLower();
            switch (typeName)
            {
                case "#recordstart":
                case "#recordsize":
                    return GetInt64(i);
                case "#cashstring":
                    return GetString(i);
                case "#cashdate":
                    return IsDBNull(i) ? (object)DBNull.Value : GetDateTime(i);
                case "#cashyear":
                    return IsDBNull(i) ? (object)DBNull.Value : GetInt32(i);
                case "#cashinteger":
                case "#$278":
                    return GetInt64(i);
                case "#cashdecimal":
                    return GetDecimal(i);
                // #cashhexstr and #recordbuffer return the raw field bytes, not the "0x" hex text
                // that GetString builds.
                case "#cashhexstr":
                    return myFile.CurrentRecord.Fields[i].FieldValueBytes;
                case "#cashdouble":
                    return GetDouble(i);
                case "#cashboolean":
                    return GetBoolean(i);
                case "#recordbuffer":
                    return myFile.CurrentRecord.Fields[i].FieldValueBytes;
                // Any other type name falls back to the field's decoded string.
                default:
                    return GetString(i);
            }
        }

        public string GetName(int i)
        {
            return GetSchemaTable().Rows[i]["ColumnName"] as string;
        }

        public DataTable GetSchemaTable()
        {
            return _schemaTable;
        }

        /// <summary>
        /// values must have room for FieldCount entries. A null field is left as null rather than
        /// DBNull.Value, and the return value is always FieldCount.
        /// </summary>
        public int GetValues(object[] values)
        {
            for (var i = 0; i < FieldCount; i++)
            {
                values[i] = null;
                if (!IsDBNull(i))
                {
                    values[i] = this.GetValue(i);
                }
            }
            return FieldCount;
        }

        public bool IsDBNull(int i)
        {
            return myFile.CurrentRecord.Fields[i].IsDBNull;
        }

        public bool NextResult()
        {
            return false;
        }

        /// <summary>
        /// Returns the next record that matches every filter, or false at end of file or once the
        /// Top limit is reached. Example with Top 2: the first two calls return matching records
        /// and raise myRowCount to 2, and the third call returns false before reading.
        /// </summary>
        public bool Read()
        {
            var returnValue = false;

            // True when filters exist; the record loop below filters only when this is true.
            var hasFilters = this.myFilters.Count > 0;
            bool foundFilterMatch = false;

            if (myFile.Query.MaxRows != 0 && myFile.Query.MaxRows != -1 && myRowCount == myFile.Query.MaxRows)
            {
                return false;
            }

            do
            {
                // Reset for each record; any filter whose value differs clears it, so the loop
                // moves on to the next record.
                foundFilterMatch = true;

                returnValue = myFile != null && myFile.Read();
                if (returnValue)
                {
                    if (hasFilters == true)
                    {
                        foreach (var myFilter in this.myFilters)
                        {
                            // The comparison is between the text of GetValue and the filter text,
                            // so it depends on the ToString form of the converted value, such as a
                            // DateTime or a decimal.
                            if (this.GetValue(myFilter.ColumnIndex).ToString() != myFilter.Value.ToString())
                            {
                                foundFilterMatch = false;
                                var index = myFile.CurrentRecord.RecordIndex;
                            }
                        }
                    }
                }
            }
            while (foundFilterMatch == false && returnValue == true);

            // Only returned records count toward the limit; records skipped by the filters do not.
            if (returnValue) myRowCount++;

            if (myFile.Query.MaxRows != 0 && myFile.Query.MaxRows != -1 && myRowCount > myFile.Query.MaxRows)
            {
                returnValue = false;
            }
            return returnValue;
        }
    }
}
