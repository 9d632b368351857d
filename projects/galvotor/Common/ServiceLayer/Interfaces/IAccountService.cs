using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;
using galvotor.Common.WCFClients;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Linq;
using galvotor.Storage;
using System.Collections.Generic;
using galvotor.Common.Objects.Account.Enums;

namespace galvotor.Common.ServiceLayer.Interfaces
{
    using OfflineAccount = galvotor.Common.Objects.Account.OfflineAccount;

    /// <summary>
    /// Defines the <see cref="IAccountService" />
    /// </summary>
    public interface IAccountService : IIoC, IDisposable, ISettingsLockService
    {
        /// <summary>
        /// Takes the offline account together with the client and the authentication service, and
        /// reports through the bool whether the database id was promoted. Callers must check the
        /// result before relying on the new id.
        /// </summary>
        bool PromoteDatabaseIdToActual(OfflineUserConfigAccount offlineUserConfigAccount, SystemClient systemClient, IAuthenticationService authenticationService);

        /// <summary>
        /// This overload takes the authentication service explicitly. The parameterless
        /// RequestSettingsUnlock inherited from ISettingsLockService must still be implemented
        /// alongside it.
        /// </summary>
        SettingsUnlockRequestStateEnum RequestSettingsUnlock(IAuthenticationService authenticationService);


        /// <summary>
        /// This is read-only on the interface, so callers can use the container but never replace
        /// it through this contract.
        /// </summary>
        OrmTypeInfoContainer OrmTypeInfoContainer { get; }

        /// <summary>
        /// Gets or sets current account database
        /// </summary>
        IStorage AccountDatabase { get; set; }

        /// <summary>
        /// Gets or sets current account database file path.
        /// </summary>
        string AccountDatabaseFile { get; set; }

        /// <summary>
        /// Gets or sets the file path to the acounts
        /// </summary>
        string AccountDatabasePath { get; set; }

        /// <summary>
        /// Gets or sets current account id
        /// </summary>
        string AccountId { get; set; }

        /// <summary>
        /// Gets the <see cref="OfflineAccountConfig"/> for the offline account for a userId
        /// </summary>
        OfflineAccountConfig GetOfflineAccountConfigByUserId(string userId);

        /// <summary>
        /// Gets the offline <see cref="OfflineContractConfig"/> with the contractId.
        /// </summary>
        /// <param name="contractId"></param>
        /// <returns></returns>
        OfflineContractConfig GetOfflineContractConfigByContractId(string contractId);

        /// <summary>
        /// Returns all scheduled execution configs for a given user in a given account.
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="userId"></param>
        /// <param name="windowsUser"></param>
        /// <returns></returns>
        List<OfflineSchedule> GetScheduleConfigsForAccountAndUser(string accountId, string userId, string windowsUser);

        /// <summary>
        /// Returns true, if the path for an accountId is correct.
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        bool IsValidAccountPath(string accountId, string path);

        /// <summary>
        /// Checks if the databaseId returned by an account-server is valid in the offline account.
        /// </summary>
        /// <param name="databaseId"></param>
        /// <param name="accountId"></param>
        /// <param name="accountDatabasePath"></param>
        /// <param name="authenticationService"></param>
        /// <returns></returns>
        bool IsValidDatabaseId(string databaseId, string accountId, string accountDatabasePath, IAuthenticationService authenticationService);

        /// <summary>
        /// Selects an account, either online or offline mode, update account information sets current account id to accountId
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="updateAccount">default true</param>
        /// <param name="CreateAccountDatabaseDelegate"></param>
        /// <param name="sessionMode"></param>
        /// <returns></returns>
        bool SelectAccount(string accountId, string accountDatabasePath, IAuthenticationService authenticationService, string currentSessionId, bool updateAccount = true, Func<bool> CreateAccountDatabaseDelegate = null, SessionModeEnum sessionMode = SessionModeEnum.Default, bool stayOffline = false);

        /// <summary>
        /// Selects an account, either online or offline mode, update account information sets current account id to accountId
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="updateAccount">default true</param>
        /// <param name="CreateAccountDatabaseDelegate"></param>
        /// <param name="sessionMode"></param>
        /// <returns></returns>
        bool SelectAccount(string accountId, string accountDatabasePath, IAuthenticationService authenticationService, SessionModeEnum sessionMode, bool updateAccount = true, Func<bool> CreateAccountDatabaseDelegate = null, bool stayOffline = false);

        /// <summary>
        /// Save offlineContractProductConfig 
        /// </summary>
        void SaveOfflineContractProductConfig(List<OfflineContractProductConfig> source, IAuthenticationService authenticationService);

