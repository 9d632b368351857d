/*
 * Static path helpers: two methods split an input at Path.GetDirectoryName and treat the text
 * after the directory and one separator as the remainder, and a third opens a randomly named
 * temporary file that is removed when its stream closes.
 */
using galvotor.Library.OffSiteEnvironment;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace galvotor.Library.Filesystem
{
    public static partial class DirectoryHelper
    {
        /// <summary>
        /// Lazy iterator, so nothing runs until the caller enumerates. The regex match on the
        /// remainder is appended to the directory to name a subdirectory, and every file there is
        /// yielded unfiltered. No match yields nothing.
        /// </summary>
        public static IEnumerable<FileInfo> EnumerateFiles(string pattern)
        {
            string path_part;
            {
                path_part = Path.GetDirectoryName(pattern);

                var prefix = path_part + '\\';

                var regex_pattern = Regex.Match(pattern.Substring(prefix.Length), n.ff(44315957));

                if (regex_pattern.Success)
                {
                    var di = new DirectoryInfo(prefix + regex_pattern.Value);

                    foreach (var fi in di.EnumerateFiles())
                    {
                        yield return fi;
                    }
                }
            }
        }

        public static DirectoryAndFileMask GetDirectoryInfoAndFileMaskFromFileMask(string fileMask)
        {
            var res = new DirectoryAndFileMask();

            var dirPart = Path.GetDirectoryName(fileMask);

            if (!string.IsNullOrEmpty(dirPart))
            {
                var directoryInfo = new DirectoryInfo(dirPart);
                var fileMaskOnly = fileMask.Substring((dirPart + n.ff(44316051)).Length);
                res.Directory = directoryInfo;
                res.FileMask = fileMaskOnly;
                return res;
            }

            // With no directory part, Directory and FileMask are both left null.
            return res;
        }

        public static FileStream GetTemporaryFile(int bufferSize = 16384)
        {
            var guidStr = n.ff(44313733) + System.Guid.NewGuid().ToString().Replace(n.ff(44315992), string.Empty);
            string tempPath = null;
            try
            {
                tempPath = Path.GetTempPath();
            }
            catch
            {
                tempPath = GalvotorFolders.SystemTempFolder.FullName;
            }
            // A bufferSize of 0 falls back to 16384. DeleteOnClose removes the file once the
            // returned stream is closed, so the caller owns its lifetime.
            return File.Create(Path.Combine(tempPath, guidStr), (bufferSize == 0) ? 16384 : bufferSize, FileOptions.DeleteOnClose);
        }
    }
}
