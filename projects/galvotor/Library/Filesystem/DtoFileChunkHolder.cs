/*
 * Holds a byte chunk and a nullable Number; the constructor copies the bytes rather than keeping
 * the caller's array.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.Filesystem
{
    public class dtoFileChunkHolder
    {
        private long? _number;
        private byte[] _data;
        public dtoFileChunkHolder() { }

        public dtoFileChunkHolder(byte[] data, long? number)
        {
            Number = number;
            // Null data throws here on data.Length; an empty array yields an empty copy.
            Data = new byte[data.Length];
            data.CopyTo(Data, 0);
        }

        public long? Number { get => _number; set => _number = value; }
        public byte[] Data { get => _data; set => _data = value; }
    }
}
