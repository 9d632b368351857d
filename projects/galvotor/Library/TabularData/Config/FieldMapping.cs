using galvotor.Library.Orm.CustomFields.Objects.Config;
using System.Runtime.Serialization;

namespace galvotor.Library.TabularData.Config
{
    /// <summary>
    /// One column of a single-row-type source and the property it fills.
    /// </summary>
    [DataContract]
    public class FieldMapping
    {
        [DataMember]
        public int Ordinal { get; set; }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public FieldTypeEnum FieldType { get; set; }

        [DataMember]
        public TrimStyleEnum TrimStyle { get; set; }

        [DataMember]
        public TypeConversionEnum TypeConversion { get; set; }

        /// <summary>
        /// Fixed-length sources only: the line of the record, the start position and length of
        /// the column.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public int StartPosition { get; set; }

        [DataMember]
        public int Length { get; set; }
    }
}
