using System.IO;

namespace galvotor.Library.Streams
{
    public static class StreamHandler
    {
        /// <summary>
        /// Reads the source to its end and appends everything to the target; a null target
        /// becomes a new MemoryStream. The target is left positioned after the written data, so
        /// callers rewind it before reading.
        /// </summary>
        public static void ReadToEnd(Stream source, ref Stream target)
        {
            if (target == null)
            {
                target = new MemoryStream();
            }

            byte[] buffer = new byte[81920];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                target.Write(buffer, 0, read);
            }
        }
    }
}
