/*
 * Brings local product folders in line with the file lists the server publishes. The public
 * methods either install a product from its latest download definition, update one folder when the
 * server reports its change set is not the latest, or spread a set of offline product versions
 * into every product folder. For each file, a copy is looked for in three places in turn: first on
 * local disk by MD5 match against hashes gathered by FileHasher, then in account folders holding
 * single-entry zip packages, and only then through a SystemClient download.
 * FixedMoveFileHashToTheEnd reorders hash arrays so the version file sits after the others in
 * array order. Progress goes through the shared static ManageProgress state, whose element list is
 * replaced before each pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.WCFClients;
using galvotor.Library.BaseObjects;
using galvotor.Library.FileHandlers;
using galvotor.Library.Language;
using galvotor.Library.Logging;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Streams;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.WebEnvironment;
using galvotor.Library.Wrappers;
using galvotor.Library.Zips;

namespace galvotor.Library.ProductUpdater
{
    /// <summary>
    /// All members are static, so the two fields below are shared by every caller in the process.
    /// </summary>
    public static class ProductUpdater
    {
        /// <summary>
        /// While false, both DebugUpdaterWriteLine overloads return at once and nothing is written
        /// to disk.
        /// </summary>
        private static bool DebugUpdater = false;
        /// <summary>
        /// Read once when the class is first initialized. Every translated text in this class uses
        /// that code, even if the global language changes later.
        /// </summary>
        private static string LanguageCode = LanguageSetter.GlobalLanguageCode;

        /// <summary>
        /// Appends one line to Logs\DebugUpdater.txt under the local root. The Logs folder is
        /// created first because StreamWriter does not create missing directories, and the true
        /// argument opens the file in append mode.
        /// </summary>
        private static void DebugUpdaterWriteLine(string text)
        {
            if (DebugUpdater)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(System.IO.Path.Combine(GalvotorFolders.LocalRootFolder.FullName, "Logs"));

                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                using (StreamWriter streamWriter = new StreamWriter(System.IO.Path.Combine(GalvotorFolders.LocalRootFolder.FullName,
                    "Logs", @"DebugUpdater.txt"), true))
                {
                    streamWriter.WriteLine(text);
                }
            }
        }

        /// <summary>
        /// Writes the raw message, then the message, source, target site and stack trace through
        /// translated format strings, which are expected to hold a {0} placeholder.
        /// </summary>
        private static void DebugUpdaterWriteLine(Exception exception)
        {
            if (DebugUpdater)
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(System.IO.Path.Combine(GalvotorFolders.LocalRootFolder.FullName, "Logs"));

                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                using (StreamWriter streamWriter = new StreamWriter(System.IO.Path.Combine(GalvotorFolders.LocalRootFolder.FullName,
                    "Logs", @"DebugUpdater.txt"), true))
                {
                    streamWriter.WriteLine(exception.Message);
                    streamWriter.WriteLine(string.Format(
                        LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorErrorMessage, LanguageCode), exception.Message));
                    streamWriter.WriteLine(string.Format(
                        LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorSource, LanguageCode), exception.Source));
                    streamWriter.WriteLine(string.Format(
                        LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorTargetSite, LanguageCode), exception.TargetSite));
                    streamWriter.WriteLine(string.Format(
                        LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorStackTrace, LanguageCode), exception.StackTrace));

                    // Walks the whole InnerException chain, writing the same four lines for each
                    // level until an exception with no inner one is reached.
                    Exception ex = exception;
                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                        streamWriter.WriteLine(string.Format(
                            LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorErrorMessage, LanguageCode), ex.Message));
                        streamWriter.WriteLine(string.Format(
                            LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorSource, LanguageCode), ex.Source));
                        streamWriter.WriteLine(string.Format(
                            LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorTargetSite, LanguageCode), ex.TargetSite));
                        streamWriter.WriteLine(string.Format(
                            LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorStackTrace, LanguageCode), ex.StackTrace));
                    }
                }
            }
        }

        /// <summary>
        /// First Time Install of Local Product Directory
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="branch"></param>
        /// <param name="installDirectory"></param>
        /// <param name="accountDirectories"></param>
        /// <param name="currentAccountDirectory"></param>
        /// <param name="useZip"></param>
        public static void FirstTimeInstallOfProduct(string productName,
            EnvironmentEnum branch, DirectoryInfo installDirectory, List<DirectoryInfo> accountDirectories, DirectoryInfo currentAccountDirectory,
            bool useZip)
        {
            // Only EndpointNotFoundException is caught here, written to the debug log and
            // rethrown. Every other exception passes up unchanged.
            try
            {
                ManageProgress.StartingProgessElement(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressConnectingToServer, LanguageCode));
                // Each setting is written with the same translated prefix. The lines only appear
                // when DebugUpdater is true.
                DebugUpdaterWriteLine(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorPortalApiLocation, LanguageCode)
                    + GalvotorPortalSettings.PortalApiLocation);
                DebugUpdaterWriteLine(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorPortalApiLocation, LanguageCode)
                    + GalvotorPortalSettings.PortalApiBinding);
                DebugUpdaterWriteLine(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorPortalApiLocation, LanguageCode)
                    + GalvotorPortalSettings.PortalApiPort);
                DebugUpdaterWriteLine(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ProductUpdatorPortalApiLocation, LanguageCode)
                    + GalvotorPortalSettings.PortalApiUrl);
                SystemClient client = new SystemClient(true);
                ManageProgress.StartingProgessElement(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressGetDownloadDefinition, LanguageCode));
                // Asks the server for the newest download definition of this product on the given
                // branch. Its FileHashes drive every step of UpdateProductFiles.
                DownloadProductDefinitionWrapper version =
                    client.GetLatestVersionDefinitionForProduct(productName, branch);

                // The relative location is made by cutting off as many characters as the local
                // root path has. Example: root "C:\G" (4 chars) and install folder "C:\G\12\App"
                // give "\12\App". An install folder with a shorter path than the root makes
                // Substring throw. currentAccountDirectory is passed on as-is, and
                // UpdateProductFiles writes downloaded packages straight into it, with no
                // "Products" subfolder added.
                UpdateProductFiles(new DirectoryHash()
                {
                    AbsoluteLocation = installDirectory.FullName,
                    RelativeLocation = installDirectory.FullName.Substring(GalvotorFolders.LocalRootFolder.FullName.Length),
                    IsRootDir = true
                }, version, client, accountDirectories, currentAccountDirectory, useZip, branch);
            }
            catch (EndpointNotFoundException ex)
            {
                DebugUpdaterWriteLine(ex);
                throw;
            }
        }


        /// <summary>
        /// Update A Local Product Directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="accountDirectories"></param>
        /// <param name="currentAccountDirectory"></param>
        /// <param name="useZip"></param>
        public static void UpdateProductMandatoryBasedOnDirectory(DirectoryInfo path, List<DirectoryInfo> accountDirectories, DirectoryInfo currentAccountDirectory,
            bool useZip)
        {


            // A server that cannot be reached ends the method quietly with only a debug log entry,
            // so an offline start keeps the installed files. Any other failure is logged and
            // rethrown.
            try
            {
                // The product name, branch and change set that decide whether an update is needed
                // come from the version file in this folder.
                GalvotorVersion version = VersionFile.GetVersionInfoFromDirectory(path);
                SystemClient client = new SystemClient(true);


                if (!client.IsVersionLatestForProduct(version.ProductName, version.Branch, version.SolutionChangeSet))
                {
                    // Update Product
                    DownloadProductDefinitionWrapper latestVersion = client.GetLatestVersionDefinitionForProduct(version.ProductName, version.Branch);
                    // Hashes the folder and takes its root DirectoryHash as the target. First
                    // throws if no entry is marked as root.
                    UpdateProductFiles(FileHasher.GetAllFileHashesFromRootDirectory(path).Where(a => a.IsRootDir).First(), latestVersion, client,
                        accountDirectories, currentAccountDirectory, useZip, version.Branch);
                }


            }
            catch (EndpointNotFoundException)
            {
                Logger.Instance.Debug("Test updater webservice, not online to check for updates; '" + path?.FullName + "'");
            }
            catch (Exception ex)
            {
                Logger.Instance.Debug("Test updater webservice, not online to check for updates; '" + path?.FullName + "'", ex);
                throw;
            }
        }

        /// <summary>
        /// Check Collection of OfflineProductVersion if the version is outdated versus Server
        /// </summary>
        /// <param name="products"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static List<OfflineProductVersion> CheckIfLocalVersionsVersusProductsNeedsUpdate(OfflineProductVersion[] products, long version)
        {
            // Returns the products that have no matching local version entry under
            // LocalRoot\{version}. A match needs an equal Name, AssemblyName and Version. Example:
            // version 42 with products A and B, where only A's version file exists under the "42"
            // folder with Version 42, returns just B. An empty products array gives an empty list,
            // and a product listed twice is returned twice.
            List<OfflineProductVersion> needsUpdate = new List<OfflineProductVersion>();
            List<GalvotorVersion> versions = VersionFile.GetAllVersionsFromRootDirectory(new DirectoryInfo(System.IO.Path.Combine(GalvotorFolders.LocalRootFolder.FullName, version.ToString())));
            foreach (OfflineProductVersion offlineProductVersion in products)
            {
                if (!versions.Where(a => a.Name == offlineProductVersion.Name && a.AssemblyName == offlineProductVersion.AssemblyName && a.Version == version).Any())
                {
                    Logger.Instance.Debug("Missing Version => Product Name: '" + offlineProductVersion.Name + "', '" + offlineProductVersion.AssemblyName + "', '" + version.ToString() + "'");
                    needsUpdate.Add(offlineProductVersion);
                }
            }
            return needsUpdate;
        }

        /// <summary>
        /// Update Local Product Directory based on a collection of Products
        /// </summary>
        /// <param name="products"></param>
        /// <param name="client"></param>
        /// <param name="accountDirectories"></param>
        /// <param name="currentAccountDirectory"></param>
        /// <param name="useZip"></param>
        /// <param name="branch"></param>
        public static void UpdateBasedOnProducts(OfflineProductVersion[] products, SystemClient client,
            List<DirectoryInfo> accountDirectories, DirectoryInfo currentAccountDirectory, bool useZip, EnvironmentEnum branch)
        {
            // Null means there is no account cache. In that case downloads go to temp files and no
            // zip package is written for local files.
            DirectoryInfo currentAccountProductsDirectory = null;

            if (currentAccountDirectory != null)
            {
                currentAccountProductsDirectory = new DirectoryInfo(System.IO.Path.Combine(currentAccountDirectory.FullName, "Products"));
                if (!currentAccountProductsDirectory.Exists)
                {
                    currentAccountProductsDirectory.Create();
                }
            }

            FileHash[] hashArray = null;
            List<FileHash> allHashes = new List<FileHash>();

            foreach (OfflineProductVersion offlineProductVersion in products)
            {
                // Each product's own file list is reordered so its version file comes last, and
                // the reordered list is written back onto the caller's object.
                // InstallFileIntoProducts later walks that list.
                FileHash[] hashes = offlineProductVersion.Files.ToArray();
                FixedMoveFileHashToTheEnd(ref hashes);
                offlineProductVersion.Files = hashes.ToList();

                foreach (FileHash file in offlineProductVersion.Files)
                {
                    // Removes duplicates across products by Id, name, hash, hash type and relative
                    // location. A file shared by two products is therefore fetched once, while the
                    // same content at two relative locations stays as two entries. The Where/Any
                    // lookup scans the whole list for each file.
                    if (!allHashes.Where(a => a.Id == file.Id && a.FileName == file.FileName && a.Hash == file.Hash && a.HashType == file.HashType
                        && a.RelativeLocation == file.RelativeLocation).Any())
                    {
                        allHashes.Add(file);
                    }
                }
            }
            hashArray = allHashes.ToArray();
            // The whole local root is hashed below, so a matching file in any installed version or
            // product folder can serve as the source.
            DirectoryInfo localProductDir = GalvotorFolders.LocalRootFolder;
            // The merged array is reordered so entries with the version file's name are handled
            // after every other file.
            FixedMoveFileHashToTheEnd(ref hashArray, "");
            FixedMoveFileHashToTheEnd(ref hashArray);

            #region CollectAllFiles
            List<DirectoryHash> allLocalDirectoryHashes = FileHasher.GetAllFileHashesFromRootDirectory(localProductDir);
            List<FileInfo> accountFiles = new List<FileInfo>();
            // Only the "Products" subfolder of each account directory is searched. Accounts
            // without one are skipped.
            if (accountDirectories != null)
            {
                foreach (DirectoryInfo accountDirectory in accountDirectories)
                {
                    DirectoryInfo tempDi = new DirectoryInfo(System.IO.Path.Combine(accountDirectory.FullName, "Products"));
                    if (tempDi.Exists)
                    {
                        accountFiles.AddRange(tempDi.GetFiles());
                    }
                }
            }

            #endregion

            #region ProgressBarVariables

            // One progress element per file, in the final processing order. This replaces any
            // collection set by an earlier run.
            List<ProgressElements> progressElements = new List<ProgressElements>();

            foreach (FileHash fileHash in hashArray)
            {
                ProgressElements progressElement = new ProgressElements();
                progressElement.Name = fileHash.FileName;
                progressElements.Add(progressElement);
            }

            ManageProgress.ProgressElementsCollection = progressElements;
            #endregion

            // Fetched at most once, when the first file needs a download and the service answers.
            // While it stays null, each later download checks again, and DownloadFile receives
            // null until then.
            List<HostDefinition> hostsDefinitions = null;

            foreach (FileHash fileHash in hashArray)
            {
                ManageProgress.StartingProgessElement(string.Empty);
                FileInfo fileOnComputer = null;
                FileInfo specificDownloadFile = null;
                ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressCheckingLocalFile, LanguageCode));
                // Search order: a hash-verified file on local disk, then a verified account
                // package, then a download.
                FindLocalFile(ref fileOnComputer, fileHash, ref allLocalDirectoryHashes);

                if (fileOnComputer == null)
                {
                    ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressCheckingAccountFile, LanguageCode));
                    // The account lookup runs only when no local copy matched. It deletes packages
                    // whose content does not match the expected hash.
                    FindAccountFile(ref specificDownloadFile, fileHash, ref accountFiles);
                }

                if (fileOnComputer == null && specificDownloadFile == null)
                {
                    if (hostsDefinitions == null)
                    {
                        if (client.IsServiceOnline(false))
                        {
                            hostsDefinitions = client.GetAlternateDownloadLocations(branch);
                        }
                    }
                    ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressDownloadingFile, LanguageCode));
                    DownloadFile(ref specificDownloadFile, currentAccountProductsDirectory, fileHash, client, branch, hostsDefinitions);
                    if (specificDownloadFile == null)
                    {
                        // A file that no source produced stops the whole run. Files already placed
                        // earlier in the loop remain.
                        throw new Exception(string.Format("Unable to get file '{0}' online for updating the file", fileHash.FileName));
                    }
                }

                ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressWritingFile, LanguageCode));

                // When the file came from local disk and the account cache has no package for its
                // Id yet, the file is packed into a zip named by the Id. Example: a file with Id
                // 17 found locally becomes Products\17 holding one entry. The 3 passed to
                // CreateZipOutputStream is forwarded to ZipHandler as is.
                if (currentAccountProductsDirectory != null && !File.Exists(currentAccountProductsDirectory.FullName + @"\" + fileHash.Id))
                {
                    bool fileIsCorrupt = false;
                    System.IO.FileStream accountFileStream = null;
                    Stream accountZipFileStream = null;
                    try
                    {
                        if (specificDownloadFile == null)
                        {
                            // The flag is raised before the package file exists and cleared once
                            // it is complete, so the catch below only deletes a partly written
                            // package.
                            fileIsCorrupt = true;
                            accountFileStream = new System.IO.FileStream(currentAccountProductsDirectory.FullName + @"\" + fileHash.Id, FileMode.Create,
                                FileAccess.ReadWrite, FileShare.None);
                            accountZipFileStream = ZipHandler.CreateZipOutputStream(accountFileStream, 3);
                            accountZipFileStream = ZipHandler.AddFileToStream(accountZipFileStream, fileOnComputer.FullName, null, fileHash.FileName);
                            ZipHandler.FlushAndCloseZipStream(ref accountZipFileStream);
                        }
                        fileIsCorrupt = false;
                    }
                    catch
                    {
                        if (accountZipFileStream != null)
                        {
                            if (accountZipFileStream.CanRead)
                            {
                                accountZipFileStream.Close();
                            }
                        }
                        accountZipFileStream = null;

                        if (accountFileStream != null)
                        {
                            if (accountFileStream.CanRead)
                            {
                                accountFileStream.Close();
                            }
                        }
                        accountFileStream = null;
                        if (fileIsCorrupt)
                        {
                            if (File.Exists(currentAccountProductsDirectory.FullName + @"\" + fileHash.Id))
                            {
                                try
                                {
                                    // Deletion errors are ignored. A leftover partial package
                                    // would fail its hash check in FindAccountFile and be deleted
                                    // there.
                                    File.Delete(currentAccountProductsDirectory.FullName + @"\" + fileHash.Id);
                                }
                                catch
                                {

                                }

                            }
                        }
                    }
                    // Closes any stream still open after the try. The CanRead check skips streams
                    // that are already closed, and the zip stream may already be null after
                    // FlushAndCloseZipStream.
                    if (accountZipFileStream != null)
                    {
                        if (accountZipFileStream.CanRead)
                        {
                            accountZipFileStream.Close();
                        }
                    }
                    accountZipFileStream = null;

                    if (accountFileStream != null)
                    {
                        if (accountFileStream.CanRead)
                        {
                            accountFileStream.Close();
                        }
                    }
                    accountFileStream = null;
                }

                // fileOnComputer and specificDownloadFile are passed by ref. The first product
                // that extracts a downloaded package sets fileOnComputer to the extracted file,
                // and later products copy that file instead of extracting again.
                foreach (OfflineProductVersion product in products)
                {
                    InstallFileIntoProducts(product, fileHash, ref fileOnComputer, ref specificDownloadFile);
                }

                ManageProgress.EndedProgressElement(fileHash.FileName);
            }
        }

        #region PrivateFunctions

        /// <summary>
        /// Trims whitespace and removes one leading and one trailing backslash. Without this,
        /// Path.Combine would treat a segment starting with "\" as rooted and drop the folders
        /// before it. Example: " \bin\x86\ " becomes "bin\x86"; "\\bin" only loses one backslash
        /// and becomes "\bin". Null or empty input is returned unchanged.
        /// </summary>
        private static string CleanSubPathForProducts(string path)
        {
            string returnString = path;

            if (!string.IsNullOrEmpty(returnString))
            {
                returnString = returnString.Trim();
                if (returnString.StartsWith(@"\"))
                {
                    returnString = returnString.Substring(1);
                }
                if (returnString.EndsWith(@"\"))
                {
                    returnString = returnString.Substring(0, returnString.Length - 1);
                }
            }
            return returnString;
        }

        /// <summary>
        /// Throws IOException unless the resolved path lies below the resolved base folder.
        /// Otherwise it returns the path exactly as given, not normalized. The separator added to
        /// the base stops "C:\A\Bc\x" from passing as inside "C:\A\B", and the check ignores case.
        /// Example: base "C:\Root" with "C:\Root\..\x.dll" resolves to "C:\x.dll" and throws. A
        /// path equal to the base itself also throws, because it lacks the trailing separator.
        /// </summary>
        private static string GetPathInsideFolder(string baseFolder, string path)
        {
            string fullBase = System.IO.Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(path);
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException(string.Format("The path '{0}' is outside of the folder '{1}'", path, baseFolder));
            }
            return path;
        }

        /// <summary>
        /// Update all local installed Products based on an OfflineProductVersion
        /// </summary>
        /// <param name="oPV"></param>
        /// <param name="fileHash"></param>
        /// <param name="fileOnComputer"></param>
        /// <param name="specificDownloadFile"></param>
        private static void InstallFileIntoProducts(OfflineProductVersion oPV, FileHash fileHash, ref FileInfo fileOnComputer, ref FileInfo specificDownloadFile)
        {
            // Places the file into every location the product lists with the same hash and file
            // name; there may be several relative locations. System-scope products install under
            // the off-site starter folder, all others under LocalRoot\Version\AssemblyName. A
            // target that already exists is left as it is, with no hash check.
            string localProductFileName = null;
            string localProductAssemblyName = null;
            FileInfo updatedFile = fileOnComputer;
            bool fileIsCorrupt = false;

            try
            {
                if (oPV != null && oPV.Files != null)
                {
                    foreach (FileHash file in oPV.Files.Where(a => a.Hash == fileHash.Hash && a.FileName == fileHash.FileName))
                    {

                        if (oPV.ProductScope == ProductScopeEnum.System)
                        {
                            localProductAssemblyName = GalvotorFolders.OffSiteStarterFolder.FullName;
                            localProductFileName = System.IO.Path.Combine(localProductAssemblyName, CleanSubPathForProducts(file.RelativeLocation), file.FileName);
                        }
                        else
                        {
                            localProductAssemblyName = System.IO.Path.Combine(GalvotorFolders.LocalRootFolder.FullName, oPV.Version.ToString(), oPV.AssemblyName);
                            localProductFileName = System.IO.Path.Combine(localProductAssemblyName, CleanSubPathForProducts(file.RelativeLocation), file.FileName);
                        }

                        // Only the thrown exception matters here: a relative location or file name
                        // that climbs out of the product folder stops the install before anything
                        // is written.
                        GetPathInsideFolder(localProductAssemblyName, localProductFileName);

                        if (!File.Exists(localProductFileName))
                        {
                            fileIsCorrupt = true;
                            FileInfo importantPath = new FileInfo(localProductFileName);
                            DirectoryInfo pathDirectory = importantPath.Directory;
                            // The target folder is created first because both ZipHandler
                            // extraction and File.Copy need it to exist.
                            if (!pathDirectory.Exists)
                            {
                                pathDirectory.Create();
                            }

                            if (updatedFile == null)
                            {
                                // With no verified local file, the package from the account cache
                                // or download is extracted into the target folder, and the entry's
                                // own name becomes the file name. The expected path is then used
                                // as the source for later locations and products.
                                ZipHandler.ExtractZipFile(specificDownloadFile.FullName, null, System.IO.Path.Combine(localProductAssemblyName, CleanSubPathForProducts(file.RelativeLocation)));
                                updatedFile = importantPath;
                                fileOnComputer = updatedFile;
                            }
                            else
                            {
                                File.Copy(updatedFile.FullName, importantPath.FullName);
                            }
                            fileIsCorrupt = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Deletes only a target that was being written when the failure happened, then
                // rethrows so UpdateBasedOnProducts stops.
                if (!(localProductFileName == null) & fileIsCorrupt)
                {
                    File.Delete(localProductFileName);
                }
                throw;
            }
        }

        /// <summary>
        /// Download a specific file from the server into the account products directory, or into a
        /// temporary file when there is none
        /// </summary>
        /// <param name="downloadedFile"></param>
        /// <param name="currentAccountProductsDirectory"></param>
        /// <param name="fileHash"></param>
        /// <param name="client"></param>
        /// <param name="branch"></param>
        /// <param name="hostDefinitions"></param>
        private static void DownloadFile(ref FileInfo downloadedFile, DirectoryInfo currentAccountProductsDirectory, FileHash fileHash, SystemClient client,
            EnvironmentEnum branch, List<HostDefinition> hostDefinitions)
        {
            // The whole download is buffered in memory before anything is written to disk.
            Stream downloadStream = new MemoryStream();

            try
            {
                // The target is the account products folder plus the file Id, or an empty temp
                // file made by GetTempFileName when there is no account folder. downloadedFile is
                // assigned before the download starts, so the catch must reset it.
                downloadedFile = new FileInfo(currentAccountProductsDirectory != null ? currentAccountProductsDirectory.FullName + @"\" + fileHash.Id : System.IO.Path.GetTempFileName());
                StreamHandler.ReadToEnd(client.GetSpecificFile(fileHash.Id.Value, hostDefinitions, branch), ref downloadStream);
                downloadStream.Position = 0;

                // If an account folder is given but no longer exists, nothing is written, yet
                // downloadedFile still names the path inside it.
                if (currentAccountProductsDirectory == null || Directory.Exists(currentAccountProductsDirectory.FullName))
                {
                    downloadStream.Position = 0;
                    using (StreamWriter write = new StreamWriter(downloadedFile.FullName, false))
                    {
                        downloadStream.Position = 0;
                        // Bytes are copied straight to the writer's underlying file stream, with
                        // no text encoding applied. The false argument overwrites any existing
                        // file.
                        StreamHandler.CopyStream(downloadStream, write.BaseStream);
                        write.BaseStream.Flush();
                    }
                }

                downloadStream.Close();
                downloadStream = null;
            }
            catch
            {
                // On any failure the caller receives null, the buffer is closed and the exception
                // is rethrown.
                downloadedFile = null;
                if (downloadStream != null)
                {
                    if (downloadStream.CanRead)
                    {
                        downloadStream.Close();
                    }
                }
                downloadStream = null;
                throw;
            }
        }

        /// <summary>
        /// Update a specific file on the client from an existing listing of account files
        /// </summary>
        /// <param name="correctFile"></param>
        /// <param name="compareToHash"></param>
        /// <param name="possibleFileLocations"></param>
        private static void FindAccountFile(ref FileInfo correctFile, FileHash compareToHash, ref List<FileInfo> possibleFileLocations)
        {

            // Looks for an account package named after the file Id. Only the first such package is
            // checked. Its single zip entry is unpacked to memory and MD5 hashed, then Base64
            // encoded and compared with the expected hash. On a match correctFile keeps the
            // package. On a mismatch or any error the package is deleted and correctFile is null,
            // so the caller downloads instead. If no package exists, correctFile is left
            // untouched.
            FileInfo correctFileTemp = null;
            Stream accountPackedStream = null;
            Stream accountStream = null;

            correctFileTemp = possibleFileLocations.Where(a => a.Name == compareToHash.Id.ToString()).FirstOrDefault();
            if (correctFileTemp != null)
            {
                using (MD5 md5 = MD5.Create())
                {
                    try
                    {
                        // Set before checking, which is why both the mismatch branch and the catch
                        // reset it to null.
                        correctFile = correctFileTemp;
                        // StreamReader is used only to reach the underlying FileStream. No text is
                        // read through it.
                        accountStream = new StreamReader(correctFileTemp.FullName).BaseStream;
                        ZipHandler.ExtractFromZipWithSingleFile(accountStream, ref accountPackedStream);
                        accountPackedStream.Position = 0;
                        if (Convert.ToBase64String(md5.ComputeHash(accountPackedStream)) == compareToHash.Hash)
                        {
                            accountPackedStream.Close();
                            accountPackedStream = null;
                            accountStream.Close();
                            accountStream = null;
                        }
                        else
                        {
                            correctFile = null;
                            accountPackedStream.Close();
                            accountPackedStream = null;
                            accountStream.Close();
                            accountStream = null;
                            File.Delete(correctFileTemp.FullName);
                        }
                        return;
                    }
                    catch (Exception)
                    {
                        correctFile = null;
                        if (accountPackedStream != null)
                        {
                            if (accountPackedStream.CanRead)
                            {
                                accountPackedStream.Close();
                            }
                        }
                        accountPackedStream = null;
                        if (accountStream != null)
                        {
                            if (accountStream.CanRead)
                            {
                                accountStream.Close();
                            }
                        }
                        accountStream = null;
                        try
                        {
                            // Delete errors are ignored, so a package that cannot be removed still
                            // ends as "not found" rather than failing the update.
                            File.Delete(correctFileTemp.FullName);
                        }
                        catch (Exception)
                        {

                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Check if a specific file in on local drive correctly
        /// </summary>
        /// <param name="correctFile"></param>
        /// <param name="fileHash"></param>
        /// <param name="allLocalDirectoryHashes"></param>
        private static void FindLocalFile(ref FileInfo correctFile, FileHash fileHash, ref List<DirectoryHash> allLocalDirectoryHashes)
        {
            // Scans every hashed directory for an entry with the same Id, whatever its name or
            // location. The path is AbsoluteLocation + RelativeLocation + "\" + FileName, so
            // RelativeLocation is expected to be empty or start with a separator. The file is MD5
            // hashed and Base64 encoded. The first directory whose copy matches the expected hash
            // wins and leaves correctFile set. Otherwise correctFile ends null and the caller
            // moves on to account packages.
            FileHash tempFileHash = null;
            FileStream localFile = null;
            using (MD5 md5 = MD5.Create())
            {
                string currentHash = null;
                localFile = null;
                foreach (DirectoryHash directory in allLocalDirectoryHashes)
                {
                    tempFileHash = directory.FileHashes.Where(a => a.Id == fileHash.Id).FirstOrDefault();
                    if (tempFileHash != null)
                    {
                        try
                        {
                            String specificPath = directory.AbsoluteLocation + tempFileHash.RelativeLocation + @"\" + tempFileHash.FileName;
                            correctFile = new FileInfo(specificPath);
                            if (correctFile.Exists)
                            {
                                localFile = File.OpenRead(specificPath);
                                currentHash = Convert.ToBase64String(md5.ComputeHash(localFile));
                                localFile.Close();
                            }
                            else
                            {
                                correctFile = null;
                            }
                        }
                        finally
                        {
                        }
                        if (currentHash == fileHash.Hash)
                        {
                            return;
                        }
                        else
                        {
                            if (localFile != null)
                            {
                                localFile.Close();
                            }

                            localFile = null;
                            correctFile = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update for a specific Product based on local version
        /// </summary>
        /// <param name="actualItem"></param>
        /// <param name="version"></param>
        /// <param name="client"></param>
        /// <param name="accountDirectories"></param>
        /// <param name="currentAccountProductsDirectory"></param>
        /// <param name="useZip"></param>
        /// <param name="branch"></param>
        private static void UpdateProductFiles(DirectoryHash actualItem, DownloadProductDefinitionWrapper version, SystemClient client,
            List<DirectoryInfo> accountDirectories, DirectoryInfo currentAccountProductsDirectory, bool useZip, EnvironmentEnum branch)
        {
            // Fills one product folder from a download definition in two passes. The first pass
            // copies files found with a matching hash on local disk or in account packages. The
            // second pass downloads everything still missing. With useZip, nothing is written into
            // the folder directly: all files go into Update.dbp, which finally replaces the file
            // named by GalvotorFolders.UpdateFileName. Without useZip, each file is written to its
            // target path.
            FileHash tempFileHash = null;


            FileHash[] hashs = version.FileHashes.ToArray();
            FixedMoveFileHashToTheEnd(ref hashs);

            #region ProgressBarVariables
            List<ProgressElements> progressElements = new List<ProgressElements>();

            foreach (FileHash fileHash in hashs)
            {
                ProgressElements progressElement = new ProgressElements();
                progressElement.Name = fileHash.FileName;
                progressElements.Add(progressElement);
            }
            ManageProgress.ProgressElementsCollection = progressElements;
            #endregion

            List<FileHash> forceDownloadFiles = new List<FileHash>();


            #region CollectAllFiles

            // The whole local root is hashed, so a matching copy from any other installed version
            // can serve as the source.
            List<DirectoryHash> allLocalDirectoryHashes = FileHasher.GetAllFileHashesFromRootDirectory(GalvotorFolders.LocalRootFolder);
            List<FileInfo> accountFiles = new List<FileInfo>();
            // Here the files are taken from each account directory itself, not from a "Products"
            // subfolder. They are matched by file name further down, unlike FindAccountFile, which
            // matches by Id.
            if (accountDirectories != null)
            {
                foreach (DirectoryInfo accountDirectory in accountDirectories)
                {
                    if (accountDirectory.Exists)
                    {
                        accountFiles.AddRange(accountDirectory.GetFiles());
                    }
                }
            }

            #endregion

            FileHash correctHash = null;

            // FileMode.Create below overwrites any Update.dbp left from an earlier run.
            FileInfo updaterZipFile = new FileInfo(System.IO.Path.Combine(actualItem.AbsoluteLocation, "Update.dbp"));
            System.IO.FileStream updaterStream = null;
            Stream zipOutputStream = null;

            try
            {
                if (useZip)
                {
                    updaterStream = new System.IO.FileStream(updaterZipFile.FullName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                    zipOutputStream = ZipHandler.CreateZipOutputStream(updaterStream, 3);
                }

                ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressCheckingFile, LanguageCode));
                // Files are handled in file-name order here, not in the order of hashs, which only
                // shapes the progress list.
                foreach (FileHash fileHash in hashs.OrderBy(a => a.FileName))
                {
                    ManageProgress.StartingProgessElement(string.Empty);
                    correctHash = null;

                    #region Local Updating
                    foreach (DirectoryHash directory in allLocalDirectoryHashes)
                    {
                        tempFileHash = directory.FileHashes.Where(a => a.Id == fileHash.Id).FirstOrDefault();
                        if (tempFileHash != null)
                        {
                            String specificPath = directory.AbsoluteLocation + tempFileHash.RelativeLocation + @"\" + tempFileHash.FileName;
                            string currentHash;
                            using (var md5 = MD5.Create())
                            {
                                if (File.Exists(specificPath))
                                {
                                    using (FileStream stream = File.OpenRead(specificPath))
                                    {
                                        currentHash = Convert.ToBase64String(md5.ComputeHash(stream));
                                    }
                                }
                                else
                                {
                                    currentHash = null;
                                }
                            }

                            // A missing file gives a null hash, which never equals a server hash,
                            // so the search moves on to the next directory.
                            if (currentHash == fileHash.Hash)
                            {
                                correctHash = directory;
                                if (useZip)
                                {
                                    zipOutputStream = ZipHandler.AddFileToStream(zipOutputStream, directory.AbsoluteLocation + tempFileHash.RelativeLocation + @"\" + tempFileHash.FileName, fileHash.RelativeLocation, fileHash.FileName);
                                }
                                else
                                {
                                    // The target path joins the server's RelativeLocation straight
                                    // onto the file name, so it must be empty or end in a
                                    // separator, as in "bin\" + "a.dll". The copy is skipped when
                                    // source and target strings are the same path, since copying a
                                    // file onto itself would fail.
                                    if (directory.AbsoluteLocation + tempFileHash.RelativeLocation + @"\" + tempFileHash.FileName != actualItem.AbsoluteLocation + @"\" + fileHash.RelativeLocation + fileHash.FileName)
                                    {
                                        // The true argument overwrites the target.
                                        // GetPathInsideFolder throws if the target would land
                                        // outside the product folder. The target's directory must
                                        // already exist, because File.Copy does not create it.
                                        File.Copy(directory.AbsoluteLocation + tempFileHash.RelativeLocation + @"\" + tempFileHash.FileName, GetPathInsideFolder(actualItem.AbsoluteLocation, actualItem.AbsoluteLocation + @"\" + fileHash.RelativeLocation + fileHash.FileName), true);
                                    }
                                }
                                // The first verified copy is used and the remaining directories
                                // are not checked.
                                break;
                            }

                        }
                    }

                    #endregion

                    if (correctHash == null)
                    {
                        #region Account Updating
                        FileInfo tempAccountFile = accountFiles.Where(a => a.Name == fileHash.FileName).FirstOrDefault();

                        if (tempAccountFile != null)
                        {

                            // The package is unpacked into memory so it can be hashed and then
                            // written or zipped without a second extraction.
                            Stream memoryStream = new MemoryStream();
                            string currentHash;

                            using (var md5 = MD5.Create())
                            {
                                using (StreamReader sr = new StreamReader(tempAccountFile.FullName))
                                {
                                    ZipHandler.ExtractFromZipWithSingleFile(sr.BaseStream, ref memoryStream);
                                }
                                memoryStream.Position = 0;

                                currentHash = Convert.ToBase64String(md5.ComputeHash(memoryStream));
                            }

                            if (currentHash == fileHash.Hash)
                            {
                                memoryStream.Position = 0;
                                if (useZip)
                                {
                                    zipOutputStream = ZipHandler.AddStreamToZipStream(zipOutputStream, memoryStream, fileHash.RelativeLocation, fileHash.FileName);
                                }
                                else
                                {
                                    using (StreamWriter write = new StreamWriter(GetPathInsideFolder(actualItem.AbsoluteLocation, actualItem.AbsoluteLocation + @"\" + fileHash.RelativeLocation + fileHash.FileName), false))
                                    {
                                        memoryStream.Position = 0;
                                        StreamHandler.CopyStream(memoryStream, write.BaseStream);
                                        write.BaseStream.Flush();
                                    }
                                }
                                memoryStream.Dispose();

                            }
                            else
                            {
                                memoryStream.Dispose();
                                // A package whose content does not match is not deleted here. The
                                // file is simply queued for download.
                                forceDownloadFiles.Add(fileHash);
                            }
                        }
                        else
                        {
                            forceDownloadFiles.Add(fileHash);
                        }
                        #endregion
                    }
                    ManageProgress.EndedProgressElement(fileHash.FileName);
                }

                // The progress list is replaced so the second pass shows only the files that must
                // be downloaded.
                progressElements = new List<ProgressElements>();

                foreach (FileHash fileHash in forceDownloadFiles)
                {
                    ProgressElements progressElement = new ProgressElements();
                    progressElement.Name = fileHash.FileName;
                    progressElements.Add(progressElement);
                }
                ManageProgress.ProgressElementsCollection = progressElements;

                #region MyScope

                ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(a => a.ManageProgressDownloadingComponent, LanguageCode));

                foreach (FileHash fileHash in forceDownloadFiles)
                {
                    ManageProgress.StartingProgessElement(string.Empty);
                    Stream packedFile = null;

                    // Uses the host list carried in the download definition, not
                    // GetAlternateDownloadLocations.
                    StreamHandler.ReadToEnd(client.GetSpecificFile(fileHash.Id.Value, version.DownloadHostDefinitions, branch), ref packedFile);
                    packedFile.Position = 0;

                    // The packed download is kept under its Id in the account folder, if that
                    // folder exists, before it is unpacked.
                    if (currentAccountProductsDirectory != null && Directory.Exists(currentAccountProductsDirectory.FullName))
                    {
                        using (StreamWriter write = new StreamWriter(currentAccountProductsDirectory.FullName + @"\" + fileHash.Id, false))
                        {
                            packedFile.Position = 0;
                            StreamHandler.CopyStream(packedFile, write.BaseStream);
                            write.BaseStream.Flush();
                        }
                    }

                    packedFile.Position = 0;

                    Stream unPackedFile = new MemoryStream();
                    // Each package holds one entry. That entry's bytes become the product file or
                    // a new entry in Update.dbp.
                    ZipHandler.ExtractFromZipWithSingleFile(packedFile, ref unPackedFile);
                    unPackedFile.Position = 0;
                    if (useZip)
                    {
                        zipOutputStream = ZipHandler.AddStreamToZipStream(zipOutputStream, unPackedFile, fileHash.RelativeLocation, fileHash.FileName);
                    }
                    else
                    {
                        using (StreamWriter write = new StreamWriter(GetPathInsideFolder(actualItem.AbsoluteLocation, actualItem.AbsoluteLocation + @"\" + fileHash.RelativeLocation + fileHash.FileName), false))
                        {
                            unPackedFile.Position = 0;
                            StreamHandler.CopyStream(unPackedFile, write.BaseStream);
                            write.BaseStream.Flush();
                        }
                    }

                    unPackedFile = null;

                    packedFile = null;
                    ManageProgress.EndedProgressElement(fileHash.FileName);
                }

                #endregion
            }
            catch
            {
                throw;
            }
            finally
            {

                // Runs on success and failure alike, finishing the zip and closing Update.dbp.
                // Because the rename below sits after this block, a failed run leaves Update.dbp
                // in place and keeps the existing update file.
                if (useZip)
                {
                    ZipHandler.FlushAndCloseZipStream(ref zipOutputStream);
                    if (updaterStream != null)
                    {
                        if (updaterStream.CanWrite)
                        {
                            updaterStream.Flush();
                        }

                        updaterStream.Close();
                        updaterStream.Dispose();
                    }
                }
            }

            if (useZip)
            {
                if (File.Exists(updaterZipFile.FullName))
                {
                    // The old update file is deleted, then checked up to 10 times at 400 ms
                    // intervals (about 4 seconds at most) until it is gone. FileInfo.MoveTo throws
                    // if the destination still exists.
                    if (File.Exists(System.IO.Path.Combine(actualItem.AbsoluteLocation, GalvotorFolders.UpdateFileName)))
                    {
                        File.Delete(System.IO.Path.Combine(actualItem.AbsoluteLocation, GalvotorFolders.UpdateFileName));
                        for (int i = 0; i < 10; i++)
                        {
                            Thread.Sleep(400);
                            if (!File.Exists(System.IO.Path.Combine(actualItem.AbsoluteLocation, GalvotorFolders.UpdateFileName)))
                            {
                                break;
                            }
                        }
                    }
                    updaterZipFile.MoveTo(System.IO.Path.Combine(actualItem.AbsoluteLocation, GalvotorFolders.UpdateFileName));
                }
                else
                {
                    // useZip was set but no Update.dbp exists, so the update is reported as failed
                    // instead of silently producing nothing.
                    throw new Exception("Zip File 'Update.dbp' NOT FOUND.");
                }
            }
        }

        /// <summary>
        /// Fixing the order for local update when install or update
        /// </summary>
        /// <param name="hashArray"></param>
        /// <param name="filter"></param>
        private static void FixedMoveFileHashToTheEnd(ref FileHash[] hashArray, string filter = null)
        {
            // hashLength is the last free slot at the end of the array. Each entry whose trimmed,
            // upper-cased name equals the version file name (or the filter, if one is given) is
            // swapped into that slot, and the slot moves one to the left. A match already at or
            // past the slot stays put. Example: [v, a, b] becomes [b, a, v] after the swap at i=0,
            // with hashLength 1; at i=2, v is skipped because i >= hashLength. An empty array
            // makes hashLength -1 and the loop does not run.
            int hashLength = hashArray.Length - 1;
            string fileName = VersionFile.GetVersionFileName.Trim().ToUpper();

            if (!string.IsNullOrEmpty(filter))
            {
                fileName = filter.Trim().ToUpper();
            }

            for (int i = 0; i < hashArray.Length; i++)
            {
                if (hashArray[i].FileName.Trim().ToUpper() == fileName && !(i >= hashLength))
                {
                    MoveFileToTheEnd(ref hashArray, i, hashLength);
                    hashLength--;
                }
            }
        }

        /// <summary>
        /// Swap two indexes in an array
        /// </summary>
        /// <param name="hashArray"></param>
        /// <param name="currentIndex"></param>
        /// <param name="newIndex"></param>
        private static void MoveFileToTheEnd<T>(ref T[] hashArray, int currentIndex, int newIndex)
        {
            // Swaps two slots: the item at newIndex moves into currentIndex. SetValue on a T[] has
            // the same effect as assigning through the indexer.
            T tempHash = hashArray[currentIndex];
            hashArray.SetValue(hashArray[newIndex], currentIndex);
            hashArray.SetValue(tempHash, newIndex);
        }

        #endregion
    }
}
