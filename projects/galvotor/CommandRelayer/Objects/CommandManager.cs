/*
 * Runs a list of file-system and process commands read from an XML file, then deletes that file.
 * ExecuteCommands loads the list with ReadCommandsFromFile and passes each entry to
 * ExecuteCommand, which switches on CommandType to one handler per kind. Handlers run strictly in
 * order on the calling thread, so a wait step holds back every later step until a process exits or
 * a delay passes. SaveCommandsToFile writes the same XML shape that ReadCommandsFromFile reads.
 * LogFolderPath and LogFilePath are static state shared across runs: ExecuteCommands sets the
 * first, and LogException fills both lazily.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace galvotor.CommandRelayer.Objects
{
    public static class CommandManager
    {
        public static string RelayerFileName = @"CommandLauncher.exe";
        public static string RelayerObjectsFileName = @"galvotor.dll";

        /// <summary>
        /// Shared by every call because the class is static; ExecuteCommands overwrites it on each
        /// run, and LogException replaces an empty value with a default folder.
        /// </summary>
        static string LogFolderPath = string.Empty;
        /// <summary>
        /// Set on the first log write and then kept, so later writes in the same process go to the
        /// same file.
        /// </summary>
        static string LogFilePath = string.Empty;

        /// <summary>
        /// Reads CommandList from file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static CommandListHolder ReadCommandsFromFile(string fileName)
        {
            // A missing file yields a freshly constructed holder rather than an exception.
            if (File.Exists(fileName))
            {
                using (StreamReader sr = new StreamReader(fileName))
                {
                    // The whole file is read into memory before deserializing; malformed XML makes
                    // Deserialize throw InvalidOperationException, which reaches the caller.
                    using (StringReader reader = new StringReader(sr.ReadToEnd()))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(CommandListHolder));

                        return (CommandListHolder)serializer.Deserialize(reader);
                    }
                }
            }
            else
            {
                return new CommandListHolder();
            }
        }

        /// <summary>
        /// Saves CommandList to file.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="fileName"></param>
        public static void SaveCommandsToFile(CommandListHolder source, string fileName)
        {
            // Passing false for append truncates any existing file, so it ends up holding only
            // this list; the truncation happens before serialization, so if Serialize throws, the
            // file is left empty.
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                using (StringWriter writer = new StringWriter(new StringBuilder()))
                {
                    var serializer = new XmlSerializer(typeof(CommandListHolder));
                    serializer.Serialize(writer, source);

                    sw.Write(writer.ToString());
                }
            }
        }

        /// <summary>
        /// logDirectory is stored even when null; LogException then falls back to its default
        /// folder.
        /// </summary>
        public static void ExecuteCommands(string fileName, string logDirectory = null)
        {
            LogFolderPath = logDirectory;

            var commandList = ReadCommandsFromFile(fileName);
            if (commandList != null)
            {
                // Commands run one at a time. An exception from any handler stops the loop and
                // skips the delete below, so the list file stays on disk.
                foreach (var command in commandList.Commands)
                {
                    ExecuteCommand(command);
                }

                // The list file is removed only after every command has returned.
                File.Delete(fileName);
            }
        }

        public static void ExecuteCommand(CommandTypeHolder command)
        {
            // Each of the seven enum members has a case here; a new member needs its own case, or
            // its commands are skipped without error.
            switch (command.CommandType)
            {
                case CommandTypesEnum.Literal:
                    {
                        ExecuteCommandLiteral(command);
                        break;
                    }

                case CommandTypesEnum.WaitForProcessEndById:
                    {
                        ExecuteCommandWaitForProcessEndById(command);
                        break;
                    }

                case CommandTypesEnum.WaitTime:
                    {
                        ExecuteCommandWaitTime(command);
                        break;
                    }

                case CommandTypesEnum.ExtractZipFileToDirectory:
                    {
                        ExecuteCommandExtractZipFileToDirectory(command);
                        break;
                    }

                case CommandTypesEnum.CopyDirectory:
                    {
                        ExecuteCommandCopyDirectory(command);
                        break;
                    }

                case CommandTypesEnum.RemoveDirectory:
                    {
                        ExecuteCommandRemoveDirectory(command);
                        break;
                    }

                case CommandTypesEnum.DeleteFile:
                    {
                        ExecuteCommandDeleteFile(command);
                        break;
                    }
            }
        }

        /// <summary>
        /// Executes command that contains literal file and command line
        /// parameters that should be run.
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteCommandLiteral(CommandTypeHolder command)
        {
            Process p = new Process();
            ProcessStartInfo psi = new ProcessStartInfo();
            // With shell execute off, FileName is started directly as a process rather than
            // through the shell's file associations.
            psi.UseShellExecute = false;
            psi.Arguments = command.LiteralCommandArguments;
            psi.FileName = command.LiteralCommandFile;
            p.StartInfo = psi;
            // Start throws if the file cannot be launched, which aborts the remaining commands.
            p.Start();

            // Pumps pending Windows Forms messages so a UI on this thread keeps processing
            // messages while commands run.
            System.Windows.Forms.Application.DoEvents();

            if (command.LiteralCommandWaitForExit)
            {
                // Polls every 50 ms with no timeout, so a process that never exits blocks the rest
                // of the list.
                while (!p.HasExited)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Waits process to end. This command uses process id
        /// to check if process is running.
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteCommandWaitForProcessEndById(CommandTypeHolder command)
        {
            Process[] processlist = Process.GetProcesses();

            // Takes a full snapshot of running processes every 100 ms and loops while one has the
            // requested id, with no timeout. If the id is absent from the first snapshot, the
            // method returns at once.
            while (processlist.Where(x => x.Id == command.ProcessId).Any())
            {
                System.Threading.Thread.Sleep(100);
                processlist = Process.GetProcesses();
            }
        }

        public static void ExecuteCommandWaitTime(CommandTypeHolder command)
        {
            // A value of 0 returns immediately, -1 waits indefinitely, and any other negative
            // value makes Sleep throw ArgumentOutOfRangeException.
            System.Threading.Thread.Sleep(command.TimeoutInMs);
        }

        /// <summary>
        /// Extracts .zip archive file to directory.
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteCommandExtractZipFileToDirectory(CommandTypeHolder command)
        {
            // A missing archive is skipped silently; extracted files replace existing ones in the
            // destination.
            if (File.Exists(command.Archive))
            {
                // Resolved to an absolute path once, so each entry is combined against it; a
                // relative DestinationFolder is resolved against the current directory.
                string destination = Path.GetFullPath(command.DestinationFolder);
                using (ZipArchive archive = ZipFile.OpenRead(command.Archive))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // For example, destination C:\out and entry docs/readme.txt give
                        // C:\out\docs\readme.txt.
                        string path = Path.GetFullPath(Path.Combine(destination, entry.FullName));
                        // Parent folders are created for every entry, including directory-only
                        // entries, before any file is written.
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // An entry with an empty Name is a directory entry such as docs/, so it
                        // only gets the folder created above.
                        if (entry.Name.Length > 0)
                        {
                            entry.ExtractToFile(path, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cpoies whole directory recursively.
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteCommandCopyDirectory(CommandTypeHolder command)
        {
            // A missing or empty source, a nonexistent source folder, or an empty destination each
            // ends the command silently instead of throwing.
            if (!string.IsNullOrEmpty(command.SourceFolder))
            {
                var sourceDirectory = new DirectoryInfo(command.SourceFolder);
                if (sourceDirectory.Exists)
                {
                    if (!string.IsNullOrEmpty(command.DestinationFolder))
                    {
                        // The source is passed as a full path while the destination stays as
                        // given, so a relative destination resolves against the current directory.
                        // Passing true makes the copy recursive.
                        DirectoryCopy(new DirectoryInfo(command.SourceFolder).FullName, command.DestinationFolder, true);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes whole directory with all content.
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteCommandRemoveDirectory(CommandTypeHolder command)
        {
            // Retries until the directory is gone or holds no files, sleeping 5 seconds before
            // every attempt after the first, with no retry limit.
            var isDone = false;
            var firstIteration = true;

            do
            {
                if (!firstIteration)
                {
                    System.Threading.Thread.Sleep(5 * 1000);
                }

                firstIteration = false;

                DirectoryInfo directory = new DirectoryInfo(command.DestinationFolder);
                if (directory.Exists)
                {
                    var files = directory.GetFiles("*", SearchOption.AllDirectories);
                    // A tree that contains only empty subfolders counts as done and is left in
                    // place.
                    if (!files.Any())
                    {
                        isDone = true;
                    }
                    else
                    {
                        try
                        {
                            // The recursive delete can throw partway through, for example on a
                            // file in use, after it has already removed some content.
                            directory.Delete(true);

                            DirectoryInfo nDirectory = new DirectoryInfo(command.DestinationFolder);
                            // A fresh DirectoryInfo is used because the earlier instance caches
                            // its Exists value.
                            if (!nDirectory.Exists || !nDirectory.GetFiles("*", SearchOption.AllDirectories).Any())
                            {
                                isDone = true;
                            }
                        }
                        catch (Exception)
                        {
                            // If the failed delete still emptied the tree of files, the loop ends;
                            // otherwise the next pass retries after the pause.
                            var nFiles = directory.GetFiles("*", SearchOption.AllDirectories);
                            if (!nFiles.Any())
                            {
                                isDone = true;
                            }
                            else
                            {
                                isDone = false;
                            }
                        }
                    }
                }
                else
                {
                    // A missing directory counts as already removed.
                    isDone = true;
                }

            } while (!isDone);
        }

        /// <summary>
        /// Checks if file is not open.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        static bool FileIsLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                // FileShare.None fails while any other handle is open, so any exception is read as
                // locked and the method returns true; the stream is closed in finally when the
                // open succeeds.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }

        /// <summary>
        /// Deletes file.
        /// </summary>
        /// <param name="command"></param>
        public static void ExecuteCommandDeleteFile(CommandTypeHolder command)
        {
            // For this command type, DestinationFolder holds the path of the file to delete.
            FileInfo executableFile = new FileInfo(command.DestinationFolder);
            if (executableFile.Exists)
            {
                // Any delete failure, such as a locked file, is swallowed and the list continues.
                try
                {
                    executableFile.Delete();
                }
                catch { }
            }
        }

        /// <summary>
        /// Logs exception to file.
        /// </summary>
        /// <param name="ex"></param>
        static void LogException(Exception ex)
        {
            // Falls back to a fixed folder under the user's local application data when no log
            // directory was given.
            if (string.IsNullOrEmpty(LogFolderPath))
            {
                LogFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"fenviLia", @"AppRelayer");
            }

            if (string.IsNullOrEmpty(LogFilePath))
            {
                // The name embeds the current DateTimeOffset, formatted with the current culture
                // and computed only on the first call.
                LogFilePath = Path.Combine(LogFolderPath, string.Format(@"log_{0}.txt", System.DateTimeOffset.Now));
            }

            DirectoryInfo logDirectory = new DirectoryInfo(Path.Combine(LogFolderPath, @"log\"));
            if (!logDirectory.Exists)
            {
                logDirectory.Create();
            }

            // Opened in append mode, so repeated exceptions accumulate in one file.
            using (StreamWriter sw = new StreamWriter(LogFilePath, true))
            {
                sw.WriteLine(ex.Message);
                sw.WriteLine(string.Format(@"Source: {0}", ex.Message));
                sw.WriteLine(string.Format(@"Source: {0}", ex.Source));
                sw.WriteLine(string.Format(@"Target site: {0}", ex.TargetSite));
                sw.WriteLine(string.Format(@"Stack trace: {0}", ex.StackTrace));

                var iEx = ex;
                // Walks the InnerException chain down to the innermost exception, writing each
                // level after its outer one.
                while (iEx.InnerException != null)
                {
                    iEx = iEx.InnerException;

                    sw.WriteLine(string.Format(@"Source: {0}", iEx.Message));
                    sw.WriteLine(string.Format(@"Source: {0}", iEx.Source));
                    sw.WriteLine(string.Format(@"Target site: {0}", iEx.TargetSite));
                    sw.WriteLine(string.Format(@"Stack trace: {0}", iEx.StackTrace));
                }
            }
        }

        //https://docs.microsoft.com/en-us/dotnet/standard/io/how-to-copy-directories 
        static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            // Recursive calls pass subfolders found by GetDirectories, so this mainly fires if a
            // folder vanishes during the copy.
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();
            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // With overwrite off, CopyTo throws IOException when the destination already has a
                // file of that name; this stops the copy partway and aborts the command list.
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // For example, copying A to B where A contains sub\x.txt recurses with A\sub
                    // and B\sub, producing B\sub\x.txt.
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
