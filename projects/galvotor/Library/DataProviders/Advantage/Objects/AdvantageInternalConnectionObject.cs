/*
 * Carries the same fifteen connection-string settings as AdvantageConnectionObject, with identical
 * DataMember names. It has no display attributes and no adslocal.cfg or ads.ini values. Its
 * properties are plain auto-properties, and only ServerType has a default.
 */
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.Advantage.Objects
{
    public class AdvantageInternalConnectionObject
    {
        [DataMember(Name = "Data Source")]
        public string DataSource { get; set; }

        [DataMember(Name = "Initial Catalog")]
        public string InitialCatalog { get; set;}

        [DataMember(Name = "User ID")]
        public string UserID { get; set; }

        [DataMember(Name = "Password")]
        public string Password { get; set; }

        /// <summary>
        /// Defaults to "1", the same starting value as in AdvantageConnectionObject.
        /// </summary>
        [DataMember(Name = "ServerType")]
        public string ServerType { get; set; } = "1";

        [DataMember(Name = "ReadOnly")]
        public string ReadOnly { get; set; }

        [DataMember(Name = "TrimTrailingSpaces")]
        public string TrimTrailingSpaces { get; set; }

        [DataMember(Name = "CommType")]
        public string CommType { get; set; }

        [DataMember(Name = "Compression")]
        public string Compression { get; set; }

        [DataMember(Name = "IncrementUserCount")]
        public string IncrementUserCount { get; set; }

        [DataMember(Name = "LockMode")]
        public string LockMode { get; set; }

        [DataMember(Name = "ShowDeleted")]
        public string ShowDeleted { get; set; }

        [DataMember(Name = "StoredProcedureConnection")]
        public string StoredProcedureConnection { get; set; }

        [DataMember(Name = "Pooling")]
        public string Pooling { get; set; }

        /// <summary>
        /// Starts as null here, whereas AdvantageConnectionObject starts it as "CDX";
        /// TrimTrailingSpaces likewise starts as null rather than "FALSE".
        /// </summary>
        [DataMember(Name = "TableType")]
        public string TableType { get; set; }
    }
}
