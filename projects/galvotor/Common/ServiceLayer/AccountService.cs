/*
 * Manages one account's local SQLite database file: it finds the file from an account id and
 * folder, opens it through the storage layer, checks or registers the identity stored in its
 * DatabaseId row, and brings its schema up to date by running numbered migration scripts.
 * IsValidDatabaseId first checks the file with IsValidAccountPath, then opens it with
 * OpenAccountDatabase and reads the identity row. When the caller has no identity yet, it hands
 * over to PromoteDatabaseIdToActual, which reports the identity through the system client and
 * rewrites the user config file. The storage handle, AccountId and path properties are shared
 * state, set by OpenAccountDatabase and cleared by CloseDatabase. Every query here needs a
 * database to be opened first.
 */
namespace galvotor.Common.ServiceLayer
{
    using galvotor.Common.Objects.Account;
    using galvotor.Common.Objects.Account.Collections;
    using galvotor.Common.Objects.Account.Enums;
    using galvotor.Common.Objects.Communication;
    using galvotor.Common.Objects.IoC;
    using galvotor.Common.Objects.Managers;
    using galvotor.Common.ServiceLayer.Base;
    using galvotor.Common.ServiceLayer.Interfaces;
    using galvotor.Common.ServiceLayer.Interfaces.Profile;
    using galvotor.Common.ServiceLayer.Profile;
    using galvotor.Common.WCFClients;
    using galvotor.Library.Orm.TypeInfo;
    using galvotor.Library.UI.Style.Helper;
    using galvotor.Storage;
    using galvotor.Storage.Sqlite;
    using IQToolkit;
    using IQToolkit.Data;
    using IQToolkit.Data.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;

    public partial class AccountService : BaseService, IIoC, IAccountService, IDisposable, ISettingsLockService
    {
        private FileStream softwareLockFile;
        private FileStream databaseLockFile;
        private IAuthenticationService authenticationService;
        private DateTimeOffset? lastAccessTime;
        private EventHandler accountChangedHandler;
        private bool isInitialised;
        private bool isSlaveSession;
        private OrmTypeInfoContainer ormTypeInfoCache;
        private string dataFolderPath;
        private string lastDatabaseId;

