using System.Collections.Generic;
using System.Xml.Serialization;

namespace galvotor.Library.DataProviders.CashWin.Objects
{
    /// <summary>
    /// One record of the data file: where it starts, its size, its bytes and the selected fields.
    /// </summary>
    public class CashRecord
    {
        public CashRecord()
        {
            Fields = new List<CashField>();
        }

        [XmlIgnore]
        public byte[] RecordBufferBytes { get; set; }

        public long RecordIndex { get; set; }

        /// <summary>
        /// Position of the record's header in the file.
        /// </summary>
        public long RecordStart { get; set; }

        /// <summary>
        /// Bytes of the record after its header.
        /// </summary>
        public long RecordSize { get; set; }

        public int RecordType { get; set; }

        public List<CashField> Fields { get; set; }
    }
}
