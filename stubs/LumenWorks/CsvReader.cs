// Stand-in for the LumenWorks CSV reader, written from its caller in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// Forward-only reader of delimited text as string fields. Fields may be quoted; inside quotes
    /// the escape character before a quote (or a doubled quote when both are the same) stands for
    /// the quote, and delimiters and line breaks are part of the value. Lines whose first
    /// character is the comment character and empty lines are skipped. Without headers the
    /// columns are named Column0, Column1, ...; the first record fixes the number of fields.
    /// </summary>
    public class CsvReader : IDataReader
    {
        private const string DefaultHeaderName = "Column";

        private TextReader _reader;
        private readonly bool _hasHeaders;
        private readonly char _delimiter;
        private readonly char _quote;
        private readonly char _escape;
        private readonly char _comment;
        private readonly ValueTrimmingOptions _trimmingOptions;

        private string[] _headers;
        private string[] _fields;
        private List<string> _pending;
        private bool _initialized;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, char escape, char comment, ValueTrimmingOptions trimmingOptions)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            _reader = reader;
            _hasHeaders = hasHeaders;
            _delimiter = delimiter;
            _quote = quote;
            _escape = escape;
            _comment = comment;
            _trimmingOptions = trimmingOptions;
        }

        private void EnsureInitialized()
        {
            if (_initialized) return;
            _initialized = true;
            var first = ReadRecord();
            if (first == null)
            {
                _headers = new string[0];
                return;
            }
            if (_hasHeaders)
            {
                _headers = first.ToArray();
            }
            else
            {
                _headers = new string[first.Count];
                for (int i = 0; i < first.Count; i++) _headers[i] = DefaultHeaderName + i;
                _pending = first;
            }
        }

        /// <summary>
        /// Reads the next record's fields, or null at the end of the text.
        /// </summary>
        private List<string> ReadRecord()
        {
            while (true)
            {
                int c = _reader.Peek();
                if (c < 0) return null;
                if (c == '\r' || c == '\n')
                {
                    ReadLineBreak();
                    continue;
                }
                if (c == _comment)
                {
                    _reader.ReadLine();
                    continue;
                }
                break;
            }

            var fields = new List<string>();
            var value = new StringBuilder();
            while (true)
            {
                bool quoted = false;
                value.Clear();
                if (_reader.Peek() == _quote)
                {
                    quoted = true;
                    _reader.Read();
                    while (true)
                    {
                        int c = _reader.Read();
                        // A quoted field still open at the end of the text ends here quietly,
                        // keeping what was read so far; the LumenWorks reader, under its default
                        // settings, throws a MalformedCsvException for such text.
                        if (c < 0) break;
                        if (c == _escape && _reader.Peek() == _quote)
                        {
                            value.Append((char)_reader.Read());
                        }
                        else if (c == _quote)
                        {
                            break;
                        }
                        else
                        {
                            value.Append((char)c);
                        }
                    }
                }
                // Text after a closing quote and unquoted text run up to the next delimiter.
                while (true)
                {
                    int c = _reader.Peek();
                    if (c < 0 || c == _delimiter || c == '\r' || c == '\n') break;
                    value.Append((char)_reader.Read());
                }
                fields.Add(Trim(value.ToString(), quoted));

                int next = _reader.Peek();
                if (next == _delimiter)
                {
                    _reader.Read();
                    continue;
                }
                if (next >= 0) ReadLineBreak();
                return fields;
            }
        }

        private void ReadLineBreak()
        {
            if (_reader.Read() == '\r' && _reader.Peek() == '\n') _reader.Read();
        }

        private string Trim(string value, bool quoted)
        {
            var option = quoted ? ValueTrimmingOptions.QuotedOnly : ValueTrimmingOptions.UnquotedOnly;
            return (_trimmingOptions & option) != 0 ? value.Trim() : value;
        }

        private void CheckIndex(int i)
        {
            if (_fields == null) throw new InvalidOperationException("No current record.");
            if (i < 0 || i >= _fields.Length) throw new ArgumentOutOfRangeException(nameof(i));
        }

        #region IDataReader Members

        public bool Read()
        {
            if (_reader == null) throw new InvalidOperationException("The reader is closed.");
            EnsureInitialized();
            var record = _pending ?? ReadRecord();
            _pending = null;
            if (record == null)
            {
                _fields = null;
                return false;
            }
            if (record.Count != _headers.Length)
            {
                // A record with more or fewer fields than the first gives an InvalidDataException
                // in this stub; the LumenWorks reader, under its default settings, throws a
                // MalformedCsvException instead, or its subclass MissingFieldCsvException when
                // fields are missing.
                throw new InvalidDataException("The record has " + record.Count + " fields where " + _headers.Length + " are expected.");
            }
            _fields = record.ToArray();
            return true;
        }

        public bool NextResult() { return false; }

        public void Close()
        {
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
            }
        }

        public void Dispose() { Close(); }

        public int Depth { get { return 0; } }

        public bool IsClosed { get { return _reader == null; } }

        public int RecordsAffected { get { return -1; } }

        public DataTable GetSchemaTable()
        {
            EnsureInitialized();
            var table = new DataTable("SchemaTable");
            table.Columns.Add("ColumnName", typeof(string));
            table.Columns.Add("ColumnOrdinal", typeof(int));
            table.Columns.Add("ColumnSize", typeof(int));
            table.Columns.Add("DataType", typeof(Type));
            table.Columns.Add("AllowDBNull", typeof(bool));
            table.Columns.Add("IsReadOnly", typeof(bool));
            for (int i = 0; i < _headers.Length; i++)
            {
                table.Rows.Add(_headers[i], i, int.MaxValue, typeof(string), true, true);
            }
            return table;
        }

        #endregion

        #region IDataRecord Members

        public int FieldCount
        {
            get
            {
                EnsureInitialized();
                return _headers.Length;
            }
        }

        public string GetName(int i)
        {
            EnsureInitialized();
            return _headers[i];
        }

        public int GetOrdinal(string name)
        {
            EnsureInitialized();
            int index = Array.FindIndex(_headers, h => string.Equals(h, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0) throw new ArgumentException("No column named " + name + ".", nameof(name));
            return index;
        }

        public Type GetFieldType(int i) { return typeof(string); }

        public string GetDataTypeName(int i) { return typeof(string).FullName; }

        public object GetValue(int i)
        {
            CheckIndex(i);
            return _fields[i];
        }

        public int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        public string GetString(int i)
        {
            CheckIndex(i);
            return _fields[i];
        }

        public bool IsDBNull(int i)
        {
            CheckIndex(i);
            return _fields[i] == null;
        }

        public object this[int i] { get { return GetValue(i); } }

        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public bool GetBoolean(int i) { return bool.Parse(GetString(i)); }

        public byte GetByte(int i) { return byte.Parse(GetString(i)); }

        public char GetChar(int i) { return char.Parse(GetString(i)); }

        public DateTime GetDateTime(int i) { return DateTime.Parse(GetString(i)); }

        public decimal GetDecimal(int i) { return decimal.Parse(GetString(i)); }

        public double GetDouble(int i) { return double.Parse(GetString(i)); }

        public float GetFloat(int i) { return float.Parse(GetString(i)); }

        public Guid GetGuid(int i) { return Guid.Parse(GetString(i)); }

        public short GetInt16(int i) { return short.Parse(GetString(i)); }

        public int GetInt32(int i) { return int.Parse(GetString(i)); }

        public long GetInt64(int i) { return long.Parse(GetString(i)); }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotSupportedException();
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            string value = GetString(i);
            if (buffer == null) return value.Length;
            int count = Math.Max(0, Math.Min(length, value.Length - (int)fieldoffset));
            value.CopyTo((int)fieldoffset, buffer, bufferoffset, count);
            return count;
        }

        public IDataReader GetData(int i) { throw new NotSupportedException(); }

        #endregion
    }
}
