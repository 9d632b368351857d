/*
 * Packs local log files, or the contract and account database files with their key files, into an
 * encrypted zip and uploads it through the system client. It then registers the upload as a
 * distributed document. Both upload methods follow the same order: check that the client is
 * online, fill ManageProgress with one element per file, and compress into a temporary file in the
 * log folder. They close the zip in a finally block, upload it with its metadata, and in a second
 * finally block end the progress and delete the temporary file. The remaining members toggle
 * database encryption, show message boxes, and pull Corporate Rating matches newer than a stored
 * watermark. They also queue collector uploads and forward report and template requests to the
 * reporting helper and the storage session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.Tools;
using galvotor.Common.UI.Reporting;
using galvotor.Library.BaseObjects;
using galvotor.Library.Encryption;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.SynchronizationObjects.Enums;
using galvotor.Library.WcfClientManager;
using galvotor.Library.WebEnvironment;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using IQToolkit;
using CorporateRatingClient = galvotor.Library.Identification.CorporateRating.CorporateRatingClient;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : galvotor.OffSite.ServiceLayer.Base.BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        /// <summary>
        ///     This method is used to upload the currently available log files to the webservice. The logs are being zipped and
        ///     added to the metadata structure with meainingfull information
        /// </summary>
        public void UploadLogs()
        {
            // Nothing at all happens, not even progress setup, when there is no system client or
            // it reports itself offline.
            if (this._ServiceContext.SystemClient != null && this._ServiceContext.SystemClient.IsServiceOnline(false))
            {
                var logFolder = GalvotorFolders.LogFolder;
                // The same random GUID string names the temporary zip in the log folder and is
                // passed as its encryption key below.
                var randomId = Guid.NewGuid().ToString();
                var filename = Path.Combine(GalvotorFolders.LogFolder.FullName, randomId);
                var days = 8;
                // Files match a localized search pattern, are ordered newest write first, and are
                // kept only if created within the last 8 days. This query is lazy, so the folder
                // is scanned again at each enumeration below.
                var files = logFolder.GetFiles(Resources.Locale.Texts.Instance.fpUploaded).OrderByDescending(c => c.LastWriteTime)
                    .Where(c => c.CreationTime >= DateTime.Now.AddDays(-days));

                // Registers one progress element per file name, so that StartingProgessElement and
                // EndedProgressElement in the copy loop can refer to them by name.
                var progressElements = new List<ProgressElements>();

                foreach (var file in files)
                {
                    var item = new ProgressElements {Name = file.Name};
                    progressElements.Add(item);
                }


                FileInfo ufi = null;
                EncryptedZipHandler zip = null;
                ManageProgress.ProgressElementsCollection = progressElements;
                // A single 4096-byte buffer is reused for every file that is copied into the
                // archive.
                var sizeOfDataBuffer = 4096;
                var data = new byte[sizeOfDataBuffer];
                var read = 0;

                // With no matching files, no progress is started, no archive is built and nothing
                // is uploaded.
                if (files.Any())
                {
                    try
                    {
                        ManageProgress.Start(Resources.Locale.Texts.Instance.ctpUpload);

                        if (!Directory.Exists(logFolder.FullName))
                        {
                            Directory.CreateDirectory(logFolder.FullName);
                        }


                        ufi = new FileInfo(Path.Combine(GalvotorFolders.LogFolder.FullName, randomId.ToString()));
                        var key = randomId.ToString();
                        // The archive is written to the GUID-named file in the log folder and is
                        // keyed with that same GUID string.
                        zip = new EncryptedZipHandler(ufi, key, false);


                        foreach (var file in files)
                        {
                            // Each log file becomes an archive entry under its own name. The
                            // returned stream receives that file's bytes.
                            var fstream = zip.AddFile(file.Name??string.Empty);
                            var name = file.Name;

                            ManageProgress.StartingProgessElement(name);
                            ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.cpaCompress + name);

                            // FileShare.ReadWrite lets the file be opened for reading while
                            // another process still holds it open for writing.
                            using (var fs = new FileStream(file.FullName,
                                FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                // Copies in chunks until Read returns 0. A 10000-byte file, for
                                // example, is read as 4096, 4096 and 1808 bytes, then 0.
                                read = fs.Read(data, 0, sizeOfDataBuffer);

                                while (read > 0)
                                {
                                    fstream.Write(data, 0, read);
                                    read = fs.Read(data, 0, sizeOfDataBuffer);
                                }

                                // Completes the current entry before the next file is added to the
                                // same archive.
                                zip.FlushFileStream(fstream);
                            }

                            ManageProgress.EndedProgressElement(name);
                        }
                    }
                    finally
                    {
                        // The archive is closed even if a file fails to copy. Such an exception
                        // still propagates, so the upload block below is then not reached.
                        if (zip != null)
                        {
                            zip.Close();
                            zip = null;
                        }
                    }


                    try
                    {
                        // Use alternative options
                        ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.cpaSearchAlternativeServers);
                        // Alternate hosts for the configured branch are looked up first and handed
                        // to the upload call.
                        var altenateDistributionHosts =
                            _ServiceContext.SystemClient.GetAlternateDownloadLocations(GalvotorSettings.Branch);


                        // The new GUID is distinct from the archive's name and key. It ties the
                        // uploaded file to the metadata record created below.
                        var fileGuid = Guid.NewGuid();
                        var filename2 = ufi.Name;

                        // The handle returned by the upload is passed on to the metadata call,
                        // together with the same GUID and file name.
                        var uploadHandle = _ServiceContext.SystemClient.UploadDistributedFile(ufi,
                            altenateDistributionHosts, GalvotorSettings.Branch, fileGuid, filename2);




                        // After the three assignments, the id that is sent is the temporary file's
                        // name, which is the random GUID string.
                        var id = offlineContractConfig.Contract.ContractNumber.Replace("WS", string.Empty);
                        id = id + DateTimeOffset.UtcNow.ToString("yyyyMMdd");
                        id = ufi.Name;
                        // The description is the localized prefix, then " _", the contract
                        // description, "-", and the current UTC time as day.month.year with the
                        // hour not zero-padded.
                        var info = Resources.Locale.Texts.Instance.dcLogFileUpload +
                                   $" _{offlineContractConfig.Contract.Description}-{DateTimeOffset.UtcNow.ToString("dd.MM.yyyy H:mm:ss")}";

                        _ServiceContext.SystemClient.CreateDistributedDocumentMetaDataForLogFilesUpload(filename2, id,
                            fileGuid, uploadHandle,
                            info,
                            ContractId);
                    }
                    finally
                    {
                        // Runs whether or not the upload succeeded, so the progress display is
                        // closed and the temporary archive is removed in both cases.
                        ManageProgress.End();

                        if (File.Exists(ufi.FullName))
                        {
                            File.Delete(ufi.FullName);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Uploads both, the account and the contract database files, to the webservice.
        /// </summary>
        public void UploadAccountAndContractDBFiles()
        {
            // Same guard as for log uploads: no client, or an offline client, means no work is
            // done.
            if (this._ServiceContext.SystemClient != null && this._ServiceContext.SystemClient.IsServiceOnline(false))
            {
                FileInfo ufi = null;
                EncryptedZipHandler zip = null;
                var randomId = Guid.NewGuid().ToString();
                var filename = Path.Combine(GalvotorFolders.LogFolder.FullName, randomId);

                // Only entries whose files exist on disk are returned, so the list may hold
                // anywhere from none to six files.
                var filesToUpload = GetContractFiles();

                var progressElements = new List<ProgressElements>();

                foreach (var file in filesToUpload)
                {
                    // Progress elements are keyed by the bare file name, matching the name used in
                    // the copy loop below.
                    var item = new ProgressElements {Name = file.GetFileName()};
                    progressElements.Add(item);
                }

                int read;
                var sizeOfDataBuffer = 4096;
                var data = new byte[sizeOfDataBuffer];

                ManageProgress.ProgressElementsCollection = progressElements;


                // If none of the candidate files exists, nothing is compressed or uploaded.
                if (filesToUpload.Any())
                {
                    try
                    {
                        ManageProgress.Start(Resources.Locale.Texts.Instance.cpaCompress);

                        if (!Directory.Exists(GalvotorFolders.LogFolder.FullName))
                        {
                            Directory.CreateDirectory(GalvotorFolders.LogFolder.FullName);
                        }


                        ufi = new FileInfo(Path.Combine(GalvotorFolders.LogFolder.FullName, randomId.ToString()));
                        var key = randomId.ToString();
                        zip = new EncryptedZipHandler(ufi, key, false);


                        foreach (var file in filesToUpload)
                        {
                            Stream fstream;

                            // Entries flagged true (the contract database and its two key files)
                            // get the "galvotor" prefix inside the archive. For example, "c.db" is
                            // stored as "galvotorc.db". Account files keep their plain name.
                            if (file.IsContractFile())
                            {
                                fstream = zip.AddFile($"galvotor{file.GetFileName()}");
                            }
                            else
                            {
                                // The ?? guard keeps AddFile from receiving null if an entry has
                                // no name set.
                                fstream = zip.AddFile(file.GetFileName() ?? string.Empty);
                            }

                            var name = file.GetFileName();

                            ManageProgress.StartingProgessElement(name);
                            ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.cpaCompress + name);

                            // The source path is rebuilt from the entry's directory and file name,
                            // as recorded by GetContractFiles.
                            using (var fs = new FileStream(Path.Combine(file.GetDirectoryPath(), file.GetFileName()),
                                FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                read = fs.Read(data, 0, sizeOfDataBuffer);

                                while (read > 0)
                                {
                                    fstream.Write(data, 0, read);
                                    read = fs.Read(data, 0, sizeOfDataBuffer);
                                }

                                zip.FlushFileStream(fstream);
                            }

                            ManageProgress.EndedProgressElement(name);
                        }
                    }
                    finally
                    {
                        if (zip != null)
                        {
                            zip.Close();
                            zip = null;
                        }
                    }


                    try
                    {
                        // Use alternative options
                        ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.cpaSearchAlternativeServers);
                        var altenateDistributionHosts =
                            _ServiceContext.SystemClient.GetAlternateDownloadLocations(GalvotorSettings.Branch);


                        var fileGuid = Guid.NewGuid();
                        var filename2 = ufi.Name;

                        // Upload and metadata registration work as in UploadLogs, but use the
                        // database-upload metadata call and description prefix.
                        var uploadHandle = _ServiceContext.SystemClient.UploadDistributedFile(ufi,
                            altenateDistributionHosts, GalvotorSettings.Branch, fileGuid, filename2);


                        var id = offlineContractConfig.Contract.ContractNumber.Replace("WS", string.Empty);
                        id = id + DateTimeOffset.UtcNow.ToString("yyyyMMdd");
                        id = ufi.Name;
                        var info = Resources.Locale.Texts.Instance.dcDbUpload +
                                   $" _{offlineContractConfig.Contract.Description}-{DateTimeOffset.UtcNow.ToString("dd.MM.yyyy H:mm:ss")}";

                        // The id is again the temporary file's name, and fileGuid with
                        // uploadHandle link this record to the uploaded archive.
                        _ServiceContext.SystemClient.CreateDistributedDocumentMetaDataForGalvotorAccountAndContractDatabaseUpload(
                            filename2,
                            id,
                            fileGuid, uploadHandle,
                            info,
                            ContractId);
                    }
                    finally
                    {
                        // Progress is ended and the temporary archive deleted whether the upload
                        // succeeded or threw.
                        ManageProgress.End();

                        if (File.Exists(ufi.FullName))
                        {
                            File.Delete(ufi.FullName);
                        }
                    }
                }
            }
        }


        /// <summary>
        ///     Returns a list of files to back up, regarldess of their availability. Those non-existent wll be removed
        /// </summary>
        /// <returns></returns>
        private List<ContractFileEntry> GetContractFiles()
        {
            // Builds six candidates in a fixed order: the contract database, its encryption key
            // and its private key (all flagged as contract files), then the account database and
            // its ".examine" and ".blackbox" companions. It then drops any that are missing.
            var filesToUpload = new List<ContractFileEntry>();
            // Paths come from accountService for this contract. Only the name and parent directory
            // of each file are kept in the entry.
            var dbFile = new FileInfo(accountService.GetContractDbFile(contractId));

            var contractPrivateKeyFile = new FileInfo(accountService.GetContractPrivateKeyFile(contractId));
            var contractEncryptionKeyFile = new FileInfo(accountService.GetContractEncryptionKeyFile(contractId));

            var entry = new ContractFileEntry();
            entry.SetFileName(dbFile.Name);
            entry.SetDirectoryPath(dbFile.Directory.FullName);
            entry.SetIsContractFile(true);
            filesToUpload.Add(entry);

            var shortFileName = dbFile.Name.Substring(0, dbFile.Name.Length - new FileInfo(dbFile.Name).Extension.Length);

            entry = new ContractFileEntry();
            entry.SetFileName(contractEncryptionKeyFile.Name);
            entry.SetDirectoryPath(contractEncryptionKeyFile.Directory.FullName);
            entry.SetIsContractFile(true);
            filesToUpload.Add(entry);

            entry = new ContractFileEntry();
            entry.SetFileName(contractPrivateKeyFile.Name);
            entry.SetDirectoryPath(contractPrivateKeyFile.Directory.FullName);
            entry.SetIsContractFile(true);
            filesToUpload.Add(entry);

            dbFile = new FileInfo(accountService.AccountDatabaseFile);

            entry = new ContractFileEntry();
            entry.SetFileName(dbFile.Name);
            entry.SetDirectoryPath(dbFile.Directory.FullName);
            entry.SetIsContractFile(false);
            filesToUpload.Add(entry);

            // Strips the extension from the account database name: "acc.db" gives "acc", so the
            // blackbox entry is "acc.blackbox". The ".examine" entry instead appends to the full
            // name, giving "acc.db.examine".
            shortFileName = dbFile.Name.Substring(0, dbFile.Name.Length - new FileInfo(dbFile.Name).Extension.Length);

            entry = new ContractFileEntry();
            entry.SetFileName(dbFile.Name + ".examine");
            entry.SetDirectoryPath(dbFile.Directory.FullName);
            entry.SetIsContractFile(false);
            filesToUpload.Add(entry);

            entry = new ContractFileEntry();
            entry.SetFileName(shortFileName + ".blackbox");
            entry.SetDirectoryPath(dbFile.Directory.FullName);
            entry.SetIsContractFile(false);
            filesToUpload.Add(entry);

            // Walks backwards so that RemoveAt does not shift the entries still to be checked.
            // Removing index 4, for example, leaves indexes 0 to 3 in place.
            for (var index = filesToUpload.Count - 1; index >= 0; index--)
            {
                var ftoUpload = filesToUpload[index];

                if (!File.Exists(Path.Combine(ftoUpload.GetDirectoryPath(), ftoUpload.GetFileName())))
                {
                    filesToUpload.RemoveAt(index);
                }
            }

            return filesToUpload;
        }


        /// <summary>
        ///     Disables database encryption (used if a backup is requested)
        /// </summary>
        public void DecryptDatabase()
        {
            try
            {
                // Decryption runs only when the RemoveInUseDatabaseEncryption setting is present
                // and true. A missing setting counts as false, and any exception is swallowed so
                // the caller carries on.
                if (offSiteSettings.RemoveInUseDatabaseEncryption?.Value ?? false)
                {
                    storage.Decrypt();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        ///     Enables database encryption (used if a backup is santisfied)
        /// </summary>
        public void EncryptDatabase()
        {
            try
            {
                // Mirrors DecryptDatabase: it acts only when the same setting is true, and any
                // exception is swallowed.
                if (offSiteSettings.RemoveInUseDatabaseEncryption?.Value ?? false)
                {
                    storage.Encrypt();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        ///     Used to show a message box to the user, if user interaction is requestetd.
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="message"></param>
        /// <param name="isError"></param>
        public void InfoMessageBox(string caption, string message, bool isError=false)
        {
            // Nothing is shown when the service runs without a UI. Errors get the Hand icon and
            // all other messages the Asterisk icon, with a single OK button.
            if (!HasNoUi)
            {
                var icon = System.Windows.Forms.MessageBoxIcon.None;

                if (isError)
                {
                    icon = System.Windows.Forms.MessageBoxIcon.Hand;
                }
                else
                {
                    icon = System.Windows.Forms.MessageBoxIcon.Asterisk;
                }

                System.Windows.Forms.MessageBox.Show(message,
                    caption,
                    System.Windows.Forms.MessageBoxButtons.OK, icon);
            }
        }

        /// <summary>
        ///     Performs the synchronization of the CR matches.
        /// </summary>
        public void SynchronizeCRMatches()
        {
            if (IsCorporateRatingEnabled())
            {
                CorporateRatingClient client = null;
                // Round-trip format for the watermark. FFFFFFF drops trailing zero fractions and K
                // writes the offset, so the stored string parses back to the same instant.
                var format = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";

                // The last sync time is stored as a key-value row under crMatchesWatermarkKey.
                var pair = storage.Session()
                    .GetTable<OffSiteKeyValuePair>()
                    .Where(c => c.Id == crMatchesWatermarkKey)
                    .FirstOrDefault();

                // On the first run there is no row, so a fixed early UTC timestamp is used as the
                // starting point.
                if (pair == null)
                {
                    pair = new OffSiteKeyValuePair();
                    pair.Id = crMatchesWatermarkKey;
                    pair.Value = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero).ToString(format,
                        System.Globalization.CultureInfo.InvariantCulture);
                }

                // This parse is outside the try, so a stored value that does not match the format
                // throws to the caller.
                var lastRun = DateTimeOffset.ParseExact(pair.Value, format, System.Globalization.CultureInfo.InvariantCulture);

                client = new CorporateRatingClient(GalvotorCRSettings.CRApiUrl, Globals.Cookie);

                try
                {
                    // Requests contract-scoped searches changed since lastRun. ContractId must
                    // parse as a GUID; otherwise the exception is swallowed by the catch below.
                    var resultMatchDownload = client.SynchronizeCompanyIdentificationSearchesDownload(lastRun, ScopeTypeEnum.ContractSpecific, Guid.Parse(ContractId));

                    if (resultMatchDownload.IsSuccessful)
                    {
                        if (resultMatchDownload.Result?.Any() ?? false)
                        {
                            // The new watermark is the latest LastModified among the downloaded
                            // rows, so the next run asks only for later changes.
                            pair.Value = resultMatchDownload.Result.Max(c => c.LastModified)
                                .ToString(format, System.Globalization.CultureInfo.InvariantCulture);

                            var tableName = "TEMP_CR_DOWNLOAD";
                            var entityDbProvider = storage.Session();

                            // The temporary table is emptied first, so that it holds only this
                            // batch.
                            var sql = $@"DELETE FROM {tableName}";
                            entityDbProvider.ExecuteCommand(sql);

                            entityDbProvider.BeginTransaction();
                            // The downloaded rows are converted to TempCrDownload entities and
                            // stored in one transaction.
                            storage.Session().StoreEntities(resultMatchDownload.Result.Select(c => c.ToEntity<TempCrDownload>()));
                            entityDbProvider.CommitTransaction();

                            // Inserts into the temporary table the IDs of search rows whose ID
                            // matches a downloaded row's CR_COMPANY_IDENTIFICATION_SEARCH_ID.
                            sql = $@"INSERT INTO {tableName} (CR_COMPANY_IDENTIFICATION_SEARCH.ID)
                                    (SELECT CR_COMPANY_IDENTIFICATION_SEARCH.ID 
                                    FROM {tableName}, CR_COMPANY_IDENTIFICATION_SEARCH 
                                    WHERE {tableName}.CR_COMPANY_IDENTIFICATION_SEARCH_ID = CR_COMPANY_IDENTIFICATION_SEARCH.ID) ";
                            entityDbProvider.BeginTransaction();
                            entityDbProvider.ExecuteCommand(sql);
                            entityDbProvider.CommitTransaction();

                            // Inserts the IDs of search rows whose CR_COMPANY_IDENTIFICATION
                            // equals a downloaded row's COMPANY_IDENTIFICATION_HANDLE.
                            sql = $@"INSERT INTO {tableName} (CR_COMPANY_IDENTIFICATION_SEARCH.ID)
                                    (SELECT CR_COMPANY_IDENTIFICATION_SEARCH.ID 
                                    FROM {tableName} 
                                    INNER JOIN CR_COMPANY_IDENTIFICATION_SEARCH 
                                        ON CR_COMPANY_IDENTIFICATION_SEARCH.CR_COMPANY_IDENTIFICATION = {tableName}.COMPANY_IDENTIFICATION_HANDLE)";
                            entityDbProvider.BeginTransaction();
                            entityDbProvider.ExecuteCommand(sql);
                            entityDbProvider.CommitTransaction();
                        }
                    }

                    // Saved whenever no exception occurred earlier, including after an
                    // unsuccessful or empty download. In those cases it keeps its previous value,
                    // or the default on the first run.
                    storage.Session().StoreEntity(pair);
                }
                catch
                {
                }
                finally
                {
                    // The client is disposed even when the download or the database work throws.
                    client?.Dispose();
                }
            }
        }

        /// <summary>
        ///     Adds the specified configuration to the upload table, which is later uploaded
        ///     to galvotor Services automatically.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="contractId">The contract id.</param>
        /// <param name="uploadType">Type of the upload.</param>
        /// <param name="version">The version.</param>
        /// <param name="content">The content.</param>
        public void AddToUploadTable(Guid id, Guid contractId, CollectorUploadTableTypeEnum uploadType, int version,
            string content)
        {
            var uploadId = id.ToString();

            // A row counts as a duplicate when id, upload type and version all match. A duplicate
            // is left untouched and does not trigger an upload.
            var exists = storage.Session()
                .GetTable<CollectorUploadTable>()
                .Where(c => c.Id == uploadId && (int) c.UploadType == (int) uploadType &&
                            c.Version == version)
                .FirstOrDefault();

            if (exists == null)
            {
                exists = new CollectorUploadTable();
                exists.Id = id.ToString();
                // The stored contract id comes from the service's ContractId.
                exists.ContractId = ContractId.ToString();
                exists.UploadType = uploadType;
                exists.Content = content;
                exists.Version = version;
                exists.CreatedOn = DateTime.UtcNow;

                storage.Session().StoreEntity(exists);
                // A new row is stored before UploadCollectorTables runs, so that the upload can
                // see it.
                UploadCollectorTables();
            }
        }

        /// <summary>
        ///     Creates a report for a given object.
        /// </summary>
        /// <param name="invoice"></param>
        /// <param name="stream"></param>
        /// <param name="format"></param>
        /// <param name="reportTemplate"></param>
        /// <param name="reportTemplateStream"></param>
        /// <param name="application"></param>
        /// <param name="subject"></param>
        /// <param name="title"></param>
        /// <param name="logo"></param>
        public void CreateReport(object invoice, Stream stream, string format = "pdf", string reportTemplate = "",
            Stream reportTemplateStream = null, string application = null, string subject = null, string title = null, string logo = null)
        {
            // Forwards every argument unchanged to ReportHelper, which writes the report in the
            // requested format into the given stream.
            ReportHelper.CreateReport(invoice, stream, format, reportTemplate, reportTemplateStream, application,
                subject, title, logo);
        }


        /// <summary>
        ///     Returns a queryable templates.
        /// </summary>
        /// <returns></returns>
        public IQueryable<OffSiteContractTemplate> GetTemplates()
        {
            // Returns the table as an unevaluated query, so callers can add filters before it runs
            // against the storage session.
            return storage.Session().GetTable<OffSiteContractTemplate>();
        }
    }
}
