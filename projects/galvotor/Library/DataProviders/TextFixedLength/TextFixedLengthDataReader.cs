/*
 * Reads a fixed-width text file as records made of a set number of lines, and hands out each field
 * as a substring cut from those lines. The constructor opens the table's file and builds a schema
 * DataTable with one row per ordinal. GetValue, GetFieldType and GetName read their settings back
 * from that table by ordinal. Read fills recordLines, either plainly or, when a row filter is set,
 * skipping single lines that do not match the pattern. Close releases the stream under a lock, and
 * IsClosed reports this through the null stream. The typed getters and indexers throw
 * NotSupportedException, so values come out only through GetValue.
 */
using System;
using System.Data;
using galvotor.Library.DataProviders.Base;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.DataProviders.TextFixedLength
{
    /// <summary>
    /// Forward-only reader over one file. Each Read loads linesPerRecord lines into recordLines, and
    /// GetValue cuts each field out of them by line index, start position and length.
    /// </summary>
    public class TextFixedLengthDataReader : IDataReader, IDataRecord
    {
        private DataTable dataTable;
        private string rowFilter;
        private Dictionary<string, DataRow> dataRows;
        private IDataProviderTableOrView tableOrView;
        /// <summary>
        /// Number of lines that make up one record; it sets the size of recordLines and the loop
        /// counts in ReadLines and ReadLinesWithFilter.
        /// </summary>
        private int linesPerRecord;

        private System.IO.StreamReader sr;
        /// <summary>
        /// Holds the current record's lines, indexed by ColumnLineNumber; each Read overwrites it
        /// in place.
        /// </summary>
        private IList<string> recordLines;
        /// <summary>
        /// Guards Close so that concurrent calls dispose the stream only once.
        /// </summary>
        private readonly object syncRoot = new object();

        public TextFixedLengthDataReader(IDataProviderTableOrView tableOrView, TextFixedLengthConnectionObject connectionString, string rowFilter)
        {
            this.rowFilter = rowFilter;
            this.tableOrView = tableOrView;
            // The requested table's own file is opened: its technical name is the file's full path.
            this.sr = new System.IO.StreamReader(tableOrView.TechnicalName);
            // int.Parse throws FormatException when LinesPerTextBlock is not a whole number.
            this.linesPerRecord = int.Parse(connectionString.LinesPerTextBlock);
            this.recordLines = new string[this.linesPerRecord];

            // create datatable
            dataTable = new DataTable(tableOrView.Name);
            // Besides the usual schema-table columns, ColumnStartPosition and ColumnLineNumber
            // carry the slicing settings that GetValue uses.
            dataTable.Columns.Add("ColumnName", typeof(string));
            dataTable.Columns.Add("ColumnOrdinal", typeof(int));
            dataTable.Columns.Add("ColumnSize", typeof(int));
            dataTable.Columns.Add("ColumnStartPosition", typeof(int));
            dataTable.Columns.Add("ColumnLineNumber", typeof(int));
            dataTable.Columns.Add("DataType", typeof(Type));
            dataTable.Columns.Add("IsReadOnly", typeof(bool));
            dataTable.Columns.Add("AllowDBNull", typeof(bool));

            DataRow row;
            // One schema row is made for every ordinal from 0 to the highest column Ordinal. Gaps
            // get an unnamed, read-only placeholder of size 0 and type string. For example,
            // indexes 0 and 2 give three rows, and FieldCount is 3. An empty Columns list makes
            // Max throw.
            for (int i = 0; i <= tableOrView.Columns.Select(x => x.Ordinal).Max(); i++)
            {
                // If two columns share an ordinal, the first one listed wins.
                IDataProviderColumn col = tableOrView.Columns.Where(x => x.Ordinal == i).FirstOrDefault();
                row = dataTable.NewRow();
                row["ColumnOrdinal"] = i;
                row["AllowDBNull"] = true;

                if (col != null)
                {
                    // The as-cast yields null for other column types, so the lines below need the
                    // column to be a DataProviderFixedLenghtColumn.
                    DataProviderFixedLenghtColumn f = col as DataProviderFixedLenghtColumn;

                    row["ColumnName"] = col.Name;
                    row["ColumnSize"] = f.Length;
                    row["ColumnStartPosition"] = f.StartPosition;
                    row["ColumnLineNumber"] = f.LineNumber;
                    row["DataType"] = f.DataType;
                    row["IsReadOnly"] = false;
                }
                else
                {
                    // Placeholder rows leave ColumnName, ColumnStartPosition and ColumnLineNumber
                    // as DBNull. GetValue then returns at once because the size is 0, and GetName
                    // returns null.
                    row["ColumnSize"] = 0;
                    row["DataType"] = typeof(string);
                    row["IsReadOnly"] = true;
                }

                this.dataTable.Rows.Add(row);
            }

            this.dataRows = new Dictionary<string, DataRow>();
            foreach (DataRow dataRow in this.dataTable.Rows)
            {
                string name = dataRow["ColumnName"] as string;
                if (name != null)
                {
                    // Column names must be unique, since Dictionary.Add throws ArgumentException
                    // on a duplicate key.
                    this.dataRows.Add(name, dataRow);
                }
            }
        }

        public object this[int i] => throw new NotSupportedException();

        public object this[string name] => throw new NotSupportedException();

        public int Depth => throw new NotSupportedException();

        /// <summary>
        /// Close sets sr to null, so this turns true after Close or Dispose.
        /// </summary>
        public bool IsClosed => sr == null;

        public int RecordsAffected => throw new NotSupportedException();

        /// <summary>
        /// Counts every schema row, placeholders included.
        /// </summary>
        public int FieldCount => this.dataTable.Rows.Count;

        public void Close()
        {
            lock (this.syncRoot)
            {
                if (this.sr != null)
                {
                    this.sr.Close();
                    this.sr.Dispose();
                    this.sr = null;
                }
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        public byte GetByte(int i)
        {
            throw new NotSupportedException();
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public char GetChar(int i)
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

        public string GetDataTypeName(int i)
        {
            throw new NotSupportedException();
        }

        public double GetDouble(int i)
        {
            throw new NotSupportedException();
        }

        public float GetFloat(int i)
        {
            throw new NotSupportedException();
        }

        public Guid GetGuid(int i)
        {
            throw new NotSupportedException();
        }

        public short GetInt16(int i)
        {
            throw new NotSupportedException();
        }

        public int GetInt32(int i)
        {
            throw new NotSupportedException();
        }

        public int GetOrdinal(string name)
        {
            throw new NotSupportedException();
        }

        public bool GetBoolean(int i)
        {
            throw new NotSupportedException();
        }

        public DateTime GetDateTime(int i)
        {
            throw new NotSupportedException();
        }

        public decimal GetDecimal(int i)
        {
            throw new NotSupportedException();
        }

        public long GetInt64(int i)
        {
            throw new NotSupportedException();
        }

        public string GetString(int i)
        {
            throw new NotSupportedException();
        }

        public int GetValues(object[] values)
        {
            throw new NotSupportedException();
        }

        public object GetValue(int i)
        {
            DataRow row = this.dataTable.Rows[i];
            // ColumnSize is set on every row, so Value is safe here. Line number and start
            // position fall back to 0 when they are DBNull.
            int columnSize = (row["ColumnSize"] as int?).Value;
            int columnLineNumber = (row["ColumnLineNumber"] as int?) ?? 0;
            int columnStartPosition = (row["ColumnStartPosition"] as int?) ?? 0;
            Type dataType = row["DataType"] as Type;
            // A field counts as empty when its size is 0 or its line ends at or before the start
            // position. For example, line "ABC" with start 3 has length 3 <= 3. Reference types,
            // string included, give null; value types give their default, such as 0 for int.
            if (columnSize == 0 || recordLines[columnLineNumber].Length <= columnStartPosition )
            {
                if (!dataType.IsValueType)
                {
                    return null;
                }

                return Activator.CreateInstance(dataType);
            }

            // Clips the length to what the line holds. For example, a line of length 10 with start
            // 6 and size 8 gives 10 <= 14, so the size becomes 4 and Substring(6, 4) takes the
            // last four characters.
            if(recordLines[columnLineNumber].Length <= columnStartPosition + columnSize)
            {
                // if the string is shorter than it should be, cut the colum size
                columnSize = recordLines[columnLineNumber].Length - columnStartPosition;
            }

            // The text is returned untrimmed and is not converted to DataType, so non-string
            // columns also yield a string.
            string cellText = recordLines[columnLineNumber].Substring(columnStartPosition, columnSize);

            // Whitespace-only cells in non-string columns are treated as empty; string columns
            // keep their spaces.
            if(dataType != typeof(string) && String.IsNullOrWhiteSpace(cellText))
            {
                if (!dataType.IsValueType)
                {
                    return null;
                }

                return Activator.CreateInstance(dataType);
            }

            return cellText;
        }

        public Type GetFieldType(int i)
        {
            return this.dataTable.Rows[i]["DataType"] as Type;
        }

        public string GetName(int i)
        {
            return this.dataTable.Rows[i]["ColumnName"] as string;
        }

        public DataTable GetSchemaTable()
        {
            return this.dataTable;
        }

        public bool IsDBNull(int i)
        {
            throw new NotSupportedException();
        }

        public bool NextResult()
        {
            // Only one result set exists.
            return false;
        }

        /// <summary>
        /// A record counts only if all of its lines exist. End of stream partway through a record
        /// returns false, and the lines already read stay in recordLines.
        /// </summary>
        private bool ReadLines()
        {
            for(int i=0; i<this.linesPerRecord; i++)
            {
                // EndOfStream is checked before each line, so a trailing partial record ends
                // reading.
                if (sr.EndOfStream)
                {
                    return false;
                }
                this.recordLines[i] = sr.ReadLine();
            }

            return true;
            
        }

        public bool Read()
        {
            // A blank or whitespace-only filter means unfiltered reading.
            if (String.IsNullOrWhiteSpace(rowFilter))
            {
                return this.ReadLines();
            }
            else
            {
                return ReadLinesWithFilter();
            }
        }

        private bool ReadLinesWithFilter()
        {
            // Checked on every call, so the first Read with a filter throws EvaluateException when
            // records span several lines.
            if(this.linesPerRecord != 1)
            {
                throw new EvaluateException("Line filter is only available if you put 1 line per record. Please consider using LINQ Queries.");
            }

            for (int i = 0; i < this.linesPerRecord; i++)
            {
                if (sr.EndOfStream)
                {
                    return false;
                }
                string line = sr.ReadLine();
                // Matching is case-insensitive and may hit anywhere in the line. For example,
                // filter "^h" keeps lines starting with h or H.
                if (this.IsMatchRegex(line, this.rowFilter))
                {
                    this.recordLines[i] = line;
                }
                else
                {
                    // try again
                    i = -1;
                }
            }

            return true;
        }

        private bool IsMatchRegex(string text, string filterString)
        {
            // A new Regex is built from the filter for each line tested; an invalid pattern throws
            // ArgumentException out of Read.
            Regex rx = new Regex(filterString, RegexOptions.IgnoreCase);
            return rx.IsMatch(text);
        }
    }
}
