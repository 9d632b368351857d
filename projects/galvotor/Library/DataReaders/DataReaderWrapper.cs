/*
 * Presents an inner IDataReader through virtual members that forward each call unchanged, so a
 * derived reader overrides only what it alters. The name and ordinal indexers go through the
 * virtual GetValue and GetOrdinal, and GetOrdinal goes through the virtual GetName and FieldCount,
 * so an override of those reaches the indexers too. Closing or disposing the wrapper is passed on
 * to the inner reader.
 */
using System;
using System.Data;

namespace galvotor.Library.DataReaders
{
    /// <summary>
    /// Data reader that hands every call on to an inner reader. Derived readers override the
    /// members whose results they change (names, values, schema table).
    /// </summary>
    public class DataReaderWrapper : IDataReader
    {
        /// <summary>
        /// The wrapped reader, set once in the constructor; the wrapper owns it, since Dispose
        /// disposes it.
        /// </summary>
        private readonly IDataReader _dataReader;

        /// <summary>
        /// ctor with the reader to wrap; closing or disposing the wrapper does the same to it
        /// </summary>
        public DataReaderWrapper(IDataReader dataReader)
        {
            _dataReader = dataReader;
        }

        #region IDataReader Members

        public virtual int Depth { get { return _dataReader.Depth; } }

        public virtual bool IsClosed { get { return _dataReader.IsClosed; } }

        public virtual int RecordsAffected { get { return _dataReader.RecordsAffected; } }

        public virtual void Close()
        {
            _dataReader.Close();
        }

        /// <summary>
        /// Returns the inner schema table as it is, so names from an overridden GetName show up
        /// here only if this method is overridden as well.
        /// </summary>
        public virtual DataTable GetSchemaTable()
        {
            return _dataReader.GetSchemaTable();
        }

        public virtual bool NextResult()
        {
            return _dataReader.NextResult();
        }

        public virtual bool Read()
        {
            return _dataReader.Read();
        }

        #endregion

        #region IDataRecord Members

        public virtual int FieldCount { get { return _dataReader.FieldCount; } }

        /// <summary>
        /// Resolves the name with GetOrdinal, then reads with GetValue, both virtual; e.g. if a
        /// derived reader names column 2 "Total", this["total"] returns the value of column 2.
        /// </summary>
        public virtual object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public virtual object this[int i] { get { return GetValue(i); } }

        public virtual bool GetBoolean(int i) { return _dataReader.GetBoolean(i); }

        public virtual byte GetByte(int i) { return _dataReader.GetByte(i); }

        public virtual long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return _dataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public virtual char GetChar(int i) { return _dataReader.GetChar(i); }

        public virtual long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return _dataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public virtual IDataReader GetData(int i) { return _dataReader.GetData(i); }

        public virtual string GetDataTypeName(int i) { return _dataReader.GetDataTypeName(i); }

        public virtual DateTime GetDateTime(int i) { return _dataReader.GetDateTime(i); }

        public virtual decimal GetDecimal(int i) { return _dataReader.GetDecimal(i); }

        public virtual double GetDouble(int i) { return _dataReader.GetDouble(i); }

        public virtual Type GetFieldType(int i) { return _dataReader.GetFieldType(i); }

        public virtual float GetFloat(int i) { return _dataReader.GetFloat(i); }

        public virtual Guid GetGuid(int i) { return _dataReader.GetGuid(i); }

        public virtual short GetInt16(int i) { return _dataReader.GetInt16(i); }

        public virtual int GetInt32(int i) { return _dataReader.GetInt32(i); }

        public virtual long GetInt64(int i) { return _dataReader.GetInt64(i); }

        public virtual string GetName(int i) { return _dataReader.GetName(i); }

        /// <summary>
        /// Looks the name up through GetName, so a derived reader's names are the ones found.
        /// </summary>
        public virtual int GetOrdinal(string name)
        {
            // Scans every column from index 0 and compares names case-insensitively, so with two
            // names differing only in case the lower index wins; an unknown name throws
            // IndexOutOfRangeException carrying the name.
            for (int i = 0; i < FieldCount; i++)
            {
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }

        public virtual string GetString(int i) { return _dataReader.GetString(i); }

        public virtual object GetValue(int i) { return _dataReader.GetValue(i); }

        /// <summary>
        /// Copies straight from the inner reader, not through GetValue, so values changed by an
        /// override of GetValue are not seen here.
        /// </summary>
        public virtual int GetValues(object[] values) { return _dataReader.GetValues(values); }

        public virtual bool IsDBNull(int i) { return _dataReader.IsDBNull(i); }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose(true) lets a derived reader release its own resources in an override that
            // also calls this base method.
            Dispose(true);
            // The class declares no finalizer; this call has effect only for a derived class that
            // adds one.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The inner reader is disposed only on the Dispose(true) path.
                _dataReader.Dispose();
            }
        }

        #endregion
    }
}
