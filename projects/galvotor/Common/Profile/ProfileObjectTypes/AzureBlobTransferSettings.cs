using galvotor.Library.Encryption;
using galvotor.Library.Language.Objects.Attributes;

using System.Runtime.Serialization;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    /// <summary>
    /// Azure Blob Storage transfer
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    [LanguageDisplayName("Azure Blob")]
    public class AzureBlobTransferSettings : Interfaces.IFileTransferSettings
    {

        /// <summary>
        /// Container name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [LanguageDisplayName("Container Name")]
        public string ContainerName { get; set; } = string.Empty;

        /// <summary>
        /// Connection string
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [LanguageDisplayName("ConnectionString")]
        public ContractEncryptedString ConnectionString { get; set; }
    }
}
