/*
 * Serves file-manager requests directly against the server's file system: listing drives and
 * folders, and creating, deleting, renaming, copying and moving items, where each request item's
 * key holds a full path. CopyItem and MoveItem both go through MoveOrCopyItem, which sends folders
 * to the recursive CopyDirectoryTo and files to CopyFileTo, and turns a false result into an
 * exception carrying the error text. A folder copy runs in two phases: the recursion only checks
 * and locks source files, collecting lock/target pairs in one shared list, and only the top-level
 * call creates folders, copies files and, for a move, deletes the source. Listings map FileInfo
 * and DirectoryInfo objects to dtoFileManagerItem entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Dynamic;
using galvotor.Library.Interfaces;
using galvotor.Library.Logging;
using galvotor.Library.Filesystem;

namespace galvotor.Library.Controllers
{
    public class FileManagerController : ControllerBase
    {
        public FileManagerController(IServiceContext serviceContext)
            : base(serviceContext)
        { }

        public ControllerResult AbortFileUploadRequest(dtoFileMangerSettings settings)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        public ControllerResult CopyItem(dtoFileMangerSettings settings, dtoFileManagerRequestItem currentItem, dtoFileManagerRequestItem newItem)
        {
            ControllerResult result = new ControllerResult();

            // The returned flag is not read; a failed copy reaches the caller as the exception
            // thrown by MoveOrCopyItem.
            this.MoveOrCopyItem(settings, currentItem, newItem, false);

            return result;
        }

        /// <summary>
        /// Copies the folder at currentDirectoryPath into targetDirectoryPath as a child with the
        /// same name. Recursive calls pass topLevel false and the same files list, so they only
        /// validate and lock. Example: copying C:\a\src into C:\b targets C:\b\src, maps
        /// C:\a\src\x.txt to C:\b\src\x.txt, and recurses for C:\a\src\sub with C:\b\src as its
        /// target. On failure, errorDescription holds the last message written.
        /// </summary>
        private static bool CopyDirectoryTo(string currentDirectoryPath, string targetDirectoryPath, bool topLevel, ref string errorDescription, List<Tuple<FileLockHolder, FileInfo>> files, bool deleteSource)
        {
            bool success = true;

            DirectoryInfo sourceDinfo = new DirectoryInfo(currentDirectoryPath);
            DirectoryInfo targetFolder = new DirectoryInfo(targetDirectoryPath);

            DirectoryInfo targetDinfo = new DirectoryInfo(Path.Combine(targetDirectoryPath, sourceDinfo.Name));

            // Both checks always run, so when the source is missing and the target already exists,
            // the second message overwrites the first.
            if (!sourceDinfo.Exists)
            {
                errorDescription = "Quellverzeichnis existiert nicht: " + currentDirectoryPath;
                success = false;
            }

            if (targetDinfo.Exists)
            {
                errorDescription = "Zielverzeichnis existiert bereits: \"" + targetDinfo.FullName + "\"";
                success = false;
            }

            // Only the top-level call gets null; its new list object is then passed down, so every
            // recursive call adds to the same list.
            if (files == null)
            {
                files = new List<Tuple<FileLockHolder, FileInfo>>();
            }

            if (success)
            {
                // Get the FILES in the source directory
                foreach (FileInfo fileInfo in sourceDinfo.GetFiles())
                {
                    // success only turns false inside this loop, so this check stops the scan
                    // right after the first locked file or existing target.
                    if (!success)
                    {
                        break;
                    }

                    if (!FileLockHelper.IsFileLockedForWrite(fileInfo))
                    {
                        // The lock is kept in the list rather than released here, so the source
                        // file stays held until the top-level call copies it or gives up.
                        FileLockHolder filelockholder = FileLockHelper.GetFileLockExclusiveWrite(fileInfo, false);

                        FileInfo t_ = new FileInfo(Path.Combine(targetDinfo.FullName, fileInfo.Name));

                        if (!t_.Exists)
                        {
                            files.Add(new Tuple<FileLockHolder, FileInfo>(filelockholder, t_));
                        }
                        else
                        {
                            errorDescription = "Zieldatei existiert bereits: \"" + t_.FullName + "\"";
                            success = false;
                        }
                    }
                    else
                    {
                        errorDescription = "Datei ist gesperrt: \"" + fileInfo.FullName + "\"";
                        success = false;
                    }
                }
            }

            if (success)
            {
                // recursively call for EACH subdirectory.
                foreach (DirectoryInfo nextTargetSubDir in sourceDinfo.GetDirectories())
                {
                    if (!success)
                    {
                        break;
                    }
                    // Short-circuits, so no further subfolders are scanned once one of them has
                    // failed.
                    success = success && CopyDirectoryTo(nextTargetSubDir.FullName, targetDinfo.FullName, false, ref errorDescription, files, deleteSource);
                }
            }
            // Nothing is created or copied until the whole tree has been checked, so a failure
            // anywhere leaves the target untouched apart from released locks.
            if (topLevel)
            {
                if (success)
                {
                    Directory.CreateDirectory(targetDinfo.FullName);
                    // Creates every source subfolder under the target, including empty ones, which
                    // the file list alone would not produce.
                    foreach (DirectoryInfo subDir in sourceDinfo.GetDirectories("*", SearchOption.AllDirectories))
                    {
                        // Example: with source C:\a\src and subfolder C:\a\src\sub\deep, the
                        // substring is \sub\deep, trimmed to sub\deep and recreated as
                        // C:\b\src\sub\deep.
                        string relativeSubDir = subDir.FullName.Substring(sourceDinfo.FullName.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                        Directory.CreateDirectory(Path.Combine(targetDinfo.FullName, relativeSubDir));
                    }
                    IEnumerable<string> directoriesToCreate = files.Select(f => f.Item2.DirectoryName).Distinct();
                    foreach (string directoriesToCreateItem in directoriesToCreate)
                    {
                        DirectoryInfo task = new DirectoryInfo(directoriesToCreateItem);
                        if (!task.Exists)
                        {
                            Directory.CreateDirectory(directoriesToCreateItem);
                        }
                    }
                    foreach (Tuple<FileLockHolder, FileInfo> file in files)
                    {
                        // The lock is released before File.Copy opens the source; the holder's
                        // File property still supplies the source path.
                        file.Item1.Dispose();
                        File.Copy(file.Item1.File.FullName, file.Item2.FullName);
                    }
                    if (deleteSource)
                    {
                        // For a move, the whole source tree is removed recursively, and only after
                        // every file has been copied.
                        Directory.Delete(currentDirectoryPath, true);
                    }
                }
                else
                {
                    // On failure, every lock collected so far is released so that no source file
                    // stays held.
                    foreach (Tuple<FileLockHolder, FileInfo> file in files)
                    {
                        file.Item1.Dispose();
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Despite the parameter names, both paths are full file paths; MoveOrCopyItem passes the
        /// target as folder plus file name.
        /// </summary>
        private static bool CopyFileTo(string currentDirectoryPath, string targetDirectoryPath, ref string errorDescription, bool deleteSource)
        {
            bool success = true;

            FileInfo sourceFileInfo = new FileInfo(currentDirectoryPath);
            FileInfo targetFileInfo = new FileInfo(targetDirectoryPath);

            if (!sourceFileInfo.Exists)
            {
                errorDescription = "Quell-Datei existiert nicht: \"" + sourceFileInfo.FullName + "\"";
                success = false;
            }


            if (targetFileInfo.Exists)
            {
                errorDescription = "Ziel-Datei existiert bereits: \"" + targetFileInfo.FullName + "\"";
                success = false;
            }

            if (success)
            {
                if (!FileLockHelper.IsFileLockedForWrite(sourceFileInfo))
                {
                    // The copy happens while the holder is alive, and the holder is released
                    // before the optional delete of the source.
                    FileLockHolder filelockholder = FileLockHelper.GetFileLockExclusiveWrite(sourceFileInfo, false);

                    File.Copy(sourceFileInfo.FullName, targetFileInfo.FullName);

                    filelockholder.Dispose();

                    if (deleteSource)
                    {
                        File.Delete(sourceFileInfo.FullName);
                    }

                }
                else
                {
                    errorDescription = "Datei ist gesperrt: \"" + sourceFileInfo.FullName + "\"";
                    success = false;
                }
            }

            return success;
        }

        private bool MoveOrCopyItem(dtoFileMangerSettings settings, dtoFileManagerRequestItem currentItem, dtoFileManagerRequestItem newItem, bool deleteSource)
        {
            bool success = true;
            // For a root target, the item's name is used as the destination path instead of its
            // key.
            string targetPath = newItem.isRoot ? newItem.name : newItem.key;
            if (currentItem.isDirectory)
            {
                string currentDirectoryPath = currentItem.key;
                string errorDescription = string.Empty;
                if (!CopyDirectoryTo(currentDirectoryPath, targetPath, true, ref errorDescription, null, deleteSource))
                {
                    throw new Exception(errorDescription);
                }
            }
            else
            {
                string sourcePath = currentItem.key;
                // Example: copying file C:\a\x.txt into folder key C:\b gives target C:\b\x.txt.
                string targetPath_ = Path.Combine(targetPath, currentItem.name);
                string errorDescription = string.Empty;
                if (!CopyFileTo(sourcePath, targetPath_, ref errorDescription, deleteSource))
                {
                    throw new Exception(errorDescription);
                }
            }
            return success;
        }

        /// <summary>
        /// Creates new folder on the server
        /// </summary>
        public ControllerResult CreateDirectory(dtoFileMangerSettings settings, dtoFileManagerRequestItem parentDir, string name)
        {
            ControllerResult result = new ControllerResult();

            // Accepts only a single path segment: "a/b" fails because Path.GetFileName returns
            // "b", and "." or ".." are rejected outright.
            bool validName = !string.IsNullOrWhiteSpace(name) && name == Path.GetFileName(name) && name != "." && name != "..";
            // Any failed condition is a silent no-op; the same empty result comes back whether or
            // not a folder was created.
            if (settings.CanCreateDirectory && validName && Directory.Exists(parentDir.key) && !Directory.Exists(Path.Combine(parentDir.key, name)))
            {
                Directory.CreateDirectory(Path.Combine(parentDir.key, name));
            }

            return this.ReturnResult(result);
        }

        public ControllerResult DeleteItem(dtoFileMangerSettings settings, dtoFileManagerRequestItem item)
        {
            ControllerResult result = new ControllerResult();

            // Without the delete permission, the call returns the empty result without touching
            // the disk.
            if (!settings.CanDeleteFiles)
            {
                return this.ReturnResult(result);
            }

            if (item.isDirectory)
            {
                if (Directory.Exists(item.key))
                {
                    // Called without the recursive flag, so Directory.Delete throws an IOException
                    // for a folder that still has content.
                    Directory.Delete(item.key);
                }
            }
            else
            {
                // A path that no longer exists is ignored rather than reported.
                if (File.Exists(item.key))
                {
                    File.Delete(item.key);
                }
            }

            return this.ReturnResult(result);
        }

        public ControllerResult DownloadItems(dtoFileMangerSettings settings, List<dtoFileManagerRequestItem> item)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        public ControllerResult GetItems(dtoFileMangerSettings settings, string pathInfo)
        {
            ControllerResult result = new ControllerResult();
            // The listing is wrapped in a Func and handed to DefinitionCacheManager.SetData with
            // the result, so GetFilesItems runs when that delegate is invoked, not at this line.
            _ServiceContext.DefinitionCacheManager.SetData(result, new Func<object>(() =>
            {
                IEnumerable<dtoFileManagerItem> subItems = this.GetFilesItems(settings, pathInfo);
                return subItems;
            }));


            return this.ReturnResult(result);
        }

        public ControllerResult GetItemsContent(dtoFileMangerSettings settings)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        public ControllerResult HasSubDirectoriesExpr(dtoFileMangerSettings settings, dtoFileManagerRequestItem pathInfo)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        public ControllerResult MoveItem(dtoFileMangerSettings settings, dtoFileManagerRequestItem currentItem, dtoFileManagerRequestItem newItem)
        {
            ControllerResult result = new ControllerResult();

            this.MoveOrCopyItem(settings, currentItem, newItem, true);

            return this.ReturnResult(result);
        }

        public ControllerResult RenameItem(dtoFileMangerSettings settings, dtoFileManagerRequestItem item, string newName)
        {
            ControllerResult result = new ControllerResult();
            if (item.isDirectory)
            {
                string sourcePath = item.key;
                if (Directory.Exists(sourcePath))
                {
                    // Holds the parent folder path; the renamed folder stays in the same parent,
                    // e.g. C:\data\old with newName "new" becomes C:\data\new.
                    string originalFileName = Directory.GetParent(sourcePath).FullName;

                    string t_ = Path.Combine(originalFileName, newName);

                    // An existing folder of the new name leaves the source as it is, with no error
                    // reported.
                    if (!Directory.Exists(t_))
                    {
                        Directory.Move(sourcePath, t_);
                    }
                }
            }
            else
            {
                string sourcePath = item.key;
                if (File.Exists(sourcePath))
                {
                    string folderPath = Path.GetDirectoryName(sourcePath);
                    // Example: C:\data\a.txt renamed to b.txt becomes C:\data\b.txt; an existing
                    // target file makes this a no-op.
                    string t_ = Path.Combine(folderPath, newName);
                    if (!File.Exists(t_))
                    {
                        File.Move(sourcePath, t_);
                    }

                }
            }
            return this.ReturnResult(result);
        }

        public ControllerResult ThumbnailExpr(dtoFileMangerSettings settings, dtoFileManagerRequestItem item)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        public ControllerResult UploadChunkSize(dtoFileMangerSettings settings)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        public ControllerResult UploadFileChunk(dtoFileMangerSettings settings)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        public ControllerResult GetItemContent(dtoFileMangerSettings settings)
        {
            ControllerResult result = new ControllerResult();
            return this.ReturnResult(result);
        }

        /// <summary>
        /// Returns true only when it actually created the folder; a missing parent or an existing
        /// folder gives false.
        /// </summary>
        private bool CreateDirectory(dtoFileMangerSettings settings, string parentDir, string DirName)
        {
            bool success = false;
            if (Directory.Exists(parentDir))
            {
                string newDirPath = Path.Combine(parentDir, DirName);
                if (!Directory.Exists(newDirPath))
                {
                    Directory.CreateDirectory(newDirPath);
                    success = true;
                }
            }

            return success;
        }

        private IEnumerable<dtoFileManagerItem> GetFilesItems(dtoFileMangerSettings settings, string pathInfo)
        {
            IEnumerable<dtoFileManagerItem> subItems = new List<dtoFileManagerItem>();

            // An empty path or "/" lists the machine's logical drives (such as C:\) as folder
            // entries.
            if (string.IsNullOrWhiteSpace(pathInfo) || pathInfo == "/")
            {
                string[] allDrives = Environment.GetLogicalDrives();
                List<DirectoryInfo> t_ = new List<DirectoryInfo>();
                foreach (string drive in allDrives)
                {
                    t_.Add(new DirectoryInfo(drive));
                }
                return GetDirectoryItems(t_);
            }
            else
            {
                if (Directory.Exists(pathInfo))
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(pathInfo);

                    // Folders come before files. Union compares by reference here, because
                    // dtoFileManagerItem defines no equality, so no entries are dropped.
                    return this.GetDirectoryItems(directoryInfo.GetDirectories()).Union(this.GetFileItems(directoryInfo.GetFiles()));
                }
            }
            // Reached when the path names no existing folder, giving an empty list.
            return subItems;
        }

        private IEnumerable<dtoFileManagerItem> GetFileItems(IEnumerable<FileInfo> files)
        {
            // Query is deferred: FileInfo values are read when the sequence is enumerated, and
            // size is taken from the file length in bytes.
            return from item in files
                   select new dtoFileManagerItem
                   {
                       isDirectory = false,
                       key = item.FullName,
                       name = item.Name,
                       size = item.Length,
                       dateModified = item.LastWriteTime
                   };
        }

        private IEnumerable<dtoFileManagerItem> GetDirectoryItems(IEnumerable<DirectoryInfo> directories)
        {
            // Folder entries leave size null, because only files carry a length.
            return from directory in directories
                   select new dtoFileManagerItem
                   {
                       key = directory.FullName,
                       isDirectory = true,
                       name = directory.Name,
                       dateModified = directory.LastWriteTime
                   };
        }

    }



    /// <summary>
    /// One listing entry sent back to the client; key is the full path that later requests send
    /// back as their item key.
    /// </summary>
    public class dtoFileManagerItem
    {
        public string key { get; set; }
        public string name { get; set; }
        public bool isDirectory { get; set; }
        public double? size { get; set; } = null;
        public DateTime? dateModified { get; set; } = null;
    }
    /// <summary>
    /// Item sent by the client; the methods here use key as a full path, name for the file name or
    /// root target, and isDirectory to choose the folder or file branch.
    /// </summary>
    public class dtoFileManagerRequestItem
    {
        public string name { get; set; }
        public string parentPath { get; set; }
        public string relativeName { get; set; }
        public string key { get; set; }
        public bool isDirectory { get; set; }
        public bool isRoot { get; set; }
        public double? size { get; set; } = null;
        public DateTime? dateModified { get; set; } = null;
        public string thumbnail { get; set; }
        public string tooltipText { get; set; }
    }
    /// <summary>
    /// Every permission defaults to false; only CanCreateDirectory and CanDeleteFiles are checked
    /// by the code above.
    /// </summary>
    public class dtoFileMangerSettings
    {
        public bool IsFolderPicker { get; set; } = false;
        public bool IsFilePicker { get; set; } = false;
        public bool CanCreateDirectory { get; set; } = false;
        public bool CanDeleteFiles { get; set; } = false;
        public bool CanUploadFiles { get; set; } = false;

    }
}
