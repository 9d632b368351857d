using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace galvotor.Library.DataProviders.CashWin.Objects
{
    /// <summary>
    /// Reads the records of one record type from a CashWin data file. A record is a header (record
    /// size as 4-byte little-endian integer: the bytes after the header, then the record type as
    /// 2-byte little-endian integer) followed by its fields, each a 2-byte field number, a 2-byte
    /// size and that many value bytes.
    /// </summary>
    public class CashFile : IDisposable
    {
        private const int RecordHeaderSize = 6;

        private readonly string fileName;
        private Encoding encoding;
        private FileStream stream;
        private BinaryReader reader;
        private long recordIndex;

        public CashFile(string fileName, ref Encoding encoding)
        {
            this.fileName = fileName;
            this.encoding = encoding;
        }

        /// <summary>
        /// Read buffer of the file in bytes; 0 or less takes 4096.
        /// </summary>
        public int BufferSize { get; set; }

        public CashQuery Query { get; private set; }

        /// <summary>
        /// The record of the last successful Read.
        /// </summary>
        public CashRecord CurrentRecord { get; private set; }

        public void Open()
        {
            stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, BufferSize > 0 ? BufferSize : 4096);
            reader = new BinaryReader(stream);
        }

        /// <summary>
        /// Starts reading the records of the query from the beginning of the file.
        /// </summary>
        public void StartRead(CashQuery query)
        {
            Query = query;
            stream.Position = 0;
            recordIndex = 0;
            CurrentRecord = null;
        }

        /// <summary>
        /// Moves to the next record of the query's record type; false at the end of the file (a
        /// record cut short by the end counts as the end).
        /// </summary>
        public bool Read()
        {
            while (stream.Position + RecordHeaderSize <= stream.Length)
            {
                long recordStart = stream.Position;
                int recordSize = reader.ReadInt32();
                int recordType = reader.ReadUInt16();
                if (recordSize < 0 || stream.Position + recordSize > stream.Length)
                {
                    break;
                }
                byte[] buffer = reader.ReadBytes(recordSize);
                if (recordType != Query.RecordType)
                {
                    continue;
                }
                recordIndex++;
                CurrentRecord = CreateRecord(recordStart, recordType, buffer);
                return true;
            }
            CurrentRecord = null;
            return false;
        }

        private CashRecord CreateRecord(long recordStart, int recordType, byte[] buffer)
        {
            var record = new CashRecord
            {
                RecordIndex = recordIndex,
                RecordStart = recordStart,
                RecordSize = buffer.Length,
                RecordType = recordType,
                RecordBufferBytes = buffer
            };

            // the fields of the record by number; a number met twice keeps its first field
            var fieldsByNumber = new Dictionary<int, int>();
            int position = 0;
            while (position + 4 <= buffer.Length)
            {
                int number = BitConverter.ToUInt16(buffer, position);
                int size = BitConverter.ToUInt16(buffer, position + 2);
                if (position + 4 + size > buffer.Length)
                {
                    break;
                }
                if (!fieldsByNumber.ContainsKey(number))
                {
                    fieldsByNumber.Add(number, position);
                }
                position += 4 + size;
            }

            foreach (CashQueryField queryField in Query.QueryFields)
            {
                var field = new CashField(ref record, ref encoding)
                {
                    FieldName = queryField.ColumnName,
                    FieldNumber = queryField.FieldNumber,
                    FieldType = queryField.FieldType
                };
                int fieldPosition;
                if (queryField.FieldType == CashFieldTypeEnum.RecordValue)
                {
                    field.FieldValueBytes = buffer;
                    field.FieldSize = buffer.Length;
                }
                else if (fieldsByNumber.TryGetValue(queryField.FieldNumber, out fieldPosition))
                {
                    field.FieldNumberBytes = new byte[] { buffer[fieldPosition], buffer[fieldPosition + 1] };
                    field.FieldSizeBytes = new byte[] { buffer[fieldPosition + 2], buffer[fieldPosition + 3] };
                    field.FieldSize = BitConverter.ToUInt16(buffer, fieldPosition + 2);
                    field.FieldValueBytes = new byte[field.FieldSize];
                    Buffer.BlockCopy(buffer, fieldPosition + 4, field.FieldValueBytes, 0, field.FieldSize);
                }
                else if (!string.IsNullOrEmpty(queryField.DefaultValue))
                {
                    field.FieldValueBytes = encoding.GetBytes(queryField.DefaultValue);
                    field.FieldSize = field.FieldValueBytes.Length;
                }
                else if (queryField.FieldType != CashFieldTypeEnum.RecordBufferHexString
                    && queryField.FieldType != CashFieldTypeEnum.RecordStartLong
                    && queryField.FieldType != CashFieldTypeEnum.RecordSizeLong)
                {
                    field.IsDBNull = true;
                }
                record.Fields.Add(field);
            }
            return record;
        }

        public void Dispose()
        {
            reader?.Dispose();
            stream?.Dispose();
            reader = null;
            stream = null;
        }
    }
}
