using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.FileHandlers;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// One version of a product: the assembly to load and, in Files, the files it consists of.
    /// Files is not a column; it is kept as JSON in the OfflineProductVersionContent row with the
    /// same Id.
    /// </summary>
    [DataContract]
    [Entity("OfflineProductVersion", IsPersistent = true)]
    public class OfflineProductVersion : IOfflineBaseSynchronizedTable
    {
        #region Members

        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineProductVersion()
        {
        }

        #endregion

        #region Public Properties

        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        [DataMember]
        [SystemField]
        public string ProductId { get; set; }

        [DataMember]
        [SystemField]
        public string Name { get; set; }

        /// <summary>
        /// Version number; the same number as the contract's Version it belongs to.
        /// </summary>
        [DataMember]
        [SystemField]
        public long Version { get; set; }

        /// <summary>
        /// Folder below the version folder that holds the product's files.
        /// </summary>
        [DataMember]
        [SystemField]
        public string AssemblyName { get; set; }

        /// <summary>
        /// File name of the assembly to load or start.
        /// </summary>
        [DataMember]
        [SystemField]
        public string AssemblyFile { get; set; }

        /// <summary>
        /// Type to create from the assembly (plugins).
        /// </summary>
        [DataMember]
        [SystemField]
        public string ClassName { get; set; }

        [DataMember]
        [SystemField]
        public ProductScopeEnum ProductScope { get; set; }

        [DataMember]
        [SystemField]
        public ProductTypeEnum ProductType { get; set; }

        [DataMember]
        public List<FileHash> Files { get; set; }

        #endregion

        #region Datarow Helper Properties

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }

        #endregion
    }
}
