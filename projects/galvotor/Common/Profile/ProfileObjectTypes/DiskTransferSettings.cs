/*
 * Holds the settings for saving a file into a folder, which DiskWriter.WriteFile reads to find the
 * target folder and to decide whether it may create a missing one.
 */
using System.Runtime.Serialization;
using galvotor.Common.Profile.Interfaces;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Common.Profile.ProfileObjectTypes
{
    [LanguageDisplayName("Save to disk")]
    [DataContract]
    public class DiskTransferSettings : IFileTransferSettings
    {
        public DiskTransferSettings()
        {
            // New instances allow a missing folder to be created. When this is false,
            // DiskWriter.WriteFile throws instead.
            this.CreateDestinationFolder = true;
        }

        [DataMember]
        [LanguageDisplayName("Destination folder")]
        public string DestinationFolder { get; set; }

        [DataMember]
        [LanguageDisplayName("Create if folder not exists")]
        public bool CreateDestinationFolder { get; set; }
    }
}
