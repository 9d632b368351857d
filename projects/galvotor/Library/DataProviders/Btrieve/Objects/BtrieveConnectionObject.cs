using System.ComponentModel;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.Btrieve.Objects
{
    /// <summary>
    /// Settings of a Btrieve connection, shown in a property grid: the folder of the data files
    /// and whether each file is read from a copy in a temp folder.
    /// </summary>
    public class BtrieveConnectionObject
    {
        public BtrieveConnectionObject()
        {
        }

        [DataMember(Name = "DataDirectory")]
        [DisplayName("01. Data directory")]
        [Category("1. Files")]
        [Description("Folder of the Btrieve data files; a table name that is no existing file path is looked up here.")]
        public string DataDirectory { get; set; }

        [DataMember(Name = "CopyFilesToTempDirectory")]
        [DisplayName("01. Copy files to temp directory")]
        [Category("2. Temp copy")]
        [Description("Read each file from a copy in the temp directory, so the engine never locks the original.")]
        public bool CopyFilesToTempDirectory { get; set; }

        [DataMember(Name = "TempDirectory")]
        [DisplayName("02. Temp directory")]
        [Category("2. Temp copy")]
        [Description("Folder of the copies; without one the files are read in place.")]
        public string TempDirectory { get; set; }

        [DataMember(Name = "AutoDeleteTempFiles")]
        [DisplayName("03. Delete temp files")]
        [Category("2. Temp copy")]
        [Description("Delete each copy when its file is closed.")]
        public bool AutoDeleteTempFiles { get; set; }
    }
}
