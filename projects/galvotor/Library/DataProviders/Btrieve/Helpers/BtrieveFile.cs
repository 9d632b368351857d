/*
 * Opens a Btrieve file for a parsed query and turns each read into a numbered BtrieveRecord. Open
 * must come first: it resolves the path, builds a FileDefinition from the query fields and the
 * connection's temp-copy settings, and creates the BtrieveFileReader. Read moves the reader on and
 * wraps its record buffer in a new record. CurrentRecord splits that buffer into fields the first
 * time it is used. Dispose closes and releases the reader.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

using static galvotor.Library.Extensions.StringExtensions;
using galvotor.Library.DataProviders.Btrieve.Objects;

namespace galvotor.Library.DataProviders.Btrieve.Helpers
{
	public class BtrieveFile : IDisposable
	{
		BtrieveFileReader _Btrieve;
		FileDefinition _FileDefinition;
		BtrieveQuery _Query;

		Int64 _RecordIndex;

		BtrieveRecord _Record;
		List<BtrieveField> _Fields;

		public BtrieveFile()
		{
			this.Fields = new List<BtrieveField>();
		}


		public BtrieveFileReader Btrieve
		{
			get
			{
				return this._Btrieve;
			}
		}
		public void Open(BtrieveConnectionObject connectionObject, BtrieveQuery query)
		{
			_Query = query;

			_FileDefinition = new FileDefinition();
			// Double quotes around the table name are removed before it is used as a path.
			_FileDefinition.tableName = query.From.Trim(new char[] { '"' });

			// A name that already points to an existing file is used as it is. Otherwise it is
			// joined to the connection's DataDirectory.
			if (File.Exists(_FileDefinition.tableName))
			{
				_FileDefinition.fileName = _FileDefinition.tableName;
			}
			else
			{
				_FileDefinition.fileName = System.IO.Path.Combine(connectionObject.DataDirectory, _FileDefinition.tableName);
			}

			foreach (BtrieveQueryField queryField in _Query.QueryFields)
			{
				_FileDefinition.AddField(queryField.ColumnName, queryField.FieldType, queryField.FieldStart, queryField.FieldSize, 0);
			}

			_FileDefinition.CopyFileToTempDirectory = connectionObject.CopyFilesToTempDirectory;
			_FileDefinition.TempDirectory = connectionObject.TempDirectory;
			_FileDefinition.AutoDeleteTempFile = connectionObject.AutoDeleteTempFiles;

			_Btrieve = new BtrieveFileReader(_FileDefinition);
			// AddRecord raises the index before assigning it, so the first record gets index 1.
			// That is the value BtrieveDataReader.Read compares with MaxRows.
			_RecordIndex = 0;
		}

		public BtrieveRecord CurrentRecord
		{
			get
			{
				// Before any Read, this builds a record from the reader's current buffer, which
				// also raises the record index.
				if (_Record == null)
				{
					AddRecord();
				}
				// Fields are split out only once per record, and later reads reuse that list.
				if ((_Record?.Fields.Count) == 0)
				{
					AddFields();
				}
				return _Record;
			}
		}
		
		public List<BtrieveField> Fields
		{
			get { return _Fields; }
			set { _Fields = value; }
		}

		public BtrieveQuery Query
		{
			get { return _Query; }
		}

		public Boolean Read()
		{
			// The old record is dropped first, so a failed read leaves no stale record behind.
			_Record = null;
			Boolean x = _Btrieve.Read();
			if (x)
			{
				AddRecord();
			}
			return x;
		}

		public Object GetValue(Int32 fieldIndex)
		{
			return _Btrieve.GetValue(fieldIndex);
		}

		private void AddRecord()
		{
			_RecordIndex++;
			_Record = new BtrieveRecord();
			_Record.RecordIndex = _RecordIndex;

			_Record.RecordBufferBytes = _Btrieve.GetRecordBuffer();
		}

		private void AddFields()
		{
			this._Record.Fields = new List<BtrieveField>();
			this._Record.Fields.Clear();
			Int32 fieldIndex = 0;
			foreach (FieldDefinition field in _FileDefinition.fields)
			{
				// Field numbers start at 1, so the first definition gets 1.
				fieldIndex++;
				BtrieveField btrieveField = new BtrieveField(ref _Record);
				btrieveField.FieldName = field.name;
				btrieveField.FieldNumber = fieldIndex;
				btrieveField.FieldType = field.fldType;
				btrieveField.FieldSize = field.length;
				btrieveField.FieldValueBytes = new Byte[btrieveField.FieldSize];
				btrieveField.IsDBNull = false;
				// Copies FieldSize bytes starting at startPos. For example, startPos 10 and length
				// 4 take buffer bytes 10 to 13.
				Buffer.BlockCopy(this._Record.RecordBufferBytes, field.startPos, btrieveField.FieldValueBytes, 0, btrieveField.FieldSize);

				this._Record.Fields.Add(btrieveField);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			// The null check and the reset to null mean that a second Dispose does nothing.
			if (_Btrieve != null)
			{
				_Btrieve.Close();
				_Btrieve.Dispose();
				_Btrieve = null;
			}
		}

		#endregion
	}
}
