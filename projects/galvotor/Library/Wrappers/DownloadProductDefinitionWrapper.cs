using System.Collections.Generic;
using galvotor.Library.FileHandlers;

namespace galvotor.Library.Wrappers
{
    /// <summary>
    /// The portal's definition of a product version: the files it consists of and the hosts the
    /// files can be downloaded from besides the portal itself.
    /// </summary>
    public class DownloadProductDefinitionWrapper
    {
        public List<FileHash> FileHashes { get; set; } = new List<FileHash>();

        public List<HostDefinition> DownloadHostDefinitions { get; set; } = new List<HostDefinition>();
    }
}
