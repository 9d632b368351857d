using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Helpers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.FileHandlers;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Orm;
using galvotor.Library.Orm.Interfaces;
using galvotor.Storage;
using IQToolkit;
using Newtonsoft.Json;

namespace galvotor.Common.ServiceLayer
{
    /// <summary>
    ///     implements the account service
    /// </summary>
    public partial class AccountService : BaseService, IIoC, IAccountService, IDisposable, ISettingsLockService
    {
        #region public methods

        /// <summary>
        ///     returns the path of the database
        /// </summary>
        /// <returns>the path of the database</returns>
        public string GetContractDatabasePath()
        {
            // Falls back to the local root folder when no account database path is set or it is
            // empty.
            var folder = AccountDatabasePath;
            if (string.IsNullOrEmpty(folder))
                folder = GalvotorFolders.LocalRootFolder.FullName;
            return Path.Combine(folder, @"contracts");
        }

        /// <summary>
        ///     returns the database file of the contract
        /// </summary>
        /// <param name="contractId">the contract id</param>
        /// <returns>the database file</returns>
        public string GetContractDbFile(string contractId)
        {
            // For contract id "42" this gives "contract_42.sqlite" inside the contracts folder;
            // the other contract files differ only in extension.
            var filename = $"contract_{contractId}.sqlite";
            return Path.Combine(GetContractDatabasePath(), filename);
        }

        /// <summary>
        ///     returns the encryption key file of the contract
        /// </summary>
        /// <param name="contractId">the contract id</param>
        /// <returns>the encryption key file</returns>
        public string GetContractEncryptionKeyFile(string contractId)
        {
            var filename = $"contract_{contractId}.aes";
            return Path.Combine(GetContractDatabasePath(), filename);
        }


        /// <summary>
        ///     returns the  status file
        /// </summary>
        /// <param name="contractId">the contract id</param>
        /// <returns>the status file</returns>
        public string GetContractStatusFile(string contractId)
        {
            var filename = $"contract_{contractId}.status";
            return Path.Combine(GetContractDatabasePath(), filename);
        }


        /// <summary>
        ///     returns the private key file
        /// </summary>
        /// <param name="contractId">the contract id</param>
        /// <returns>the private key file</returns>
        public string GetContractPrivateKeyFile(string contractId)
        {
            var filename = $"contract_{contractId}.privatekey";
            return Path.Combine(GetContractDatabasePath(), filename);
        }


        /// <summary>
        ///     returns the file names listed in the product version contents
        /// </summary>
        /// <returns>the file names</returns>
        private List<string> GetContentFileNames()
        {
            var fileNames = new List<string>();
            var contentList = storage.Session().GetTable<OfflineProductVersionContent>();

            foreach (var p in contentList)
            {
                // Each content row holds a JSON list of file hashes, and only the file names are
                // kept.
                var assemblies = JsonConvert.DeserializeObject<List<FileHash>>(p.ContentJson).Select(_ => _.FileName);
                foreach (var assembly in assemblies)
                {
                    // Keeps each file name once, even when several versions list it.
                    if (!fileNames.Any(_ => _ == assembly))
                        fileNames.Add(assembly);
                }
            }

            return fileNames;
        }

        /// <summary>
        ///     cleans the software and the logs
        /// </summary>
        /// <param name="_force">if true the cleanup runs regardless of the time of the last cleanup</param>
        public void CleanSoftware(bool _force)
        {
            // When the service is offline nothing is cleaned, including the logs, because the
            // versions needed to decide what to keep cannot be fetched.
            var serviceOnline = _ServiceContext.SystemClient.IsServiceOnline(false);
            if (!serviceOnline) return;

            if (!_force)
            {
                // A null time means no cleanup was recorded, so it runs. Otherwise it is skipped
                // while the last cleanup is less than five days old.
                if (UserConfigFileManager.LastCleanupTime != null &&
                    UserConfigFileManager.LastCleanupTime >= DateTimeOffset.UtcNow.Subtract(new TimeSpan(5, 0, 0, 0)))
                {
                    return;
                }
            }

            CleanupStaleData();
            CleanLogs();
        }

