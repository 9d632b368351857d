using System;

namespace galvotor.Library.FileHandlers
{
    /// <summary>
    /// One file of a product version: its id on the portal, its name, its folder relative to the
    /// product folder and the hash of its content.
    /// </summary>
    public class FileHash
    {
        public Guid? Id { get; set; }

        public string FileName { get; set; }

        public string RelativeLocation { get; set; }

        public string Hash { get; set; }

        /// <summary>
        /// The algorithm of <see cref="Hash"/>: "MD5" (Base64 of the MD5 of the content).
        /// </summary>
        public string HashType { get; set; }
    }
}
