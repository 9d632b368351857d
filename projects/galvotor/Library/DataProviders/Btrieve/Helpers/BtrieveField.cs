/*
 * Holds one field of a Btrieve record: its name, 1-based position, byte size, data type, a null
 * flag and a copy of its raw bytes. BtrieveFile.AddFields fills these from the file definition and
 * the record buffer. BtrieveDataReader.GetBytes and IsDBNull then read FieldValueBytes and
 * IsDBNull back.
 */
using System;
using System.Xml.Serialization;


namespace galvotor.Library.DataProviders.Btrieve.Helpers
{
	public class BtrieveField
	{
		BtrieveRecord _Record;
		byte[] _FieldNumberBytes;
		byte[] _FieldSizeBytes;
		byte[] _FieldValueBytes;
		Int32 _FieldNumber;
		Int32 _FieldSize;
		String _FieldName;
		Objects.FieldDataTypeEnum _FieldType;
		Boolean _IsDBNull;

		/// <summary>
		/// Only the current value of the caller's variable is stored. Assigning that variable later
		/// does not change _Record.
		/// </summary>
		public BtrieveField(ref BtrieveRecord record)
		{
			_Record = record;
		}

		[XmlIgnore]
		public Byte[] FieldNumberBytes
		{
			get
			{
				return _FieldNumberBytes;
			}
			set
			{
				_FieldNumberBytes = value;
			}
		}

		[XmlIgnore]
		public Byte[] FieldSizeBytes
		{
			get
			{
				return _FieldSizeBytes;
			}
			set
			{
				_FieldSizeBytes = value;
			}
		}

		/// <summary>
		/// AddFields makes this array exactly FieldSize bytes long. GetBytes uses its length as the
		/// field length, for example 4 for a 4-byte field.
		/// </summary>
		[XmlIgnore]
		public Byte[] FieldValueBytes
		{
			get
			{
				return _FieldValueBytes;
			}
			set
			{
				_FieldValueBytes = value;
			}
		}

		/// <summary>
		/// Used internally to declare this FIELD's position in the field chain
		/// </summary>
		[XmlIgnore]
		public Int32 FieldNumber
		{
			get { return _FieldNumber; }
			set { _FieldNumber = value; }
		}

		/// <summary>
		/// Size of the field in BYTES as defined
		/// </summary>
		public Int32 FieldSize
		{
			get { return _FieldSize; }
			set { _FieldSize = value; }
		}

		public String FieldName
		{
			get { return _FieldName; }
			set { _FieldName = value; }
		}

		public Objects.FieldDataTypeEnum FieldType
		{
			get { return _FieldType; }
			set { _FieldType = value; }
		}

		public Boolean IsDBNull
		{
			get { return _IsDBNull; }
			set { _IsDBNull = value; }
		}

	}
}
