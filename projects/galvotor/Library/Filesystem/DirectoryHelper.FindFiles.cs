/*
 * Lazily expands a rooted path, whose directory and file name parts serve as search patterns, into
 * the matching files found in directories directly under the drive root.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace galvotor.Library.Filesystem
{
    public static partial class DirectoryHelper
    {
        /// <summary>
        /// Finds a file by using a filter. Returns all the files that match the filter
        /// </summary>
        public static IEnumerable<FileInfo> FindFilesMultiProcess(string path)
        {
            // Since this is an iterator, the check runs only once enumeration starts.
            if (!Path.IsPathRooted(path))
                throw new ArgumentException("Must be path");

            var filename = Path.GetFileName(path);
            var root = Path.GetDirectoryName(path);
            var driveRoot = Path.GetPathRoot(root);
            // For C:\Data\log*.txt: filename log*.txt, root C:\Data, driveRoot C:\, query Data.
            var query = root.Substring(driveRoot.Length);

            if (query.Length > 1 && query.StartsWith(@"\"))
                query = query.Substring(1);

            foreach (var parent in Directory.EnumerateDirectories(driveRoot, query))
            {
                // Enumerated entries are already full paths, so combining returns them unchanged.
                var parentPath = Path.Combine(driveRoot, parent);
                foreach (var file in Directory.EnumerateFiles(parentPath, filename))
                {
                    yield return new FileInfo(Path.Combine(parentPath, file));
                }
            }
        }
    }
}
