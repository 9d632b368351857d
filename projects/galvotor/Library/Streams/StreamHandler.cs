using System.IO;

namespace galvotor.Library.Streams
{
    public static class StreamHandler
    {
        /// <summary>
        /// Reads the source to its end (from its start when it can seek, as a stream another read
        /// filled) and appends everything to the target; a null target becomes a new MemoryStream.
        /// The target is left positioned after the written data, so callers rewind it before
        /// reading.
        /// </summary>
        public static void ReadToEnd(Stream source, ref Stream target)
        {
            if (target == null)
            {
                target = new MemoryStream();
            }

            if (source.CanSeek)
            {
                source.Position = 0;
            }

            byte[] buffer = new byte[81920];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Copies the source from its current position to its end into the target, at the target's
        /// current position.
        /// </summary>
        public static void CopyStream(Stream source, Stream target)
        {
            source.CopyTo(target);
        }

        /// <summary>
        /// A new MemoryStream over a copy of the bytes, positioned at its start.
        /// </summary>
        public static Stream ReadByteArrayToStream(byte[] data)
        {
            return new MemoryStream(data);
        }

        /// <summary>
        /// The text as UTF-8 bytes in a new MemoryStream, positioned at its start.
        /// </summary>
        public static Stream GenerateStreamFromString(this string text)
        {
            return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>
        /// Reads the stream from its current position to its end.
        /// </summary>
        public static byte[] GetByteArrayFromStream(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
