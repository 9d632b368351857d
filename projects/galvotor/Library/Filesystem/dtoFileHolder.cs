/*
 * Mutable data holder with no logic: nullable longs for LastModified and Size, strings for
 * LastModifiedDate, Name, Type and WebkitRelativePath, and an attached Stream.
 */
using System;

namespace galvotor.Library.Filesystem
{
    public class dtoFileHolder
    {
        private long? _lastModified;
        private string _lastModifiedDate;
        private string _name;
        private long? _size;
        private string _type;
        private string _webkitRelativePath;
        private System.IO.Stream _stream;

        public dtoFileHolder()
        {
        }

        public long? LastModified { get => _lastModified; set => _lastModified = value; }
        public string LastModifiedDate { get => _lastModifiedDate; set => _lastModifiedDate = value; }
        public string Name { get => _name; set => _name = value; }
        public long? Size { get => _size; set => _size = value; }
        public string Type { get => _type; set => _type = value; }
        public string WebkitRelativePath { get => _webkitRelativePath; set => _webkitRelativePath = value; }
        /// <summary>
        /// The holder neither opens nor disposes this stream; whoever assigns it stays responsible
        /// for closing it.
        /// </summary>
        public System.IO.Stream Stream { get => _stream; set => _stream = value; }
    }
}
