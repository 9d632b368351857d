/*
 * A serializable configuration object with two data-contract members.
 */
using galvotor.Library.TabularData;
using galvotor.Library.TabularData.Config;
using System.Runtime.Serialization;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    [DataContract]
    public class TabularDataAdvancedConfig : ITabularDataConfig
    {
        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="TabularDataAdvancedConfig"/> class.
        /// </summary>
        public TabularDataAdvancedConfig()
            : base()
        {
        }

        #endregion
        #region Public Members

        /// <summary>
        /// Only members marked DataMember take part in data-contract serialization, so any new
        /// property needs the attribute to be saved.
        /// </summary>
        [DataMember]
        public string DataTypeOrmTypeDescriptor { get; set; }

        [DataMember]
        public bool AssertAnyTableExists { get; set; }

        #endregion
    }
}
