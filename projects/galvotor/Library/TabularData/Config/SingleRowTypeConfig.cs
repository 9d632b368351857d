using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.Library.TabularData.Config
{
    /// <summary>
    /// A source in which every data row is one object: the header and first data row positions
    /// (counted from 0), the columns and the properties they fill.
    /// </summary>
    [DataContract]
    public class SingleRowTypeConfig : ITabularDataConfig
    {
        [DataMember]
        public int HeaderRow { get; set; }

        [DataMember]
        public int FirstDataRow { get; set; }

        /// <summary>
        /// Table (sheet, file) names separated by ';'; empty reads all.
        /// </summary>
        [DataMember]
        public string SpecificTabToUse { get; set; }

        /// <summary>
        /// Column ordinals separated by ';'; a row whose columns of these ordinals are all empty
        /// is skipped.
        /// </summary>
        [DataMember]
        public string ColumnsToCheckForAValue { get; set; }

        [DataMember]
        public bool AssertAnyTableExists { get; set; }

        [DataMember]
        public string RowFilter { get; set; }

        /// <summary>
        /// The ORM type the rows are turned into; empty: a type is compiled from FieldMappings.
        /// </summary>
        [DataMember]
        public string DataTypeOrmTypeDescriptor { get; set; }

        [DataMember]
        public List<FieldMapping> FieldMappings { get; set; }
    }
}
