/*
 * Plain pair holding a DirectoryInfo and the file-name mask left after the directory part, as
 * filled by DirectoryHelper.GetDirectoryInfoAndFileMaskFromFileMask.
 */
using System.IO;

namespace galvotor.Library.Filesystem
{
    public class DirectoryAndFileMask
    {
        private DirectoryInfo _directoryInfo;
        private string _fileMask;

        public DirectoryAndFileMask()
        {
        }

        public DirectoryInfo Directory { get => _directoryInfo; set => _directoryInfo = value; }
        public string FileMask { get => _fileMask; set => _fileMask = value; }
    }
}
