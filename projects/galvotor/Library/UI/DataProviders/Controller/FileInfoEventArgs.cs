/*
 * Immutable event data carrying the package file created by an export.
 */
using System.IO;

namespace galvotor.Library.UI.DataProviders.Controller
{
    public class FileInfoEventArgs
    {
        FileInfo fileInfo;
        
        public FileInfoEventArgs(FileInfo fileInfo)
        {
            this.fileInfo = fileInfo;
        }
        
        public FileInfo FileInfo => fileInfo;
    }
}
