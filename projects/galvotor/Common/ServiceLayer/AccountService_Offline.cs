/*
 * Keeps an account's offline contract, product and schedule data in local storage tables, and
 * manages a time-limited unlock of settings. Contract configs are read by pairing each contract
 * product with the product version that matches the contract's version. Saves stamp LocalTimeStamp
 * with UTC time and upsert; product configs are then synched per contract inside an
 * AccountDatabase transaction when the user is online. Schedules are rewritten by soft-deleting
 * their tasks and triggers (IsDeleted) and reinserting the incoming ones. The unlock state lives
 * in lastAccessTime as an expiry, and AreSettingsUnLocked raises SettingsLockChanged when its
 * answer differs from the last one it reported.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.OffSiteEnvironment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Common.ServiceLayer
{
    public partial class AccountService : BaseService, IAccountService, ISettingsLockService
    {
        #region OfflineContractConfig

        /// <summary>
        /// Finds the contract by id with FirstOrDefault, then loads its product configs using that
        /// stored contract's Version.
        /// </summary>
        public OfflineContractConfig GetOfflineContractConfigByContractId(string contractId)
        {
            var encryptedContract = new OfflineContractConfig
            {
                Contract = storage.Session().GetTable<OfflineContract>().Where(c => c.Id == contractId).FirstOrDefault(),
            };

            // The Version read here decides which OfflineProductVersion row each product is paired
            // with.
            encryptedContract.ContractProductConfigs = LoadOfflineContractProductConfigs(contractId, encryptedContract.Contract.Version);
            return encryptedContract;
        }

        /// <summary>
        /// Builds one config per product row whose ContractId matches, pairing it with the version
        /// row matching both ProductId and contractVersion. For example, with contract version 3
        /// and product P, the row (P, 3) is attached. If no version matches, OfflineProductVersion
        /// is null. No products gives an empty list.
        /// </summary>
        private List<OfflineContractProductConfig> LoadOfflineContractProductConfigs(string contractId, long contractVersion)
        {
            List<OfflineContractProductConfig> config = new List<OfflineContractProductConfig>();

            // The version table is queried again for each product, so there is one lookup per
            // product.
            foreach (var product in storage.Session().GetTable<OfflineContractProduct>().Where(p => p.ContractId == contractId))
            {
                config.Add(new OfflineContractProductConfig
                {
                    OfflineContractProduct = product,
                    OfflineProductVersion = storage.Session().GetTable<OfflineProductVersion>().Where(v => v.ProductId == product.ProductId && v.Version == contractVersion).FirstOrDefault()
                });
            }
            return config;
        }

        /// <summary>
        /// Stores the passed authenticationService in the field, so later code reading the field
        /// sees this instance. A null source does nothing.
        /// </summary>
        public void SaveOfflineContractProductConfig(List<OfflineContractProductConfig> source, IAuthenticationService authenticationService)
        {
            this.authenticationService = authenticationService;
            //save changes first
            if (source != null)
            {
                foreach (var product in source)
                {
                    // The timestamp is set before the upsert so the stored row carries the time of
                    // the local change.
                    product.OfflineContractProduct.LocalTimeStamp = DateTime.UtcNow;
                    storage.Session().GetTable<OfflineContractProduct>().InsertOrUpdate(product.OfflineContractProduct);
                }

                //then synch if online
                if (source.Count() >= 0 && authenticationService.LoggedOnStatus == LoggedOnStatusEnum.Online)
                {
                    // The transaction is opened on AccountDatabase, not storage, and only after
                    // the local upserts above have run.
                    AccountDatabase.Session().BeginTransaction();
                    // Tells the finally block whether the catch already rolled back, so commit and
                    // rollback are never both called.
                    bool rolledBack = false;
                    try
                    {
                        // Each contract is synched once, even if several configs in the list share
                        // it.
                        foreach (var contractId in source.Select(p => p.OfflineContractProduct.ContractId).Distinct())
                        {
                            SynchOfflineContractProductTables(contractId);
                        }
                    }
                    catch
                    {
                        // Rolls back the synch work done in this transaction, including contracts
                        // synched before the one that failed.
                        AccountDatabase.Session().RollBackTransaction();
                        rolledBack = true;
                    }
                    finally
                    {
                        // Runs after the catch too; the commit is skipped when a synch failed
                        // and the transaction was rolled back.
                        if (!rolledBack)
                            AccountDatabase.Session().CommitTransaction();
                    }
                }
            }
        }

        /// <summary>
        /// A schedule that is not Complete is upserted and its tasks and triggers are replaced. A
        /// Complete one is soft-deleted along with its executions. A null source is a no-op.
        /// </summary>
        public void SaveOfflineSchedules(List<OfflineSchedule> source)
        {
            if (source != null)
            {
                foreach (var schedule in source)
                {
                    if (schedule.OfflineScheduleStatus != OfflineScheduleStatusEnum.Complete)
                    {
                        schedule.LocalTimeStamp = DateTime.UtcNow;
                        storage.Session().GetTable<OfflineSchedule>().InsertOrUpdate(schedule);

                        // Existing active tasks are marked deleted first, so any task missing from
                        // the incoming list stays deleted. Tasks that are present are written back
                        // by the upsert below.
                        DeleteOfflineScheduleTasks(schedule);

                        // With a null task list, the schedule is left with no active tasks after
                        // the delete above.
                        if (schedule.OfflineScheduledTasks != null)
                        {
                            foreach (var task in schedule.OfflineScheduledTasks)
                            {

                                task.LocalTimeStamp = DateTime.UtcNow;
                                storage.Session().GetTable<OfflineScheduleTask>().InsertOrUpdate(task);
                            }
                        }

                        // Triggers follow the same delete-then-reinsert pattern as tasks.
                        DeleteOfflineScheduleTriggers(schedule);

                        if (schedule.OfflineScheduledTriggers != null)
                        {
                            foreach (var trigger in schedule.OfflineScheduledTriggers)
                            {
                                trigger.LocalTimeStamp = DateTime.UtcNow;
                                storage.Session().GetTable<OfflineScheduleTrigger>().InsertOrUpdate(trigger);
                            }
                        }

                        // Runs last, after the schedule, its tasks and its triggers have been
                        // written.
                        CreateAndPersistNextScheduledExecutionForSchedule(schedule);
                    }
                    else
                    {
                        //Complete; remove OfflineSchedule and OfflineScheduleExecutions
                        DeleteOfflineSchedule(schedule);
                    }
                }
            }
        }

        #endregion

        #region Schedule login/security 

        /// <summary>
        /// Subscribers are kept in accountChangedHandler, which AreSettingsUnLocked invokes when
        /// the lock state changes.
        /// </summary>
        public event EventHandler SettingsLockChanged
        {
            add { accountChangedHandler += value; }
            remove { accountChangedHandler -= value; }
        }

        /// <summary>
        /// Unlocked while lastAccessTime is in the future; an expiry that has passed is cleared to
        /// null. For example, with expiry at 10:30 and a read at 10:31, the value is cleared and
        /// false is returned. In debug builds without RequireSettingsUnlock the result is always
        /// true.
        /// </summary>
        public bool AreSettingsUnLocked
        {
            get
            {
                bool result = false;
                if (lastAccessTime.HasValue)
                {
                    if (lastAccessTime < DateTimeOffset.UtcNow)
                    {
                        lastAccessTime = null;
                    }
                    else
                    {
                        result = true;
                    }
                }

                if (!result && GalvotorSettings.IsDebug && !GalvotorSettings.RequireSettingsUnlock)
                {
                    result = true;
                }

                // isInitialised holds the last reported result, so the event fires only on a
                // change, such as true to false after expiry. The change is noticed only when this
                // getter is read.
                if (isInitialised != result)
                {
                    if (accountChangedHandler != null)
                        accountChangedHandler(this, new EventArgs());
                    isInitialised = result;
                }

                return result;
            }
        }

        /// <summary>
        /// The argument is a duration added to the current time; null locks immediately. For
        /// example, 30 minutes requested at 10:00 gives an expiry of 10:30.
        /// </summary>
        private void SetSettingsUnlockExpiry(TimeSpan? minutes)
        {
            if (minutes.HasValue)
                lastAccessTime = DateTimeOffset.UtcNow.Add(minutes.Value);
            else
                lastAccessTime = null;
        }

        /// <summary>
        /// Checks in this order: the debug bypass, then the server if SystemClient exists and
        /// reports online, else the offline branch. The expiry stored on the way determines what
        /// AreSettingsUnLocked returns afterwards.
        /// </summary>
        public SettingsUnlockRequestStateEnum RequestSettingsUnlock(IAuthenticationService authenticationService)
        {
            this.authenticationService = authenticationService;
            var requestResult = SettingsUnlockRequestStateEnum.Locked;
            if (GalvotorSettings.IsDebug && !GalvotorSettings.RequireSettingsUnlock)
            {
                SetSettingsUnlockExpiry(new TimeSpan(0, 30, 0));
                requestResult = SettingsUnlockRequestStateEnum.GrantedLocally;
            }
            else if (_ServiceContext.SystemClient != null && _ServiceContext.SystemClient.IsServiceOnline(false))
            {
                //online
                var connectionResult = _ServiceContext.SystemClient.RequestSettingsUnlockForAccount(AccountId, authenticationService.UserId);
                // A null or unsuccessful response locks and clears any existing expiry.
                if (connectionResult != null && connectionResult.IsSuccessful)
                {
                    // The server's Result is the unlock duration; a null duration means the unlock
                    // was denied.
                    if (connectionResult.Result.HasValue)
                    {
                        requestResult = SettingsUnlockRequestStateEnum.Granted;
                        SetSettingsUnlockExpiry(connectionResult.Result);
                    }
                    else
                    {
                        requestResult = SettingsUnlockRequestStateEnum.Locked;
                        lastAccessTime = null;
                    }
                }
                else
                {
                    requestResult = SettingsUnlockRequestStateEnum.Locked;
                    lastAccessTime = null;
                }
            }
            else
            {
                // In Production the result stays OffLine and lastAccessTime is left unchanged, so
                // an earlier unlock keeps running until it expires. Other branches get a local
                // 30-minute grant.
                requestResult = SettingsUnlockRequestStateEnum.OffLine;
                //off line
                if (GalvotorSettings.Branch != EnvironmentEnum.Production)
                {
                    //give noobs 30 minutes for testing (most services are offline in dev as well)
                    SetSettingsUnlockExpiry(new TimeSpan(0, 30, 0));
                    requestResult = SettingsUnlockRequestStateEnum.GrantedLocally;
                }
            }

            // Reading the property here raises SettingsLockChanged if the new expiry changed the
            // lock state.
            var currentResult = AreSettingsUnLocked;

            return requestResult;
        }

        /// <summary>
        /// Soft-deletes the executions, tasks and triggers, then marks the schedule IsDeleted with
        /// a fresh timestamp. No rows are physically removed.
        /// </summary>
        private void DeleteOfflineSchedule(OfflineSchedule schedule)
        {
            DeleteOfflineScheduleExecutions(schedule);
            DeleteOfflineScheduleTasks(schedule);
            DeleteOfflineScheduleTriggers(schedule);

            //also delete schedule
            schedule.LocalTimeStamp = DateTime.UtcNow;
            schedule.IsDeleted = true;
            storage.Session().GetTable<OfflineSchedule>().Update(schedule);
        }

        private void DeleteOfflineScheduleExecutions(OfflineSchedule offlineSchedule)
        {
            // ToList materialises the query before the updates run. Only rows not already deleted
            // are touched, so repeated calls do not restamp them.
            foreach (var execution in storage.Session().GetTable<OfflineScheduleExecution>().Where(e => e.ScheduleId == offlineSchedule.Id && e.IsDeleted == false).ToList())
            {
                execution.LocalTimeStamp = DateTime.UtcNow;
                execution.IsDeleted = true;
                storage.Session().GetTable<OfflineScheduleExecution>().Update(execution);
            }
        }

        private void DeleteOfflineScheduleTasks(OfflineSchedule offlineSchedule)
        {
            // Also called from SaveOfflineSchedules before tasks are reinserted.
            foreach (var offlineScheduleTask in storage.Session().GetTable<OfflineScheduleTask>().Where(t => t.ScheduleId == offlineSchedule.Id && t.IsDeleted == false).ToList())
            {
                offlineScheduleTask.LocalTimeStamp = DateTime.UtcNow;
                offlineScheduleTask.IsDeleted = true;
                storage.Session().GetTable<OfflineScheduleTask>().Update(offlineScheduleTask);
            }
        }

        private void DeleteOfflineScheduleTriggers(OfflineSchedule offlineSchedule)
        {
            // Also called from SaveOfflineSchedules before triggers are reinserted.
            foreach (var trigger in storage.Session().GetTable<OfflineScheduleTrigger>().Where(t => t.ScheduleId == offlineSchedule.Id && t.IsDeleted == false).ToList())
            {
                trigger.LocalTimeStamp = DateTime.UtcNow;
                trigger.IsDeleted = true;
                storage.Session().GetTable<OfflineScheduleTrigger>().Update(trigger);
            }
        }

        #endregion


        #region select account

        /// <summary>
        /// Passes currentSessionId through. The defaults are sessionMode Online and stayOffline
        /// false.
        /// </summary>
        public bool SelectAccount(string accountId, string accountDatabasePath, IAuthenticationService authenticationService, string currentSessionId,
            bool updateAccount = true, Func<bool> CreateAccountDatabaseDelegate = null, SessionModeEnum sessionMode = SessionModeEnum.Online, bool stayOffline = false)
        {
            return OpenAccountSession(accountId, accountDatabasePath, authenticationService, currentSessionId, sessionMode, updateAccount, CreateAccountDatabaseDelegate, stayOffline);
        }

        /// <summary>
        /// Requires sessionMode, passes a null session id, and defaults stayOffline to true.
        /// </summary>
        public bool SelectAccount(string accountId, string accountDatabasePath, IAuthenticationService authenticationService, SessionModeEnum sessionMode, bool updateAccount = true, Func<bool> CreateAccountDatabaseDelegate = null,
            bool stayOffline = true)
        {
            return OpenAccountSession(accountId, accountDatabasePath, authenticationService, null, sessionMode, updateAccount, CreateAccountDatabaseDelegate, stayOffline);
        }

        #endregion

    }
}