        /// <summary>
        /// Returns the account object for the current selection. AccountId is a separately settable
        /// string, so the two are kept in step only by the implementation.
        /// </summary>
        OfflineAccount GetCurrentAccount();

        /// <summary>
        /// Gets offlineTasks with a certain taskId
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        OfflineTask GetTaskForTaskId(string taskId);

        /// <summary>
        /// Gets or sets current session of a user
        /// </summary>
        OfflineSession CurrentSession { get; set; }

        // - SCHEDULING - //
        /// <summary>
        /// Saves or updates SchedulingConfig in the database
        /// </summary>
        /// <param name="offlineSchedule"></param>
        void SaveOfflineSchedules(List<OfflineSchedule> offlineSchedule);

        /// <summary>
        /// Returns the ScheduleExecuteObject of the ScheduleExecute corresponsing to the next execution timepoint.
        /// If no database entry exists, a new one is created, persisted and also later returned by this function,
        /// if:
        ///     A) the timepoint of next execution is equal to the LatestExecution memeber of the SchedulingConfig or
        ///     B) a waiver window is for the execution. 
        /// </summary>
        /// <param name="offlineSchedule"></param>
        /// <returns></returns>
        OfflineScheduleExecution GetNextScheduledExecutionForSchedule(OfflineSchedule offlineSchedule);

        /// <summary>
        /// Returns a list of ScheduleTasks that are due for execution by a scheduling execution.
        /// </summary>
        /// <param name="_scheduleConfig"></param>
        /// <param name="_scheduledExecution"></param>
        /// <returns></returns>
        List<OfflineScheduleTask> DetermineTasksToExecuteForSchedule(OfflineSchedule _scheduleConfig, OfflineScheduleExecution _scheduledExecution);


        /// <summary>
        /// Returns an IQueryable of all scheduleExecutions for a given schedule.
        /// </summary>
        /// <param name="schedule"></param>
        /// <returns></returns>
        IQueryable<OfflineScheduleExecution> GetAllScheduledExecutionsForSchedule(OfflineSchedule schedule);

        /// <summary>
        /// Creates and persists the next scheduledExecution for a config.
        /// </summary>
        /// <param name="offlineSchedule"></param>
        void CreateAndPersistNextScheduledExecutionForSchedule(OfflineSchedule offlineSchedule);

        /// <summary>
        /// Invalidates the existing execution for a scheduled execution.
        /// </summary>
        /// <param name="_scheduledExecution"></param>
        void InvalidateExistingExecutionForScheduledExecution(OfflineScheduleExecution _scheduledExecution);

        /// <summary>
        /// Updates the database status of a scheduled execution
        /// </summary>
        /// <param name="scheduleExecution"></param>
        void UpdateScheduledExecution(OfflineScheduleExecution scheduleExecution);

        /// <summary>
        /// The bool result lets callers tell whether the offline contract product tables for this
        /// contract were synchronised.
        /// </summary>
        bool SynchOfflineContractProductTables(string contractId);

        /// <summary>
        /// Needs the authentication service, so the software update for a contract depends on the
        /// current sign-in state held there.
        /// </summary>
        void UpdateSoftwareForContract(string contractId, IAuthenticationService authenticationService);

        /// <summary>
        /// Read-only on the interface.
        /// </summary>
        string UrlLicense { get; }

        /// <summary>
        /// Read-only on the interface.
        /// </summary>
        string UrlPrivacyPolicy { get; }

        /// <summary>
        /// Profile service with all schedule profiles
        /// </summary>
        Profile.IProfileService ScheduleProfileService { get; }

        /// <summary>
        /// Gets the tasks for a given contract
        /// </summary>
        IEnumerable<OfflineTask> GetOfflineTasks(string contractId);

        /// <summary>
        /// The flag is passed through unchanged; its effect is decided by the implementation.
        /// </summary>
        void CleanSoftware(bool _force);

        /// <summary>
        /// Takes no contract id, unlike the per-contract file getters below.
        /// </summary>
        string GetContractDatabasePath();

        /// <summary>
        /// The per-contract file getters below all key on the same contract id, so one id yields
        /// its database, key, status and private key files.
        /// </summary>
        string GetContractDbFile(string contractId);

        /// <summary>
        /// Same contract id key as the other per-contract file getters.
        /// </summary>
        string GetContractEncryptionKeyFile(string contractId);

        /// <summary>
        /// Same contract id key as the other per-contract file getters.
        /// </summary>
        string GetContractStatusFile(string contractId);

        /// <summary>
        /// Same contract id key as the other per-contract file getters.
        /// </summary>
        string GetContractPrivateKeyFile(string contractId);
    }

}
