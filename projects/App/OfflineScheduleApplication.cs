/*
 * Runs one offline start of the application for a given user and account. It logs in, validates
 * and selects the account database, then either starts one contract's product with a given
 * workflow or works through each of the account's schedules not marked disabled. Every product
 * start goes through UpdaterAndStarter, and the calling thread then polls a volatile flag until
 * the starter's close event clears it, so tasks run strictly one after another. Before each start
 * the account service is disposed and resolved again, and login and account selection are repeated
 * with isInitialLogin false. Schedule runs are persisted as executions that move from STARTED to
 * COMPLETED or FAILED, each with a JSON result and a report.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Managers;
using galvotor.Common.Objects.Scheduling;
using galvotor.Common.Profile.ProfileManagers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.BaseObjects;
using galvotor.Library.Converters;
using galvotor.Library.Logging;
using galvotor.Library.UI.Style.FormAppearance;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Application;
using galvotor.OffSite.ApplicationBase.Win;
using galvotor.OffSite.Objects.Scheduler.TaskDefinitions;
using galvotor.OffSite.Tools;
using IQToolkit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;

public sealed partial class OfflineScheduleApplication : ApplicationBase<ResolverClass>, IEventDispatcher
{
    private readonly SystemClient _systemClient = new SystemClient(true);
    /// <summary>
    /// Set by StartApplication before any other step reads it. Holds the user, account, contract
    /// and workflow ids that drive the run.
    /// </summary>
    private ApplicationStartObject _applicationStartObject;     
    private IAuthenticationService _authenticationService;
    private IAccountService _accountService;
    private string _selectedLanguage;
    /// <summary>
    /// True from just before a product start until the close event arrives.
    /// WaitForUpdaterAndStarter polls it, and volatile makes each poll read the current value.
    /// </summary>
    private volatile bool _isWaitingForUpdaterAndStarter;
    /// <summary>
    /// Set by the started dispatch and cleared by the next EventArgs dispatch, which then resets
    /// the progress elements once.
    /// </summary>
    private volatile bool _isUpdaterAndStarterIni;
    private volatile bool _isUpdaterAndStarter;
    private FormAppearanceParameters _formAppearanceParameters;

    public OfflineScheduleApplication()
    {
        this._authenticationService = Resolver.GetService<IAuthenticationService>();
        this._accountService = Resolver.GetService<IAccountService>();
    }

    /// <summary>
    /// Runs the whole login, selection and execution sequence before returning, so exceptions from
    /// it reach the caller.
    /// </summary>
    internal void StartApplication(ApplicationStartObject applicationStartObject)
    {
        this._applicationStartObject = applicationStartObject;
        this.StartInThread();      
    }

    /// <summary>
    /// Caches the configured language on first use. A null or empty cache makes the next call read
    /// OffSiteConfigurationProvider again, and StartInThread relies on this by clearing the cache.
    /// </summary>
    private string GetSelectedLanguage()
    {
        if (string.IsNullOrEmpty(this._selectedLanguage))
        {
            this._selectedLanguage = OffSiteConfigurationProvider.SelectedLanguage;
        }
        return this._selectedLanguage;
    }

    private void SetSelectedLanguage(string selectedLanguage)
    {
        this._selectedLanguage = selectedLanguage;
    }

    public bool IsUpdaterAndStarter
    {
        get { return this._isUpdaterAndStarter; }
    }

    public FormAppearanceParameters GetAppearanceParameters()
    {
        return this._formAppearanceParameters;
    }

    public FormAppearanceParameters GetFormAppearanceParameters()
    {
        return this.GetAppearanceParameters();
    }

    private void StartInThread()
    {
        // Clearing the cache makes this run pick up the currently configured language.
        this._selectedLanguage = null; 

        Logger.Instance.Info($"Updating and Loading new Data");

        // From here on, unhandled exceptions in the domain are logged by OnUnhandledException.
        AppDomain.CurrentDomain.UnhandledException += this.OnUnhandledException;

        // True only for the first login and account selection. Every later login and selection in
        // this run passes false.
        bool isInitialLogin = true;

        LoginResultEventArgs loginResult = this._authenticationService.LoginByUserId(this._applicationStartObject.UserId.ToString(), true, isInitialLogin);
        if (loginResult.Result != LoginResultEnum.Successful)
        {
            throw new Exception("Anmeldung am Basissystem fehlgeschlagen.");
        }

        Logger.Instance.Debug("Login by User ID");
        Globals.CurrentUser = loginResult.User;
        Globals.CurrentUser.LanguageISO = OffSiteConfigurationProvider.SelectedLanguage;
        // Picks the first account in the user's config file whose AccountId equals the start
        // object's AccountId.
        OfflineUserConfigAccount configAccount = UserConfigFileManager.GetUserConfigById(this._authenticationService.UserId).Accounts.Where(a => this.AccountExists(a)).FirstOrDefault();

        bool configAccountValidity = this._accountService.IsValidAccountPath(configAccount.AccountId.ToString(), configAccount.AccountDatabasePath);

        bool isValidDatabaseId = false;

        isValidDatabaseId = this._accountService.IsValidDatabaseId(configAccount.DatabaseId, configAccount.AccountId.ToString(), configAccount.AccountDatabasePath, this._authenticationService);

        // If either check fails, the run stops with an exception. The message depends on whether
        // the account database directory exists: a missing directory points at the network
        // connection, an existing one at the database itself.
        if (!configAccountValidity || !isValidDatabaseId)
        {
            Logger.Instance.Fatal($"No Account found in Path {Path.Combine(configAccount.AccountDatabasePath, configAccount.AccountId.ToString())}");

            if (!Directory.Exists(configAccount.AccountDatabasePath))
            {
                throw new Exception($"The Account directory cannot be found. {configAccount.AccountDatabasePath} Please check the network connection. Restart the program. Contact D-Basics hotline if the issue persists.");
            }
            else
            {
                throw new Exception("Something isn't right with your account database.  Please contact the D-Basics Hotline.");
            }
        }

        bool selectAccountResult = this._accountService.SelectAccount(configAccount.AccountId, 
                                                                      configAccount.AccountDatabasePath,
                                                                      this._authenticationService,
                                                                      SessionModeEnum.Offline,
                                                                      true,
                                                                      null,
                                                                      isInitialLogin);

        // Unlike later selection failures, this one only logs and returns. No contract or schedule
        // is run, and no exception reaches the caller.
        if (!selectAccountResult)
        {
            Logger.Instance.Fatal("Selecting account result was NOT successful.");
            return;
        }

        this.CleanUpSubscriptionCaches();
        isInitialLogin = false;

        // Recorded globally from the session this first selection opened. The later re-selections
        // in this method do not update it.
        Globals.CurrentOfflineSessionId = this._accountService.CurrentSession.Id;

        // A direct contract start needs both ids. If either is blank or whitespace, the schedules
        // are worked instead.
        if (!string.IsNullOrWhiteSpace(this._applicationStartObject.ContractId) && !string.IsNullOrWhiteSpace(this._applicationStartObject.WorkflowId))
        {
            Logger.Instance.Debug("Jinn go for Start contract With workflow ID: " + this._applicationStartObject.WorkflowId);

            // The account service is disposed and resolved again, then the validity checks, login
            // and selection are repeated with isInitialLogin false. Only the login and selection
            // results are checked here, and either failing throws.
            this._accountService.Dispose();
            this._accountService = Resolver.GetService<IAccountService>();
            this._accountService.IsValidAccountPath(configAccount.AccountId.ToString(), configAccount.AccountDatabasePath);
            this._accountService.IsValidDatabaseId(configAccount.DatabaseId, configAccount.AccountId.ToString(), configAccount.AccountDatabasePath, this._authenticationService);
            loginResult = this._authenticationService.LoginByUserId(this._applicationStartObject.UserId.ToString(), true, isInitialLogin);
            if (loginResult.Result != LoginResultEnum.Successful)
            {
                throw new Exception("Anmeldung am Basissystem fehlgeschlagen.");
            }
            selectAccountResult = this._accountService.SelectAccount(configAccount.AccountId, configAccount.AccountDatabasePath, this._authenticationService, SessionModeEnum.Offline, true, null, isInitialLogin);

            if (!selectAccountResult)
            {
                throw new Exception("Selecting account result was NOT successful.");
            }

            ResultWrapper<OfflineContractConfig> offlineContractConfigResult = this.GetOfflineContractConfigByContractId(this._applicationStartObject.ContractId);
            // If the contract config is missing, expired or disabled, nothing is started and the
            // method ends without an error.
            if (offlineContractConfigResult.IsSuccessful)
            {
                // No schedule task is passed, and the starter's returned result is not used here.
                this.UpdateAndStartProduct(offlineContractConfigResult.Result, null, this._applicationStartObject.WorkflowId);
                return;
            }
        }
        else
        {
            // Schedules are looked up by the start object's account, the logged-in user's id and
            // the current Windows account name.
            List<OfflineSchedule> offlineSchedules = this._accountService.GetScheduleConfigsForAccountAndUser(this._applicationStartObject.AccountId, this._authenticationService.UserId, WindowsIdentity.GetCurrent().Name);

            Logger.Instance.Debug($"Found this amount of Schedules: {offlineSchedules?.Count()}");

            // This is a deferred query. It is enumerated once for the count and again by the loop,
            // filtering the same list each time.
            IEnumerable<OfflineSchedule> offlineSchedulesForAccount = offlineSchedules.Where(s => !s.IsDisabled);

            int offlineScheduleCount = 0;
            int offlineSchedulesForAccountCount = offlineSchedulesForAccount.Count();

            Logger.Instance.Debug($"Will work this many schedules: {offlineSchedulesForAccountCount}");
            // EXECUTE ALL ACTIVE SCHEDULES
            foreach (var offlineSchedule in offlineSchedulesForAccount)
            {
                try
                {
                    offlineScheduleCount++;
                    Logger.Instance.Debug($"working task number {offlineScheduleCount} of {offlineSchedulesForAccountCount} ID={offlineSchedule?.Id}");

                        // This call is made before the next execution is read, and again in the
                        // finally block after the schedule is handled, even when handling throws.
                        this.CreateAndPersistNextScheduledExecutionForSchedule(offlineSchedule);

                        OfflineScheduleExecution offlineScheduleExecutionForSchedule = this._accountService.GetNextScheduledExecutionForSchedule(offlineSchedule);
                        List<OfflineScheduleTask> offlineScheduleTasksToExecute =
                            this._accountService.DetermineTasksToExecuteForSchedule(offlineSchedule, offlineScheduleExecutionForSchedule);

                        //check offline availability
                        var offlineContracts = this._accountService.AccountDatabase.Session().GetTable<OfflineContract>().Where(c => c.IsDisabled == false).Select(c => new { c.Id, c.IsDisabled }).ToList();
                        // Keeps only tasks whose contract is in the account's contracts not marked
                        // disabled. For example, tasks on contracts 1 and 2, with only contract 1
                        // enabled, leave just the task on contract 1.
                        List<OfflineTask> offlineTasks = new List<OfflineTask>();
                        foreach (var scheduleTask in offlineScheduleTasksToExecute)
                        {
                            var offlineTask = this._accountService.GetTaskForTaskId(scheduleTask.TaskId);
                            if (offlineContracts.Where(c => c.Id == offlineTask.ContractId).Any())
                            {
                                offlineTasks.Add(offlineTask);
                            }
                        }
                        // Narrows the schedule tasks to those whose TaskId matched a kept task,
                        // keeping their original order.
                        offlineScheduleTasksToExecute = offlineScheduleTasksToExecute.Where(s => offlineTasks.Any(t => t.Id == s.TaskId)).ToList();

                        // With nothing left to run, no execution status is changed and no report
                        // is sent for this schedule.
                        if (offlineScheduleTasksToExecute.Any())
                        {
                            isInitialLogin = false;
                            // This repeats the re-resolve, re-login and re-select sequence of the
                            // contract start, once for each schedule that has tasks to run. A
                            // failure here throws.
                            this._accountService.Dispose();
                            this._accountService = Resolver.GetService<IAccountService>();
                            this._accountService.IsValidAccountPath(configAccount.AccountId.ToString(), configAccount.AccountDatabasePath);
                            this._accountService.IsValidDatabaseId(configAccount.DatabaseId, configAccount.AccountId.ToString(), configAccount.AccountDatabasePath, this._authenticationService);
                            loginResult = this._authenticationService.LoginByUserId(this._applicationStartObject.UserId.ToString(), true, isInitialLogin);
                            if (loginResult.Result != LoginResultEnum.Successful)
                            {
                                throw new Exception("Anmeldung am Basissystem fehlgeschlagen.");
                            }
                            selectAccountResult = this._accountService.SelectAccount(configAccount.AccountId, configAccount.AccountDatabasePath, this._authenticationService, SessionModeEnum.Offline, true, null, isInitialLogin);

                            if (!selectAccountResult)
                            {
                                Logger.Instance.Fatal("Selecting account result was NOT successful.");
                                throw new Exception("Selecting account result was NOT successful.");
                            }

                            Logger.Instance.Debug($"Amount of Tasks to be executet in {offlineSchedule?.Id}: {offlineScheduleTasksToExecute.Count()}");

                            // we move semantics to execution status started
                            offlineScheduleExecutionForSchedule.ExecutionStatus = ScheduleExecutionStatusEnum.STARTED;
                            // The STARTED status and UTC start time are persisted before any task
                            // runs.
                            offlineScheduleExecutionForSchedule.StartExecutionDateTime = DateTime.UtcNow;
                            this._accountService.UpdateScheduledExecution(offlineScheduleExecutionForSchedule);

                            // Collects one entry per task. An exception from the tasks is stored
                            // as its ErrorMessage instead of leaving the loop over schedules.
                            var scheduleExecutionResult = new ScheduleExecutionResult();
                            try
                            {
                                Logger.Instance.Info($"GO for execute OfflineSchedule with ID = {offlineSchedule.Name}");

                                this.ExecuteScheduledTasks(offlineScheduleTasksToExecute, scheduleExecutionResult);
                            }
                            catch (Exception e)
                            {
                                Logger.Instance.Error($"Arjen couldn't complete this offlineSchedule because of an error. ID = {offlineSchedule.Name}.", e);

                                scheduleExecutionResult.ErrorMessage = e.Message;
                            }
                            finally
                            {
                                Logger.Instance.Info($"Jinn is done for execute OfflineSchedule with ID = {offlineSchedule.Name}");
                            }

                            // The status becomes COMPLETED only when the collected result reports
                            // success, and FAILED otherwise.
                            if (scheduleExecutionResult != null && scheduleExecutionResult.IsSuccessful())
                            {
                                offlineScheduleExecutionForSchedule.ExecutionStatus = ScheduleExecutionStatusEnum.COMPLETED;
                            }
                            else
                            {
                                offlineScheduleExecutionForSchedule.ExecutionStatus = ScheduleExecutionStatusEnum.FAILED;
                            }

                            offlineScheduleExecutionForSchedule.EndExecutionDateTime = DateTime.UtcNow;
                            // The whole result, with every task entry and any error message, is
                            // stored as JSON on the execution before the report is sent.
                            offlineScheduleExecutionForSchedule.ExecutionResult = JsonConverter.SerializeObject(scheduleExecutionResult);
                            this._accountService.UpdateScheduledExecution(offlineScheduleExecutionForSchedule);

                            // The report uses the language cached by GetSelectedLanguage, which
                            // this run re-read from the configuration.
                            new OfflineScheduleReporter(this._accountService, this.GetSelectedLanguage()).SendScheduleReport(offlineScheduleExecutionForSchedule);
                        }
                        else
                        {
                            Logger.Instance.Debug($"No tasks to be executet found for schedule {offlineSchedule?.Id}");
                        }
                    
                }
                catch
                {
                    // An exception from the login or selection above ends the loop over schedules.
                    // The finally block still runs for the current schedule.
                    throw;
                }
                finally
                {
                    this.CreateAndPersistNextScheduledExecutionForSchedule(offlineSchedule);
                }
            }
        }
    }

    /// <summary>
    /// Registers new SMTP and disk transfer settings managers, each built with a null argument, on
    /// the selected account's schedule profile service.
    /// </summary>
    private void CleanUpSubscriptionCaches()
    {
        this._accountService.ScheduleProfileService.RegisterProfileManager(new SMTPTransferSettingsManager(null));
        this._accountService.ScheduleProfileService.RegisterProfileManager(new DiskTransferSettingsManager(null));
    }

    /// <summary>
    /// The config is returned in Result even when an error is added. Both callers here decide by
    /// IsSuccessful before using it.
    /// </summary>
    private ResultWrapper<OfflineContractConfig> GetOfflineContractConfigByContractId(string contractId)
    {
        ResultWrapper<OfflineContractConfig> result = new ResultWrapper<OfflineContractConfig>();

        OfflineContractConfig offlineContractConfigByContractId = this._accountService.GetOfflineContractConfigByContractId(contractId);
        result.Result = offlineContractConfigByContractId;

        // The config is invalid when it is null, its contract ended before today's UTC midnight,
        // or IsDisabled is anything but false. For example, an end date of today still passes, and
        // a null Contract gives null != false, so it fails.
        if (offlineContractConfigByContractId == null || 
            (offlineContractConfigByContractId.Contract?.EndDate != null && 
             offlineContractConfigByContractId.Contract.EndDate < (DateTimeOffset)(DateTimeOffset.UtcNow.Date)) 
            || (offlineContractConfigByContractId.Contract?.IsDisabled != false))
        {
            result.AddErrorMessage($"Für den Vertrag {offlineContractConfigByContractId?.Contract?.ContractNumber} mit Enddatum {offlineContractConfigByContractId?.Contract?.EndDate} und IsDisabled {offlineContractConfigByContractId?.Contract?.IsDisabled} steht in diesem Account keine gültige (mehr) zur Verfügung.");
        }


        return result;
    }

    /// <summary>
    /// Blocks the calling thread until the started product closes, then returns the result set from
    /// its close message.
    /// </summary>
    private ResultWrapper<string> UpdateAndStartProduct(
        OfflineContractConfig offlineContractConfig,
        OfflineScheduleTask offlineScheduleTask,
        string workflowId)
    {
        // Method-group conversion picks the Dispatch overload that matches each event's delegate
        // type. Both handlers are removed again when the starter client reports that it has
        // started.
        ManageProgress.Started += this.Dispatch;
        ManageProgress.Ended += this.Dispatch;
        // Synchronize with the UpdaterAndStarter

        UpdaterAndStarter updaterAndStarter = new UpdaterAndStarter(this._authenticationService, this.GetSelectedLanguage());            
        updaterAndStarter.ApplicationStarterClientStarted += this.ApplicationStarterClient_OnStarted;
        updaterAndStarter.ApplicationStarterClientClose += this.ApplicationStarterClient_OnClose;
        // The flag is set before the start call, so a close that arrives during that call is not
        // undone by a later assignment.
        this._isWaitingForUpdaterAndStarter = true;

        updaterAndStarter.UpdateAndStartProduct(this, offlineContractConfig, this._accountService, offlineScheduleTask, workflowId);

        this.WaitForUpdaterAndStarter();

        return updaterAndStarter.Result;
    }

    private void ExecuteScheduledTasks(List<OfflineScheduleTask> offlineScheduleTasksToExecute, ScheduleExecutionResult scheduleExecutionResult)
    {
        // Tasks run one at a time in list order, because each start waits for its product to
        // close.
        offlineScheduleTasksToExecute.ForEach(scheduleTask => this.ExecuteScheduledTask(offlineScheduleTasksToExecute, scheduleExecutionResult, scheduleTask));
    }

    /// <summary>
    /// Starts the product of the task's contract with the workflow the task names, as a contract
    /// start from the main window does, and waits for the product's close message. The task and
    /// the result the product closed with are added to the run's result; a contract that is
    /// missing, expired or disabled becomes the task's error without a start.
    /// </summary>
    private void ExecuteScheduledTask(List<OfflineScheduleTask> offlineScheduleTasksToExecute, ScheduleExecutionResult scheduleExecutionResult, OfflineScheduleTask offlineScheduleTask)
    {
        OfflineTask offlineTask = this._accountService.GetTaskForTaskId(offlineScheduleTask.TaskId);
        ScheduleTaskResult scheduleTaskResult = new ScheduleTaskResult { TaskName = offlineTask.TaskName };
        scheduleExecutionResult.ExecutedTasks.Add(scheduleTaskResult);

        // The position is the task's index plus one. For example, the second of three tasks logs
        // "2 of 3".
        Logger.Instance.Info($"Executing task {offlineScheduleTasksToExecute.IndexOf(offlineScheduleTask) + 1} of {offlineScheduleTasksToExecute.Count}: {offlineTask.TaskName} ({offlineTask.Id})");

        ResultWrapper<OfflineContractConfig> offlineContractConfigResult = this.GetOfflineContractConfigByContractId(offlineTask.ContractId);
        if (!offlineContractConfigResult.IsSuccessful)
        {
            // The task entry was already added, so a rejected contract appears in the run result
            // as this task's error.
            scheduleTaskResult.Result = new ResultWrapper<string>();
            scheduleTaskResult.Result.AddErrorMessage(offlineContractConfigResult.GetErrorMessages());
            return;
        }

        // If the definition deserializes to null, a null workflow id is passed on.
        WorkflowTaskDefinition workflowTaskDefinition = JsonConverter.DeserializeObject<WorkflowTaskDefinition>(offlineTask.TaskDefinition);
        scheduleTaskResult.Result = this.UpdateAndStartProduct(offlineContractConfigResult.Result, offlineScheduleTask, workflowTaskDefinition?.WorkflowId);
    }

    private void WaitForUpdaterAndStarter()
    {
        while (this._isWaitingForUpdaterAndStarter)
        {
            // Polls once a second. If no close message from an UpdaterAndStarter arrives, this
            // loop does not end.
            Thread.Sleep(1000);
        }
    }

    private void ApplicationStarterClient_OnClose(object sender, MessageClose e)
    {
        // Close messages from any other sender are ignored and do not end the wait.
        if ((sender != null) && typeof(UpdaterAndStarter).IsAssignableFrom(sender.GetType()))
        {
            UpdaterAndStarter updaterAndStarter = (UpdaterAndStarter)sender;

            try
            {
                updaterAndStarter.SetResult(e.Result);
            }
            catch (Exception ex)
            {
                // If setting the message's result throws, an empty result carrying the exception
                // text replaces it, and the wait is still ended.
                updaterAndStarter.SetResult(new ResultWrapper<string>());
                updaterAndStarter.Result.AddErrorMessage("Exception while closing: " + ex.Message);
            }

            this._isWaitingForUpdaterAndStarter = false;

            Logger.Instance.Info("ApplicationStarterClient closed");
        }
    }

    /// <summary>
    /// Unsubscribes the progress handlers added in UpdateAndStartProduct once the starter client is
    /// running.
    /// </summary>
    private void ApplicationStarterClient_OnStarted(object sender, EventArgs e)
    {
        ManageProgress.Started -= this.Dispatch;
        ManageProgress.Ended -= this.Dispatch;
    }

    private void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
    {
        string CRASHED = "An unhandled exception occurred in the application! ({0})";
        string CRASHLOG = "Unhandled Exception or Crash";

        // Terminating exceptions are logged as fatal, others as errors. A thrown object that is
        // not an Exception is written through the format text instead.
        if (e.IsTerminating)
        {
            if (e.ExceptionObject is Exception)
                Logger.Instance.Fatal(CRASHLOG, (Exception)e.ExceptionObject);
            else
                Logger.Instance.FatalFormat(CRASHED, e.ExceptionObject);
        }
        else
        {
            if (e.ExceptionObject is Exception)
                Logger.Instance.Error(CRASHLOG, (Exception)e.ExceptionObject);
            else
                Logger.Instance.ErrorFormat(CRASHED, e.ExceptionObject);
        }
    }

    /// <summary>
    /// Marks that the starter client started, so the next EventArgs dispatch clears the progress
    /// elements.
    /// </summary>
    public void Dispatch(object a_sender, StartedEventArgs args)
    {
        this._isUpdaterAndStarterIni = true;
        Logger.Instance.Info("client started up");
    }

    /// <summary>
    /// Invokes the delegate with a placeholder for each parameter: its declared default, else a
    /// zero value for value types, else null. For example, (int a, string b, bool c = true) is
    /// called with 0, null, true.
    /// </summary>
    public object Dispatch(Delegate delegateToStart)
    {
        ParameterInfo[] parameters = delegateToStart.Method.GetParameters();
        // DynamicInvoke returns the delegate's return value, or null for a void delegate.
        // Exceptions arrive wrapped in TargetInvocationException.
        return delegateToStart.DynamicInvoke(parameters.Select(p => p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray());
    }

    public void Dispatch(object sender, MessageContract e)
    {
    }

    public void Dispatch(object sender, EventArgs e)
    {

        // Only the first such event after a started dispatch resets ProgressElementsCollection.
        // Later ones do nothing until the next start.
        if (_isUpdaterAndStarterIni)
        {
            ManageProgress.ProgressElementsCollection = null;
            _isUpdaterAndStarterIni = false;
        }
    }

    /// <summary>
    /// Returns the schedule's enabled tasks that are due for the given execution. A null execution
    /// yields an empty list.
    /// </summary>
    public List<OfflineScheduleTask> GetDueTasks(OfflineSchedule offlineSchedule, OfflineScheduleExecution offlineScheduleExecution)
    {
        List<OfflineScheduleTask> offlineScheduleTasks = new List<OfflineScheduleTask>();

        if (offlineScheduleExecution == null)
        {
            return offlineScheduleTasks;
        }
        
        // A MaximumStartDelay other than -1 is a window in hours after the planned time. For
        // example, a planned time of 10:00 with delay 2 is due at 11:30, but not at 12:30 or
        // before 10:00.
        if (offlineSchedule.MaximumStartDelay != -1)
        {
            // check maximum start delay
            if (offlineScheduleExecution.PlannedExecutionDateTime < DateTime.UtcNow)
            {
                if (offlineScheduleExecution.PlannedExecutionDateTime + TimeSpan.FromHours(offlineSchedule.MaximumStartDelay) > DateTime.UtcNow)
                {
                    offlineScheduleTasks.AddRange(offlineSchedule.OfflineScheduledTasks.Where(t => t.Enabled == true).ToList());
                }
            }
        }
        else
        {
            // With -1 there is no window: any planned time in the past makes due the enabled tasks
            // that also have MustSucceed set.
            if (offlineScheduleExecution.PlannedExecutionDateTime < DateTime.UtcNow)
            {
                offlineScheduleTasks.AddRange(offlineSchedule.OfflineScheduledTasks.Where(t => t.Enabled == true && t.MustSucceed == true).ToList());
            }
        }

        return offlineScheduleTasks;
    }

    private void CreateAndPersistNextScheduledExecutionForSchedule(OfflineSchedule offlineSchedule)
    {
        this._accountService.CreateAndPersistNextScheduledExecutionForSchedule(offlineSchedule);
    }

    /// <summary>
    /// Reads _applicationStartObject, so StartApplication must have set it before the config
    /// accounts are filtered.
    /// </summary>
    private bool AccountExists(OfflineUserConfigAccount userConfigAccount)
    {
        return userConfigAccount.AccountId == _applicationStartObject.AccountId;
    }
}
