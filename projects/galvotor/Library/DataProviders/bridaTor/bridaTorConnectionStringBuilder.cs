using galvotor.Library.DataProviders.Base;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.bridaTor
{
    /// <summary>
    /// Connection string of the bridaTor provider: only the database file, as "Data Source=...",
    /// which the provider reads back as the text after the first '='.
    /// </summary>
    public class bridaTorConnectionStringBuilder
        : BaseDbConnectionStringBuilder<bridaTorConnectionStringBuilder.bridaTorConnectionObject>
    {
        /// <summary>
        /// The settings a connection editor shows; the DataMember name is the keyword.
        /// </summary>
        public class bridaTorConnectionObject
        {
            [DataMember(IsRequired = true, Name = "Data Source")]
            [System.ComponentModel.Category("00. Connection")]
            [System.ComponentModel.DisplayName("Data Source")]
            [System.ComponentModel.Description("The database file of the program's own store.")]
            public string DataSource { get; set; } = string.Empty;
        }

        public bridaTorConnectionObject GetbridaTorConnectionObject()
        {
            return this.GetConnectionObject();
        }

        public void SetbridaTorConnectionObject(bridaTorConnectionObject connectionObject)
        {
            this.SetConnectionObject(connectionObject);
        }
    }
}
