/*
 * Holds one record: its raw buffer bytes, its record index and a list of decoded fields, which the
 * constructor creates empty so Fields starts non-null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using galvotor.Library.DataProviders.Btrieve.Objects;


namespace galvotor.Library.DataProviders.Btrieve.Helpers
{
    public class BtrieveRecord
    {
        public BtrieveRecord()
        {
            Fields = new List<BtrieveField>();
        }

        byte[] _recordBufferBytes;
        /// <summary>
        /// Keeps the raw bytes out of XML serialization, leaving the index and fields.
        /// </summary>
        [XmlIgnore]
        public byte[] RecordBufferBytes
        {
            get { return _recordBufferBytes; }
            set { _recordBufferBytes = value; }
        }

        long _recno;
        public long RecordIndex
        {
            get { return _recno; }
            set { _recno = value; }
        }
        List<BtrieveField> _fields;
        public List<BtrieveField> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
    }

}