        /// <summary>
        /// Built once per instance when the object is constructed, so the new GUID is fixed for the
        /// lifetime of the service. The script creates the MetadataVersion and KeyValuePair tables
        /// if missing and inserts the DatabaseId row only when none exists. The text contains no
        /// braces, so string.Format returns the joined text unchanged.
        /// </summary>
        private string resetStatement = string.Format(string.Concat(new string[] { @"PRAGMA foreign_keys = off;BEGIN TRANSACTION;CREATE TABLE IF NOT EXISTS MetadataVersion (
                Id          INTEGER PRIMARY KEY AUTOINCREMENT,
                Identifier  TEXT NOT NULL,
                Guid        TEXT NOT NULL,
                Version     TEXT NOT NULL,
                UNIQUE(Identifier, Guid, Version)
                ON CONFLICT REPLACE
            );CREATE TABLE IF NOT EXISTS KeyValuePair (
                Id      TEXT    PRIMARY KEY
                                UNIQUE,
                Value   NVARCHAR
            );INSERT OR IGNORE INTO KeyValuePair (Id, Value) VALUES ('", AccountService.databaseIdKey, "', '", Guid.NewGuid().ToString(), "');COMMIT TRANSACTION;PRAGMA foreign_keys = on;" }));

        private string softwareLockFilePath = string.Empty;
        private string databaseLockFilePath = string.Empty;
        /// <summary>
        /// Read once when the instance is constructed; a later change to the global language code
        /// does not reach this field.
        /// </summary>
        private string languageCode = LanguageSetter.GlobalLanguageCode;
        private string companiesSyncKey = "CompaniesSync";

        public AccountService()
        {
            this.lastAccessTime = null;
        }

        /// <summary>
        /// Static initialisers run before any instance initialiser, so resetStatement above already
        /// sees this key although it is declared later.
        /// </summary>
        private static string databaseIdKey = "DatabaseId";

        private string accountDatabasePath;
        public string AccountDatabasePath
        {
            get { return this.accountDatabasePath; }
            set { this.accountDatabasePath = value; }
        }

        private string accountDatabaseFile;
        public string AccountDatabaseFile
        {
            get { return this.accountDatabaseFile; }
            set { this.accountDatabaseFile = value; }
        }

        private IStorage storage;
        public IStorage AccountDatabase
        {
            get { return this.storage; }
            set { this.storage = value; }
        }

        private IProfileService scheduleProfileService;
        public IProfileService ScheduleProfileService
        {
            // Created lazily on first access and then reused, with this service passed to the
            // provider as its data source.
            get
            {
                if (this.scheduleProfileService == null)
                {
                    OfflineProfileProvider offlineProfileProvider = new OfflineProfileProvider(this, ProfileContextTypeEnum.Schedule);
                    this.scheduleProfileService = new ProfileService(offlineProfileProvider);
                }

                return this.scheduleProfileService;
            }
        }

        /// <summary>
        /// Overwrites AccountId and both path properties and replaces the storage handle, so any
        /// later query reads the newly opened file.
        /// </summary>
        private void OpenAccountDatabase(string accountId, string path)
        {
            this.AccountId = accountId;
            this.AccountDatabasePath = path;
            // For accountId "42" and path "C:\data", this gives
            // "C:\data\Account_42.accountdatabase".
            this.AccountDatabaseFile = this.BuildDatabaseFilePath(this.AccountId.ToString(), path);
            this.storage = new Database(this.OrmTypeInfoContainer, this.AccountDatabaseFile, true);
        }

        /// <summary>
        /// Returns false for a null or empty folder without touching the disk; otherwise it reports
        /// whether the built account file exists.
        /// </summary>
        public bool IsValidAccountPath(string accountId, string path)
        {
            if (String.IsNullOrEmpty(path) == true)
            {
                return false;
            }

            return File.Exists(this.BuildDatabaseFilePath(accountId, path));
        }

        /// <summary>
        /// Returns true only when the stored identity equals a non-empty databaseId, or when an
        /// empty databaseId leads to a successful promotion or to any exception inside the try. A
        /// missing file, a missing identity row or a differing non-empty id gives false.
        /// </summary>
        public bool IsValidDatabaseId(string databaseId, string accountId, string accountDatabasePath, IAuthenticationService authenticationService)
        {
            // Kept in a field because the promotion below needs it for the user id.
            this.authenticationService = authenticationService;
            if (this.IsValidAccountPath(accountId, accountDatabasePath) == true)
            {
                // Opening has side effects: AccountId, the paths and storage now belong to this
                // account even if the method returns false.
                this.OpenAccountDatabase(accountId, accountDatabasePath);

                try
                {
                    // Reads the single KeyValuePair row whose key is the static DatabaseId key,
                    // the row written by resetStatement or by migration step 25.
                    OfflineKeyValuePair offlineKeyValuePair = this.storage.Session().GetTable<OfflineKeyValuePair>().Where(kvp => kvp.Id == AccountService.databaseIdKey).FirstOrDefault();
                    if (offlineKeyValuePair == null)
                    {
                        return false;
                    }

                    // An empty databaseId never counts as a match here, even if the stored value
                    // is also empty.
                    if (offlineKeyValuePair.Value == databaseId && String.IsNullOrEmpty(databaseId) == false)
                    {
                        return true;
                    }

                    // An empty databaseId means the user config has no identity for this account
                    // yet, so the stored one is copied into the config entry and promoted.
                    if (String.IsNullOrEmpty(databaseId) == true)
                    {
                        // If the user config has no entry for accountId, the next line throws, and
                        // the catch below turns that into true because databaseId is empty.
                        OfflineUserConfigAccount offlineUserConfigAccount = UserConfigFileManager.GetUserConfigById(authenticationService.UserId).Accounts.Where(a => a.AccountId == accountId).FirstOrDefault();
                        offlineUserConfigAccount.DatabaseIdPath = accountDatabasePath;
                        offlineUserConfigAccount.DatabaseId = offlineKeyValuePair.Value;

                        // Its result is returned as is; an exception it throws falls into the
                        // catch below.
                        return this.PromoteDatabaseIdToActual(offlineUserConfigAccount, this._ServiceContext.SystemClient, this.authenticationService);
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    // Any failure in the try lands here, including the exception
                    // PromoteDatabaseIdToActual throws. An empty databaseId gives true and a
                    // non-empty one gives false.
                    if (String.IsNullOrEmpty(databaseId) == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reports the file's stored identity to the system client and, once the client confirms
        /// the same GUID, writes it into the user config. Returns false when the file is missing or
        /// has no identity row, and throws when the client does not confirm.
        /// </summary>
        public bool PromoteDatabaseIdToActual(OfflineUserConfigAccount offlineUserConfigAccount, SystemClient systemClient, IAuthenticationService authenticationService)
        {
            // Uses AccountDatabasePath of the config entry, not its DatabaseIdPath.
            if (this.IsValidAccountPath(offlineUserConfigAccount.AccountId, offlineUserConfigAccount.AccountDatabasePath) == true)
            {
                this.OpenAccountDatabase(offlineUserConfigAccount.AccountId, offlineUserConfigAccount.AccountDatabasePath);
                // Reopens the file, so the state set by an earlier OpenAccountDatabase call is
                // replaced even when it is for the same account.
                OfflineKeyValuePair offlineKeyValuePair = this.storage.Session().GetTable<OfflineKeyValuePair>().Where(kvp => kvp.Id == AccountService.databaseIdKey).FirstOrDefault();
                if (offlineKeyValuePair != null)
                {
                    // The client receives the account id, the stored identity and the folder, and
                    // answers with a wrapper holding a nullable Guid.
                    CommunicationSynchronisationResultWrapper<Guid?> databaseIdWrapper = systemClient.SetDatabaseId(offlineUserConfigAccount.AccountId, offlineKeyValuePair.Value, offlineUserConfigAccount.AccountDatabasePath);
                    // Guid.Parse throws FormatException if the stored value is not a GUID. A null
                    // Result compares unequal to any parsed Guid, so it goes to the throw below.
                    if (databaseIdWrapper.IsSuccessful == true && databaseIdWrapper.Result == Guid.Parse(offlineKeyValuePair.Value))
                    {
                        offlineUserConfigAccount.DatabaseId = offlineKeyValuePair.Value;
                        OfflineUserConfig offlineUserConfig = UserConfigFileManager.GetUserConfigById(authenticationService.UserId);
                        // The entry with the same AccountId is removed and the passed object added
                        // in its place, so the saved config carries the passed object's identity
                        // and path whichever instance the loader returned.
                        offlineUserConfig.Accounts.Remove(offlineUserConfig.Accounts.Where(a => a.AccountId == offlineUserConfigAccount.AccountId).FirstOrDefault());
                        offlineUserConfig.Accounts.Add(offlineUserConfigAccount);
                        UserConfigFileManager.SaveUserConfig(offlineUserConfig);

                        return true;
                    }
                    else
                    {
                        // Reached when the call fails or the client returns a different identity.
                        // IsValidDatabaseId catches this and turns it into a boolean.
                        throw new Exception("Ungültige Filiale!");
                    }
                }
            }

            // Reached only when the file is missing or the identity row is absent.
            return false;
        }

        /// <summary>
        /// Every account file shares one folder pattern; only the id in the file name tells
        /// accounts apart.
        /// </summary>
        private string BuildDatabaseFilePath(string accountId, string path)
        {
            return Path.Combine(path, String.Format("Account_{0}.accountdatabase", accountId));
        }

        /// <summary>
        /// Returns true only if the DBVersion table can be read and yields at least one row. An
        /// empty table and any exception both give false.
        /// </summary>
        private bool IsDatabaseReadable()
        {
            try
            {
                using (IDataReader dataReader = this.storage.ReadTable("DBVersion", 1, 0))
                {
                    return dataReader.Read();
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Any exception from the script is discarded, so callers get no signal whether the tables
        /// or the identity row were created.
        /// </summary>
        private void ExecuteResetStatement()
        {
            try
            {
                this.storage.ExecuteNonQuery(this.resetStatement);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only drops the references. Until OpenAccountDatabase runs again, storage is null and
        /// every method that queries it throws NullReferenceException.
        /// </summary>
        public void CloseDatabase()
        {
            this.AccountId = null;
            this.AccountDatabasePath = null;
            this.AccountDatabaseFile = null;
            this.storage = null;
        }

        /// <summary>
        /// Runs the table sync, then every migration script from the stored version upward inside
        /// one transaction, and stores the new version. Non-empty migrationCheck entries, supplied
        /// by the caller, cancel an upgrade and are thrown as one message.
        /// </summary>
        private void UpgradeDatabaseSchema(Dictionary<string, string> migrationCheck)
        {
            // The account tables come from the entity classes: missing tables are created and
            // missing columns added, before the version row is read.
            foreach (OrmTypeInfo ormTypeInfo in this.OrmTypeInfoContainer.OrmTypeInfos.ToList())
            {
                // These calls run before BeginTransaction, so a later rollback does not undo table
                // or column changes made here.
                this.storage.CreateTable(ormTypeInfo, true);
            }

            // The account schema version is the DBVersion row with Id "Account".
            var dbVersion = storage.Session().GetTable<DBVersion>().Where(v => v.Id == "Account").FirstOrDefault();
            if (dbVersion == null)
            {
                // A database without a version row is treated as version 0 and gets every
                // migration step.
                dbVersion = new DBVersion();
                dbVersion.Id = "Account";
                dbVersion.Version = 0;
            }

            // Stays false until the version reaches a value with no case, which ends the loop.
            bool migration_dataFound = false;
            // Kept to tell afterwards whether any step ran.
            int lastVersion = dbVersion.Version;
            try
            {
                this.storage.Session().BeginTransaction();
                while (migration_dataFound == false)
                {
                    // Each case runs the script for its version and moves to the next, so steps
                    // run strictly in order. Stored version 36 runs steps 36 and 37 and ends at
                    // 38; any version of 38 or higher runs nothing.
                    switch (dbVersion.Version)
                    {
                        case 0:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration0);
                            dbVersion.Version++;
                            break;
                        case 1:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration1);
                            dbVersion.Version++;
                            break;
                        case 2:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration2);
                            dbVersion.Version++;
                            break;
                        case 3:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration3);
                            dbVersion.Version++;
                            break;
                        case 4:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration4);
                            dbVersion.Version++;
                            break;
                        case 5:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration5);
                            dbVersion.Version++;
                            break;
                        case 6:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration6);
                            dbVersion.Version++;
                            break;
                        case 7:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration7);
                            dbVersion.Version++;
                            break;
                        case 8:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration8);
                            dbVersion.Version++;
                            break;
                        case 9:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration9);
                            dbVersion.Version++;
                            break;
                        case 10:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration10);
                            dbVersion.Version++;
                            break;
                        case 11:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration11);
                            dbVersion.Version++;
                            break;
                        case 12:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration12);
                            dbVersion.Version++;
                            break;
                        case 13:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration13);
                            dbVersion.Version++;
                            break;
                        case 14:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration14);
                            dbVersion.Version++;
                            break;
                        case 15:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration15);
                            dbVersion.Version++;
                            break;
                        case 16:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration16);
                            dbVersion.Version++;
                            break;
                        case 17:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration17);
                            dbVersion.Version++;
                            break;
                        case 18:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration18);
                            dbVersion.Version++;
                            break;
                        case 19:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration19);
                            dbVersion.Version++;
                            break;
                        case 20:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration20);
                            dbVersion.Version++;
                            break;
                        case 21:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration21);
                            dbVersion.Version++;
                            break;
                        case 22:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration22);
                            dbVersion.Version++;
                            break;
                        case 23:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration23);
                            dbVersion.Version++;
                            break;
                        case 24:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration24);
                            dbVersion.Version++;
                            break;
                        case 25:
                            // This step creates the DatabaseId row for databases older than this
                            // version. Because of INSERT OR IGNORE, an identity already present is
                            // kept. It runs inside the transaction the migrations share.
                            string scriptString9 = string.Concat(new string[] { @"
                                INSERT OR IGNORE INTO KeyValuePair (Id, Value)
                                VALUES ('", AccountService.databaseIdKey, "', '", Guid.NewGuid().ToString(), @"');" });
                            // The GUID is made when this step runs, so each upgraded database gets
                            // its own identity under the same DatabaseId key.
                            this.storage.ExecuteNonQuery(scriptString9);
                            dbVersion.Version++;
                            break;
                        case 26:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration26);
                            dbVersion.Version++;
                            break;
                        case 27:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration27);
                            dbVersion.Version++;
                            break;
                        case 28:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration28);
                            dbVersion.Version++;
                            break;
                        case 29:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration29);
                            dbVersion.Version++;
                            break;
                        case 30:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration30);
                            dbVersion.Version++;
                            break;
                        case 31:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration31);
                            dbVersion.Version++;
                            break;
                        case 32:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration32);
                            dbVersion.Version++;
                            break;
                        case 33:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration33);
                            dbVersion.Version++;
                            break;
                        case 34:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration34);
                            dbVersion.Version++;
                            break;
                        case 35:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration35);
                            dbVersion.Version++;
                            break;
                        case 36:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration36);
                            dbVersion.Version++;
                            break;
                        case 37:
                            this.storage.ExecuteNonQuery(Scripts.DatabaseMigrations.AccountMigration37);
                            dbVersion.Version++;
                            break;

                        default:
                            // Ends the loop; the version is left at the first number without a
                            // script.
                            migration_dataFound = true;
                            break;
                    }
                }

                // The version row is written only when at least one step ran; otherwise the empty
                // transaction is rolled back and migrationCheck is not looked at.
                if (dbVersion.Version != lastVersion)
                {
                    //document versiom changed

                    //check if there is an error
                    if (migrationCheck.Count == 0)
                    {
                        //no error found -> document can be migrated
                        storage.Session().GetTable<DBVersion>().InsertOrUpdate(dbVersion);
                        this.storage.Session().CommitTransaction();
                    }
                    else
                    {
                        //error found -> document cannot be migrated -> throw new exception
                        this.storage.Session().RollBackTransaction();
                        // Joins every value with a CRLF after each, so entries "A" and "B" give
                        // "A\r\nB\r\n"; the keys are not included.
                        string aggregatedError = "";

                        foreach (KeyValuePair<string, string> kvp in migrationCheck)
                        {
                            aggregatedError = aggregatedError + kvp.Value + "\r\n";
                        }
                        throw new System.Exception(aggregatedError);
                    }
                }
                else
                {
                    //document version did not changed
                    this.storage.Session().RollBackTransaction();
                }
            }
            catch
            {
                //something went wrong -> rollback all changes
                this.storage.Session().RollBackTransaction();
                // The caller sees the original exception after the rollback, including the
                // aggregated one thrown above.
                throw;
            }
        }

        private OfflineSession offlineSession;
        public OfflineSession CurrentSession
        {
            get { return this.offlineSession; }
            set { this.offlineSession = value; }
        }

        private string accountIdentifier;
        public string AccountId
        {
            get { return this.accountIdentifier; }
            set { this.accountIdentifier = value; }
        }

        /// <summary>
        /// Builds a config from the open account database: its first account row and the contracts
        /// the user holds a role in.
        /// </summary>
        public OfflineAccountConfig GetOfflineAccountConfigByUserId(string userId)
        {
            OfflineAccountConfig offlineAccountConfig = new OfflineAccountConfig();
            // Null when the account table is empty.
            offlineAccountConfig.Account = this.storage.Session().GetTable<OfflineAccount>().FirstOrDefault();
            // Left as a query and not run here; it is only used inside the contract filter on the
            // next line.
            IQueryable<OfflineUserContractRole> roles = this.storage.Session().GetTable<OfflineUserContractRole>().Where(es => es.UserId == userId);
            // Keeps contracts with at least one role row for this user and contract id, so a user
            // without roles gets an empty list; a contract matched by several roles still appears
            // once.
            offlineAccountConfig.Contracts = this.storage.Session().GetTable<OfflineContract>().Where(e => roles.Any(r => r.ContractId == e.Id)).ToList();

            return offlineAccountConfig;
        }
    }
}
