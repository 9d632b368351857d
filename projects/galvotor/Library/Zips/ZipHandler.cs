/*
 * Builds and reads zip archives over streams using the DotNetZip library. Writing follows a fixed
 * order: CreateZipOutputStream wraps a target stream, AddStreamToZipStream or AddFileToStream
 * appends one entry per call, and closing the zip stream finishes the archive while the target
 * stays open. CreateZipFromSingleFile runs that whole sequence into a MemoryStream. Readers parse
 * an archive with ZipFile.Read, compare entry names after turning '/' into '\', and try to rewind
 * the input to position 0 afterwards. ExtractZipFile writes file entries to disk and checks each
 * target path with GetEntryPath first.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.Collections.Generic;
using System.IO;

namespace galvotor.Library.Zips
{
  public static class ZipHandler
  {
    public static System.IO.Stream CreateZipOutputStream(System.IO.Stream Output, int level)
    {
      // The true argument leaves Output open when the zip stream is disposed, so callers can still
      // rewind and read the finished archive.
      Ionic.Zip.ZipOutputStream zipOutputStream = new ZipOutputStream(Output, true);
      // Enum.ToObject converts any int without checking its range; for example, 9 gives the
      // CompressionLevel member whose value is 9.
      zipOutputStream.CompressionLevel = (CompressionLevel)Enum.ToObject(typeof(CompressionLevel), level);
      return zipOutputStream;
    }

    public static System.IO.Stream AddStreamToZipStream(System.IO.Stream zipStream, System.IO.Stream stream, string zipRelativeFolder, string zipFileName)
    {
      // Sources longer than this 1 MiB limit are copied in chunks of at most this size, and
      // shorter ones through a single buffer of the stream's length.
      int blockSize = 1048576;
      string folderPrefix = zipRelativeFolder;
      if (!string.IsNullOrEmpty(folderPrefix))
      {
        // For example, " /docs " trims to "/docs", gains a trailing slash as "/docs/", then loses
        // the leading one, so zipFileName "report.txt" becomes the entry "docs/report.txt". A
        // folder of "/" or only spaces gives no prefix.
        folderPrefix = folderPrefix.Trim();
        if (string.IsNullOrEmpty(folderPrefix) || folderPrefix == "/")
          folderPrefix = string.Empty;
        else if (!folderPrefix.EndsWith("/"))
          folderPrefix += "/";
        if (folderPrefix.StartsWith("/"))
          folderPrefix = folderPrefix.Substring(1);
      }
      // This cast throws InvalidCastException unless zipStream is a ZipOutputStream, such as one
      // returned by CreateZipOutputStream.
      ZipOutputStream zipOutputStream = (ZipOutputStream) zipStream;
      // Bytes written after PutNextEntry belong to this entry until the next entry starts or the
      // stream closes.
      ZipEntry zipEntry = zipOutputStream.PutNextEntry(folderPrefix + zipFileName);
      zipEntry.CreationTime = DateTime.Now;
      zipEntry.ModifiedTime = DateTime.Now;
      if (stream.Length > blockSize)
      {
        int chunkSize = blockSize;
        long copied = 0;
        while (copied != stream.Length)
        {
          // Only the last chunk shrinks: for 2,621,440 bytes the reads are 1,048,576, then
          // 1,048,576, then 524,288. The conversion cannot overflow because the remainder is below
          // blockSize here.
          if (copied + chunkSize > stream.Length)
            chunkSize = Convert.ToInt32(stream.Length - copied);
          if (chunkSize != 0)
          {
            byte[] buffer = new byte[chunkSize];
            // The copy reads from the stream's current position and writes only the bytes each
            // Read returns.
            int read = stream.Read(buffer, 0, chunkSize);
            // Stopping on a zero read is needed because copied never reaches Length when the
            // source did not start at position 0.
            if (read == 0)
              break;
            zipOutputStream.Write(buffer, 0, read);
            copied += read;
          }
          else
            break;
        }
      }
      else
      {
        byte[] buffer = new byte[stream.Length];
        int read;
        // The length check skips reading an empty source, so an empty entry is still created. Read
        // repeats because one call may return fewer bytes than requested.
        while (buffer.Length > 0 && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
          zipOutputStream.Write(buffer, 0, read);
      }
      // The archive is only complete once the zip stream is closed, not after this flush.
      zipOutputStream.Flush();
      return zipOutputStream;
    }

    /// <summary>
    /// As an iterator, this method runs only while the caller enumerates, so the final rewind
    /// happens only if enumeration reaches the end.
    /// </summary>
    public static IEnumerable<string> GetFileNames(System.IO.Stream zipStream)
    {
      try
      {
        // A stream that cannot seek throws here, and the exception is ignored.
        zipStream.Position = 0L;
      }
      catch
      {
      }
      using (IEnumerator<ZipEntry> enumerator = ZipFile.Read(zipStream).Entries.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          ZipEntry current = enumerator.Current;
          if (!current.IsDirectory)
          {
            // For example, "docs/report.txt" is returned as "docs\report.txt", the same form
            // ExtractSpecificFileFromZip compares against.
            string fileName = current.FileName.Replace('/', '\\');
            yield return fileName;
          }
        }
      }
      try
      {
        zipStream.Position = 0L;
      }
      catch
      {
      }
    }

    public static System.IO.Stream AddFileToStream(
      System.IO.Stream zipStream,
      string fileName,
      string zipRelativeFolder,
      string zipFileName)
    {
      // FileShare.ReadWrite allows reading a file that other processes hold open for writing. The
      // file is closed once its bytes are in the entry.
      using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        return ZipHandler.AddStreamToZipStream(zipStream, fileStream, zipRelativeFolder, zipFileName);
    }

    public static void FlushAndCloseZipStream(ref System.IO.Stream zipStream)
    {
      // Closing the ZipOutputStream writes the end of the archive. If CreateZipOutputStream
      // created it, the underlying stream stays open.
      System.IO.Stream stream = (ZipOutputStream) zipStream;
      stream.Flush();
      stream.Close();
      stream.Dispose();
    }

    public static void FlushZipStream(ref System.IO.Stream zipStream)
    {
      ((ZipOutputStream) zipStream).Flush();
    }

    public static MemoryStream CreateZipFromSingleFile(FileInfo file, int level)
    {
      MemoryStream zipStream = new MemoryStream();
      if (file.Exists)
      {
        // Disposing the zip stream here completes the archive but leaves the MemoryStream open, so
        // it can be rewound and returned. A missing file yields null.
        using (ZipOutputStream zipOutputStream = (ZipOutputStream) CreateZipOutputStream(zipStream, level))
          ZipHandler.AddFileToStream(zipOutputStream, file.FullName, null, file.Name);
        zipStream.Flush();
        zipStream.Position = 0L;
        return zipStream;
      }
      return null;
    }

    public static MemoryStream CreateZipFromSingleFile(
      FileInfo file,
      int level,
      string password = null,
      string newFileName = null)
    {
      MemoryStream zipStream = new MemoryStream();
      if (file.Exists)
      {
        using (ZipOutputStream zipOutputStream = (ZipOutputStream) CreateZipOutputStream(zipStream, level))
        {
          // The password is set before the entry is added, so it applies to that entry. A null or
          // empty password leaves it unset.
          if (!string.IsNullOrEmpty(password))
            zipOutputStream.Password = password;
          // newFileName renames only the entry; the bytes still come from the file's real path.
          ZipHandler.AddFileToStream(zipOutputStream, file.FullName, null, newFileName ?? file.Name);
        }
        zipStream.Flush();
        zipStream.Position = 0L;
        return zipStream;
      }
      return null;
    }

    /// <summary>
    /// fileName must match exactly, case included, with backslashes as separators. The first
    /// matching file entry is returned in a MemoryStream rewound to 0, or null if none matches. The
    /// finally block rewinds the input even on return or exception.
    /// </summary>
    public static System.IO.Stream ExtractSpecificFileFromZip(System.IO.Stream zipfileStream, string fileName, bool isOwner = false)
    {
      try
      {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
          zipfileStream.Position = 0L;
        }
        catch
        {
        }
        using (IEnumerator<ZipEntry> enumerator = ZipFile.Read(zipfileStream).Entries.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            ZipEntry current = enumerator.Current;
            if (!current.IsDirectory)
            {
              string entryName = current.FileName.Replace('/', '\\');
              if (entryName == fileName)
              {
                if (!string.IsNullOrEmpty(entryName) && entryName.StartsWith("\\"))
                  entryName = entryName.Substring(1);
                current.Extract(memoryStream);
                try
                {
                  memoryStream.Position = 0L;
                }
                catch
                {
                }
                return memoryStream;
              }
            }
          }
        }
      }
      finally
      {
        try
        {
          zipfileStream.Position = 0L;
        }
        catch
        {
        }
      }
      return null;
    }

    /// <summary>
    /// Copies the whole source, from its start, to the destination's current position in 4096-byte
    /// blocks, then rewinds the destination. A null source does nothing.
    /// </summary>
    public static void Copy(System.IO.Stream source, System.IO.Stream destination)
    {
      if (source == null)
        return;
      try
      {
        source.Position = 0L;
      }
      catch
      {
      }
      source.CopyTo(destination, 4096);
      try
      {
        destination.Position = 0L;
      }
      catch
      {
      }
    }

    public static void ExtractFromZipWithSingleFile(
      System.IO.Stream zipfileStream,
      ref System.IO.Stream destination)
    {
      ZipFile zipFile = null;
      try
      {
        try
        {
          zipfileStream.Position = 0L;
        }
        catch
        {
        }
        // Each file entry is extracted into the same destination, which is rewound after each one.
        // A null destination is replaced by a new MemoryStream, and the ref parameter hands it
        // back.
        zipFile = ZipFile.Read(zipfileStream);
        if (destination == null)
          destination = new MemoryStream();
        using (IEnumerator<ZipEntry> enumerator = zipFile.Entries.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            ZipEntry current = enumerator.Current;
            if (!current.IsDirectory)
            {
              string entryName = current.FileName.Replace('/', '\\');
              if (!string.IsNullOrEmpty(entryName) && entryName.StartsWith("\\"))
                entryName = entryName.Substring(1);
              current.Extract(destination);
              try
              {
                destination.Position = 0L;
              }
              catch
              {
              }
            }
          }
        }
      }
      finally
      {
        // The ZipFile is disposed and the input rewound even when reading or extraction throws.
        if (zipFile != null)
          zipFile.Dispose();
        try
        {
          zipfileStream.Position = 0L;
        }
        catch
        {
        }
      }
    }

    public static void ExtractZipFile(
      string archiveFilenameIn,
      string password,
      string outFolder)
    {
      ZipFile zipFile = null;
      FileStream archiveStream = null;
      try
      {
        archiveStream = File.OpenRead(archiveFilenameIn);
        zipFile = ZipFile.Read(archiveStream);
        using (IEnumerator<ZipEntry> enumerator = zipFile.Entries.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            ZipEntry current = enumerator.Current;
            if (!current.IsDirectory)
            {
              // The password goes on the ZipFile before each extraction, so encrypted entries can
              // be decrypted.
              if (!string.IsNullOrEmpty(password))
                zipFile.Password = password;
              string entryName = current.FileName.Replace('/', '\\');
              if (!string.IsNullOrEmpty(entryName) && entryName.StartsWith("\\"))
                entryName = entryName.Substring(1);
              // GetEntryPath throws for an entry that would land outside outFolder, which stops
              // the loop at that entry. Files already written stay on disk.
              string path = ZipHandler.GetEntryPath(outFolder, entryName);
              string directoryName = Path.GetDirectoryName(path);
              if (directoryName.Length > 0)
                Directory.CreateDirectory(directoryName);
              // File.Create overwrites any existing file at the path.
              using (FileStream entryFileStream = File.Create(path))
                current.Extract(entryFileStream);
            }
          }
        }
      }
      finally
      {
        if (zipFile != null)
          zipFile.Dispose();
        if (archiveStream != null)
        {
          try
          {
            archiveStream.Dispose();
          }
          catch
          {
          }
        }
      }
    }

    private static string GetEntryPath(string outFolder, string entryName)
    {
      // A null or empty outFolder means the current directory. The trailing separator matters:
      // without it, a base of "C:\out" would accept "C:\outside\x.txt".
      string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(outFolder) ? "." : outFolder);
      if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
        baseFolder += Path.DirectorySeparatorChar;
      string path = Path.GetFullPath(Path.Combine(baseFolder, entryName));
      // For example, the entry "..\x.txt" under "C:\out\" resolves to "C:\x.txt", fails this
      // prefix test and throws. The test ignores case.
      if (!path.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
        throw new IOException("Zip entry '" + entryName + "' lies outside the output folder.");
      return path;
    }
  }
}
