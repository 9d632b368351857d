/*
 * Opens a session on an account's local database: the previous session is closed, the database
 * opened and its id repaired if it cannot be read, and this session registered, with a lock file
 * held unless it is a slave session. It then waits while another user's session is active and
 * upgrades the schema. When online and allowed, it synchronizes the account and, if no other
 * session is active, the contracts, roles, users and companies, inside one transaction tracked by
 * a synchronization session action. Last, it checks that the logged-in user exists in the account
 * database. The same class part also builds the ORM type container lazily and reads the current
 * account row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Helpers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Logging;
using galvotor.Library.BaseObjects;
using galvotor.Library.Orm;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language;
using galvotor.Library.ProductUpdater;
using galvotor.Library.UI.Style;
using galvotor.Storage;
using Newtonsoft.Json;

namespace galvotor.Common.ServiceLayer
{
    using OfflineAccount = galvotor.Common.Objects.Account.OfflineAccount;

    public partial class AccountService : BaseService, IIoC, IAccountService, IDisposable, ISettingsLockService
    {
        /// <summary>
        /// Returns true on every normal exit. If the logged-in user still cannot be validated after
        /// a second role and user sync, it closes the session and the database and throws instead
        /// of returning false.
        /// </summary>
        private bool OpenAccountSession(string accountId, string databasePath, IAuthenticationService iAuthenticationService,
                string currentSessionId, SessionModeEnum sessionMode, bool updateAccount, Func<bool> createAccountDatabaseDelegate, bool stayOffline)
        {
            // Stored first because the database id check further down reads
            // this.authenticationService rather than the parameter.
            this.authenticationService = iAuthenticationService;

            lastAccessTime = null;
            //Close current session if not already has happened
            SessionHelper.CloseSession(storage, ref offlineSession, ref isSlaveSession, ref softwareLockFile, ref softwareLockFilePath, ref databaseLockFile, ref databaseLockFilePath, databasePath);
            // The log line below reads AccountId and AccountDatabasePath after this call.
            OpenAccountDatabase(accountId, databasePath);

            Logger.Instance.Info($@"Opened database on path ({AccountId}): {AccountDatabasePath}");

            ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(x => x.ManageProgressCheckingAndUpdatingDatabase, languageCode));
            ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(x => x.ManageProgressUpdatingAccount, languageCode));

            //Verify database can be opened by users in local account
            if (!IsDatabaseReadable())
            {
                // FirstOrDefault gives null when the user's config has no entry for accountId, and
                // that null is passed on to PromoteDatabaseIdToActual.
                var accountDatabase = UserConfigFileManager.GetUserConfigById(iAuthenticationService.UserId).Accounts
                    .Where(x => x.AccountId == accountId).FirstOrDefault();
                ExecuteResetStatement();
                PromoteDatabaseIdToActual(accountDatabase, _ServiceContext.SystemClient, iAuthenticationService);
            }

            // CreateSession fills isSlaveSession and the lock file paths through ref, and the lock
            // block below depends on both.
            SessionHelper.CreateSession(ref offlineSession, 
                currentSessionId, sessionMode, iAuthenticationService, databasePath, ref isSlaveSession, storage, ref databaseLockFilePath, ref softwareLockFilePath, ref softwareLockFile);

            #region Create Lock if not readonly

            // A slave session creates no lock file; only a session of its own holds the lock
            // stream on databaseLockFilePath. The lock on its first byte is what other processes see
            // (FileStreamHandler.IsFileLocked); under Mono the open stream alone keeps none out.
            if (!isSlaveSession) //create lock
            {
                // FileMode.Create creates the file or truncates an existing one before the first
                // byte is locked.
                databaseLockFile = new FileStream(databaseLockFilePath, FileMode.Create, FileAccess.ReadWrite);
                databaseLockFile.Lock(0, 1);
            }

            #endregion

            #region Check for other sessions

            // The loop state: sessions keeps the result of the last pass, and userName is the user
            // reported by the last pass.
            var sessions = new Dictionary<string, string>();
            var firstTime = true;
            string userName = null;
            do
            {
                // The first pass runs without waiting. Each later pass shows the waiting user's
                // name and sleeps one second before it checks again.
                if (!firstTime)
                {
                    ManageProgress.SetCurrentAction(string.Format(LanguageManager.GetTranslatedItem<LanguageItems>(x => x.ManageProgressWaitingOnUser, languageCode), userName));
                    Thread.Sleep(1000);
                }

                try
                {
                    // The own session is saved before the query, so other processes that run the
                    // same check can see it.
                    SessionHelper.SaveSession(ref offlineSession, storage);
                    sessions = SessionHelper.GetOtherActiveSessions(storage, offlineSession, accountDatabasePath, out userName);
                    firstTime = false;
                }
                catch
                {
                    // A failure is taken as an outdated schema. The schema is upgraded with no
                    // known sessions and both steps are retried; a second failure leaves the
                    // method.
                    this.UpgradeDatabaseSchema(new Dictionary<string, string>());
                    SessionHelper.SaveSession(ref offlineSession, storage);
                    sessions = SessionHelper.GetOtherActiveSessions(storage, offlineSession, accountDatabasePath, out userName);
                }
            } while (userName != null);

            #endregion

            //Reload config
            OfflineUserConfigAccount currentOfflineUserConfigAccount = UserConfigFileManager.GetUserConfigById(iAuthenticationService.UserId).Accounts
                .Where(x => x.AccountId == accountId).FirstOrDefault();

            // The entry is read again from the reloaded config. If its id does not match the
            // database, the id is promoted as at the readability check above.
            if(!IsValidDatabaseId(currentOfflineUserConfigAccount.DatabaseId, currentOfflineUserConfigAccount.AccountId, currentOfflineUserConfigAccount.AccountDatabasePath, this.authenticationService))
            {
                PromoteDatabaseIdToActual(currentOfflineUserConfigAccount, _ServiceContext.SystemClient, iAuthenticationService);
            }

            #region Add or Update Session

            // InsertOrUpdate writes the session row whether or not SaveSession already stored it.
            this.storage.Session().GetTable<OfflineSession>().InsertOrUpdate(this.offlineSession);

            #endregion

            #region Create Synchronization Session Action

            OfflineSessionAction synchronizationAction = null;
            // The action starts in the Waiting state and is closed after the sync block, whether
            // or not that block runs.
            try
            {
                synchronizationAction = SessionHelper.CreateSynchSessionAction(offlineSession, storage);
                synchronizationAction.ActionState = SessionActionStateEnum.Waiting;
            }
            catch
            {
                // As with the session check, a failure is followed by a schema upgrade, here with
                // the sessions found above, and one retry.
                this.UpgradeDatabaseSchema(sessions);
                synchronizationAction = SessionHelper.CreateSynchSessionAction(offlineSession, storage);
                synchronizationAction.ActionState = SessionActionStateEnum.Waiting;
            }

            #endregion

            #region Check Database Version

            // Runs on every open, not only after a failure. It gets the other active sessions so
            // the upgrade can take them into account.
            this.UpgradeDatabaseSchema(sessions);

            #endregion

            #region Check + Update Database

            // With stayOffline set or updateAccount false, no synchronization is done and the
            // action is only closed.
            if (!stayOffline && updateAccount)
            {
                #region Synchronize Own Actions

                var stor = storage.Session().GetTable<DBVersionWithOnlineCheck>();
                // This is the version row with the fixed DATABASE_VERSION_ID. It may be null, and
                // SynchOfflineAccount then skips the timestamp update.
                var lastCheck = stor.Where(x => x.Id == ORMConst.DATABASE_VERSION_ID).FirstOrDefault();
                try
                {
                    storage.Session().BeginTransaction();
                    try
                    {
                        if (!stayOffline && _ServiceContext.SystemClient.IsServiceOnline(false))
                        {
                            this.SynchOfflineAccount(lastCheck);
                        }
                    }
                    catch (Exception ex) //process own actions not possible
                    {
                        // The action is marked failed with the exception message. Only this step's
                        // changes are rolled back, and a new transaction lets the following step
                        // still run.
                        synchronizationAction.ActionState = SessionActionStateEnum.Error;
                        synchronizationAction.ActionStateDescription = ex.Message;
                        Logger.Instance.Error(@"Checking network actions failed.", ex);
                        this.storage.Session().RollBackTransaction();
                        this.storage.Session().BeginTransaction();
                    }

                    try
                    {
                        // The full contract, role, user and company sync runs only when no other
                        // session is active on this database, so it cannot change data under
                        // another user.
                        if (!stayOffline && _ServiceContext.SystemClient.IsServiceOnline(false) && sessions.Count == 0)
                        {
                            this.SynchOfflineContracts();
                            this.PurgeRemovedContracts();
                            this.SyncRoles();
                            this.SyncUserContractRoles();
                            this.SyncUsers();
                            this.SynchOfflineCompanies();
                        }
                    }
                    catch (Exception ex) //process own actions not possible
                    {
                        synchronizationAction.ActionState = SessionActionStateEnum.Error;
                        synchronizationAction.ActionStateDescription = ex.Message;
                        Logger.Instance.Error(@"Checking network actions failed.", ex);
                        this.storage.Session().RollBackTransaction();
                        this.storage.Session().BeginTransaction();
                    }

                    // Each inner catch rolls back and opens a new transaction, so this commit
                    // always ends an open transaction.
                    this.storage.Session().CommitTransaction();
                }
                catch (Exception ex)
                {
                    // Reached when opening, committing or re-opening a transaction throws. The
                    // action records the error and all uncommitted changes are rolled back.
                    synchronizationAction.ActionState = SessionActionStateEnum.Error;
                    synchronizationAction.ActionStateDescription = ex.Message;
                    Logger.Instance.Error(ex.Message, ex);
                    this.storage.Session().RollBackTransaction();
                }

                #endregion
            }

            #region Close Synchronization Action

            // Closed also when the sync was skipped, so that this live session does not keep a
            // Synching action that other sessions wait on.
            SessionHelper.CloseSynchSessionAction(ref synchronizationAction, storage);

            #endregion

            #endregion

            #region Update User IDs

            // Validates against the synchronized database. On failure, roles, users and contract
            // roles are synced once more in their own transaction before a second check.
            bool isUserValid =
                iAuthenticationService.ValidateLoggedInUserInAccountDatabase(this, AccountId);
            if (!isUserValid)
            {
                try
                {
                    this.storage.Session().BeginTransaction();
                    this.SyncRoles();
                    this.SyncUsers();
                    this.SyncUserContractRoles();
                    this.storage.Session().CommitTransaction();
                }
                catch
                {
                    // A failed retry sync is rolled back silently; the second validation below
                    // decides the outcome.
                    this.storage.Session().RollBackTransaction();
                }
                isUserValid =
                    iAuthenticationService.ValidateLoggedInUserInAccountDatabase(this, AccountId);
                if (!isUserValid)
                {
                    // The session and the database are closed before the throw, so a failed open
                    // leaves no lock file or open database behind.
                    SessionHelper.CloseSession(storage, ref offlineSession, ref isSlaveSession, ref softwareLockFile, ref softwareLockFilePath, ref databaseLockFile, ref databaseLockFilePath, databasePath);
                    CloseDatabase();
                    throw new Exception(@"Fehler");
                }
            }

            #endregion

            #region Return Results

            return isUserValid; 

            #endregion
        }

        #region IIoC Implementation

        /// <summary>
        /// Built lazily on first access by registering every type carrying EntityAttribute,
        /// including inherited ones, from the namespace of OfflineAccount in its assembly (the
        /// assembly holds the entities of the contract databases too).
        /// </summary>
        public OrmTypeInfoContainer OrmTypeInfoContainer
        {
            get
            {
                // The container is built once and then reused from ormTypeInfoCache.
                if (this.ormTypeInfoCache == null)
                {
                    this.ormTypeInfoCache = new OrmTypeInfoContainer();
                    var allTypes = typeof(OfflineAccount).Assembly.GetTypes();
                    foreach (var type in allTypes)
                    {
                        // The true argument also finds EntityAttribute when it is declared on a
                        // base class.
                        if (Attribute.GetCustomAttribute(type, typeof(EntityAttribute), true) == null)
                            continue;
                        // Namespaces are compared for equality, so types in sub-namespaces are
                        // skipped.
                        if (type.Namespace != typeof(OfflineAccount).Namespace)
                            continue;
                        this.ormTypeInfoCache.ForceRegisterOrmType(type);
                    }
                }
                return this.ormTypeInfoCache;
            }
        }

        #endregion

        public OfflineAccount GetCurrentAccount()
        {
            // Returns null while no database is open. Otherwise it returns the first account row,
            // or null if the table is empty.
            if (storage == null)
                return null;
            return storage.Session().GetTable<OfflineAccount>().FirstOrDefault();
        }

        /// <summary>
        /// The server is asked for changes to this account since the newest local change date, and
        /// .Result blocks until they arrive. The return value is the result of SynchOfflineTable.
        /// </summary>
        private bool SynchOfflineAccount(DBVersionWithOnlineCheck lastCheck)
        {
            var result = this.SynchOfflineTable<OfflineAccount>(
                _ServiceContext.SynchronizationClient
                    .GetAccountByAccountId(AccountId, this.GetLastChangeDate<OfflineAccount>()).Result, false);
            if (lastCheck != null)
            {
                // Stored in UTC and written back only when the version row exists, which records
                // when the account was last synchronized online.
                lastCheck.LastOnlineSync = DateTime.UtcNow;
                storage.Session().GetTable<DBVersionWithOnlineCheck>().InsertOrUpdate(lastCheck);
            }
            return result;
        }
    }
}