        /// <summary>
        ///     removes user folders, product versions and library files that are no longer used
        /// </summary>
        private void CleanupStaleData()
        {
            // Ids from the config file and from the non-deleted users in the account database are
            // both collected. Entries that are not valid GUIDs are skipped, and duplicates are
            // allowed.
            var allConfiguredUserIds = UserConfigFileManager.GetAllUserIdsInConfig();
            var userIdList = new List<Guid>();
            foreach (var configuredUserId in allConfiguredUserIds)
            {
                if (Guid.TryParse(configuredUserId, out var parsedUserId))
                    userIdList.Add(parsedUserId);
            }

            if (AccountDatabase != null)
            {
                var usersInDb = AccountDatabase.Session().GetTable<OfflineUser>()
                    .Where(_ => _.IsDeleted == false);
                foreach (var user in usersInDb.Select(_ => _.Id).Distinct())
                {
                    if (Guid.TryParse(user, out var parsedUserId))
                    {
                        userIdList.Add(parsedUserId);
                    }
                }
            }

            // With no known user ids there is nothing to ask the service about, so no data is
            // touched.
            if (!userIdList.Any()) return;

            try
            {
                var isDirty = false;
                var isLibDirty = false;

                var versions = _ServiceContext.SynchronizationClient
                    .GetAllContractVersionsBasedOnUserIds(userIdList);
                // A failed call or an empty result leaves everything on disk and in the database
                // unchanged.
                if (versions.IsSuccessful && versions.Result.Any())
                {
                    var userFolders = GalvotorFolders.LocalRootFolder
                        .GetDirectories("user_*", SearchOption.TopDirectoryOnly).ToList();
                    // Walks backwards so that removing an entry does not shift the entries not yet
                    // visited. Afterwards the list holds only folders whose name after the prefix
                    // parsed as a number and whose id is not in the returned versions; those are
                    // the folders deleted below.
                    for (var i = userFolders.Count() - 1; i >= 0; i--)
                    {
                        if (!long.TryParse(userFolders[i].Name.Substring("user_".Length), out var localUserId))
                        {
                            userFolders.Remove(userFolders[i]);
                            continue;
                        }

                        // A folder whose id appears in the returned versions is kept and marks the
                        // cleanup as dirty. Folders are only deleted when at least one folder
                        // matched, so an unmatched result deletes nothing.
                        if (!versions.Result.Any(_ => _ == localUserId)) continue;
                        isDirty = true;
                        userFolders.Remove(userFolders[i]);
                    }

                    if (isDirty)
                    {
                        foreach (var userFolder in userFolders)
                        {
                            try
                            {
                                // A folder that cannot be deleted is skipped so the rest of the
                                // cleanup still runs.
                                userFolder.Delete(true);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }


                    if (AccountDatabase != null)
                    {
                        var versionList =
                            AccountDatabase.Session().GetTable<OfflineProductVersion>().ToList();
                        // Walks backwards for the same reason as the folder loop. Versions of a
                        // contract version the portal returned are kept, and the rest stay in
                        // the list to be deleted, but only when at least one version matched.
                        for (var i = versionList.Count - 1; i >= 0; i--)
                        {
                            if (!versions.Result.Any(_ => _ == versionList[i].Version)) continue;
                            var ver = versionList[i];
                            isLibDirty = true;
                            versionList.Remove(ver);
                        }

                        if (isLibDirty)
                        {
                            foreach (var s in versionList)
                            {
                                // Content rows share the id of their version and are deleted
                                // before the versions themselves.
                                AccountDatabase.Session()
                                    .DeleteEntities(AccountDatabase.Session().GetTable<OfflineProductVersionContent>()
                                        .Where(_ => _.Id == s.Id));
                            }

                            AccountDatabase.Session().DeleteEntities(versionList);
                            var libraryDir = new DirectoryInfo(Path.Combine(AccountDatabasePath, @"lib"));
                            if (libraryDir.Exists)
                            {
                                // Reads the content names after the deletes, so files listed only
                                // by removed versions are no longer protected.
                                var libFiles = GetContentFileNames();

                                var libfilesInFileSystem = libraryDir.GetFiles("*", SearchOption.TopDirectoryOnly);
                                foreach (var lfi in libfilesInFileSystem)
                                {
                                    // Only files without an extension are treated as library
                                    // files; anything with an extension is left alone.
                                    if (lfi.Extension != string.Empty) continue;
                                    if (libFiles.Any(_ => _ == lfi.Name)) continue;
                                    lfi.Delete();
                                }
                            }
                        }
                    }

                    // The cleanup time is stored only when both folders and versions matched.
                    // Otherwise the next non-forced call runs the cleanup again instead of waiting
                    // five days.
                    if (isDirty && isLibDirty)
                    {
                        UserConfigFileManager.LastCleanupTime = DateTimeOffset.UtcNow;
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        ///     cleans the logs
        /// </summary>
        public void CleanLogs()
        {
            try
            {
                if (Directory.Exists(GalvotorFolders.LogFolder.FullName))
                {
                    var regex = new Regex(galvotor.Library.Logging.LogConstants.LogFileRegex);
                    // Files are old when their creation time is more than thirty days back. They
                    // must also match both the "*log*" pattern and the log name regex.
                    var cleanupBaseTime = DateTimeOffset.UtcNow.Subtract(new TimeSpan(30, 0, 0, 0));
                    var logFiles = GalvotorFolders.LogFolder.GetFiles("*log*", SearchOption.TopDirectoryOnly).Where(
                        _ => _.CreationTimeUtc < cleanupBaseTime);
                    foreach (var fi in logFiles)
                    {
                        if (regex.IsMatch(fi.Name))
                        {
                            try
                            {
                                // A file that cannot be deleted, for example one still open, is
                                // skipped without stopping the loop.
                                fi.Delete();
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        public void Dispose()
        {
            // Cleanup runs before the session is closed because it reads the account database
            // through that session.
            CleanLogs();
            // Not forced, so within five days of the last recorded cleanup only the logs are
            // cleaned.
            CleanSoftware(false);
            SessionHelper.CloseSession(storage, ref offlineSession, ref isSlaveSession, ref softwareLockFile, ref softwareLockFilePath, ref databaseLockFile, ref databaseLockFilePath, AccountDatabasePath);
        }

        /// <summary>
        /// requests to unlock the settings
        /// </summary>
        /// <returns>the status of the request</returns>
        public SettingsUnlockRequestStateEnum RequestSettingsUnlock() => RequestSettingsUnlock(authenticationService);

        /// <summary>
        /// Ends the unlock now; the property is then read only for its effect, raising
        /// SettingsLockChanged when the settings were unlocked.
        /// </summary>
        public void LockSettings()
        {
            SetSettingsUnlockExpiry(null);
            _ = AreSettingsUnLocked;
        }
        #endregion
    }
}
