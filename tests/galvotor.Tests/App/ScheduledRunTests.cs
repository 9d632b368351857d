/*
 * Runs App.exe's Program.Main in this process with an account id and a user id while the portal is
 * stopped, and then reads the schedule report and the stored executions. ScheduleReportingTo
 * prepares everything the run needs: an account database synchronized online, a workflow task, a
 * schedule with one trigger, and a disk transfer profile that points at a temporary report folder.
 * A separate test checks that arguments are converted to text and read back. Another builds a
 * completed execution by hand and hands it to the program's internal reporter. Each test deletes
 * its account and report folders in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Objects.Scheduling;
using galvotor.Common.Profile.ProfileManagers;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.ArgumentProcessor;
using galvotor.Library.Assemblies;
using galvotor.Library.Converters;
using galvotor.Library.WcfClientManager;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Application;
using galvotor.OffSite.Objects.Scheduler.TaskDefinitions;
using galvotor.Tests.Accounts;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.App
{
    /// <summary>
    /// The program started with an account and a user (as the Task Scheduler starts it): it logs
    /// the user on offline, runs the account's due schedules and reports each run to the
    /// schedule's profiles.
    /// </summary>
    [Collection("App")]
    public class ScheduledRunTests
    {
        /// <summary>
        /// The shared portal; the offline test stops it and restarts it on the same port and
        /// folder.
        /// </summary>
        readonly PortalFixture portal;

        public ScheduledRunTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>Program.Main of App.exe, in this process.</summary>
        static void RunProgram(params string[] arguments)
        {
            // Program and its Main are not public, so they are found by name in MainForm's
            // assembly. The string array is wrapped in an object array so that Invoke passes it as
            // Main's single parameter.
            typeof(MainForm).Assembly.GetType("Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { arguments });
        }

        /// <summary>
        /// SelectSingleNode gives null for a path that is missing, so a missing element fails the
        /// test here with an exception.
        /// </summary>
        static string ReportText(XmlDocument report, string path)
        {
            return report.SelectSingleNode(path).InnerText;
        }

        [Fact]
        public void ConvertedArgumentsReadBackIntoTheStartObjectAndOtherArgumentsAreSkipped()
        {
            var start = new ApplicationStartObject { AccountId = "A1", UserId = "u 1" };

            string arguments = ArgumentProcessor.ConvertObjectToArguments(start);

            // Properties that are not set are left out. The UserId pair contains a space, so it is
            // quoted as a whole.
            Assert.Equal("-AccountId=A1 \"-UserId=u 1\"", arguments);
            // From this input the reader skips "-noupdater", which has no value, and "-Unknown",
            // which names no property. It matches "-userid" in any case and also accepts the "/"
            // prefix. ContractId stays null because no argument names it.
            var read = ArgumentProcessor.ConvertArgumentsToObject<ApplicationStartObject>(new[] { "-noupdater", "-AccountId=A1", "-userid=u 1", "/WorkflowId=w", "-Unknown=x" }, null);
            Assert.Equal("A1", read.AccountId);
            Assert.Equal("u 1", read.UserId);
            Assert.Equal("w", read.WorkflowId);
            Assert.Null(read.ContractId);
        }

        /// <summary>
        /// A new account database, synchronized with the portal, that holds the contract's
        /// workflow task and a schedule running it daily at nine, which reports to a folder.
        /// </summary>
        static OfflineSchedule ScheduleReportingTo(IAccountService accountService, IAuthenticationService authentication, string accountPath, string reportFolder)
        {
            // The account is opened online so that the database is synchronized with the portal
            // before anything is written to it.
            string accountId = AccountServices.AccountId;
            Assert.True(accountService.SelectAccount(accountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
            var task = new OfflineTask
            {
                AccountId = accountId,
                ContractId = PortalSeed.ContractId.ToString(),
                TaskName = "Nightly export",
                TaskDefinitionType = typeof(WorkflowTaskDefinition).GetFullyQualifiedName(),
                TaskDefinition = JsonConverter.SerializeObject(new WorkflowTaskDefinition { WorkflowId = "nightly-workflow" })
            };
            // The task must be stored before the schedule that points to it by task.Id.
            accountService.AccountDatabase.Session().GetTable<OfflineTask>().InsertOrUpdate(task);
            // The account id is stored in lower case, while the offline test starts the program
            // with it in upper case, so the run has to find the schedule whatever the case. The
            // start is yesterday at 08:00, which puts a trigger time between the start and now.
            var schedule = new OfflineSchedule { Name = "Nightly", AccountId = accountId.ToLowerInvariant(), UserId = authentication.UserId, ScheduleStartDateTime = new DateTimeOffset(DateTime.Today.AddDays(-1)).AddHours(8), MaximumStartDelay = -1 };
            // One task with sequence 1, joined to the schedule through both ids.
            schedule.OfflineScheduledTasks = new List<OfflineScheduleTask> { new OfflineScheduleTask { ScheduleId = schedule.Id, TaskId = task.Id, Sequence = 1 } };
            schedule.OfflineScheduledTriggers = new List<OfflineScheduleTrigger> { new OfflineScheduleTrigger { ScheduleId = schedule.Id, Enabled = 1, CronStatement = "0 9 * * * *" } };
            accountService.SaveOfflineSchedules(new List<OfflineSchedule> { schedule });
            // The manager for DiskTransferSettings is registered before a default profile of that
            // type is asked for.
            accountService.ScheduleProfileService.RegisterProfileManager(new DiskTransferSettingsManager(null));
            // The default transfer profile of the schedule gets the report folder as its
            // destination and is saved, so the run writes its report there.
            ProfileWrapper profile = accountService.ScheduleProfileService.GetDefaultProfile(schedule.Id, typeof(DiskTransferSettings));
            profile.DisplayName = "Reports";
            ((DiskTransferSettings)profile.ProfileObject).DestinationFolder = reportFolder;
            accountService.ScheduleProfileService.SaveProfile(profile);
            return schedule;
        }

        /// <summary>
        /// Assert.Single fails if the run wrote no report or wrote more than one.
        /// </summary>
        static XmlDocument SingleReport(string reportFolder)
        {
            var report = new XmlDocument();
            report.Load(Assert.Single(Directory.GetFiles(reportFolder, "Schedule_Report_*.xml")));
            return report;
        }

        [Fact]
        public void WithAccountAndUserTheProgramLogsOnOfflineRunsTheDueScheduleAndWritesItsReport()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            string accountId = AccountServices.AccountId;
            string reportFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "schedule-reports-" + Guid.NewGuid().ToString("N"))).FullName;
            IAccountService accountService = AccountServices.Get<IAccountService>();
            OfflineSchedule schedule;
            // The account service is disposed even when setup fails, and it is disposed before the
            // program runs and opens the account itself.
            try
            {
                schedule = ScheduleReportingTo(accountService, authentication, accountPath, reportFolder);
            }
            finally
            {
                accountService.Dispose();
            }

            // The run works offline: the portal is down.
            string folder = portal.Store.Folder.FullName;
            portal.Portal.Stop();
            // The proxy cache is cleared so that later calls build new proxies instead of reusing
            // ones made against the running portal.
            ProxyManager.ClearCache();
            try
            {
                // The program probes the portal when it starts.
                Assert.False(new SystemClient().IsServiceOnline(true));
                RunProgram("-AccountId=" + accountId.ToUpperInvariant(), "-UserId=" + authentication.UserId);
            }
            finally
            {
                // The portal is restarted in finally, so the other tests in the collection find it
                // running even if the run throws.
                portal.Portal.Start(int.Parse(portal.Port), folder);
                ProxyManager.ClearCache();
            }

            // No version of the contract's product is known on this machine yet (they come with
            // the first online start): the task fails, and the run with it.
            XmlDocument report = SingleReport(reportFolder);
            // The report names the schedule by id and by name, and its body names the task that
            // failed.
            Assert.Equal(schedule.Id, ReportText(report, "/ScheduleReport/OfflineSchedule/Identifier"));
            Assert.Equal("Nightly", ReportText(report, "/ScheduleReport/OfflineSchedule/Name"));
            Assert.Equal("Failed", ReportText(report, "/ScheduleReport/Execution"));
            Assert.Contains("Nightly", ReportText(report, "/ScheduleReport/Content/Subject"));
            Assert.Contains("Nightly export", ReportText(report, "/ScheduleReport/Content/Body"));

            accountService = AccountServices.Get<IAccountService>();
            try
            {
                // Online again, the account is reopened to read the executions the run stored.
                Assert.True(accountService.SelectAccount(accountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                List<OfflineScheduleExecution> executions = accountService.GetAllScheduledExecutionsForSchedule(schedule).ToList();
                // Exactly one execution failed, and the task name and error message are kept in
                // its JSON result.
                OfflineScheduleExecution run = Assert.Single(executions, e => e.ExecutionStatus == ScheduleExecutionStatusEnum.FAILED);
                var result = JsonConverter.DeserializeObject<ScheduleExecutionResult>(run.ExecutionResult);
                Assert.Equal("Nightly export", Assert.Single(result.ExecutedTasks).TaskName);
                Assert.False(string.IsNullOrEmpty(result.ErrorMessage));
                Assert.NotNull(run.EndExecutionDateTime);
                // The next run is planned.
                Assert.Contains(executions, e => e.ExecutionStatus == ScheduleExecutionStatusEnum.UpToBeExecutedAgain && e.PlannedExecutionDateTime > run.PlannedExecutionDateTime);
            }
            finally
            {
                accountService.Dispose();
                Directory.Delete(reportFolder, true);
                Directory.Delete(accountPath, true);
            }
        }

        [Fact]
        public void ACompletedRunIsReportedAsASuccess()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            string reportFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "schedule-reports-" + Guid.NewGuid().ToString("N"))).FullName;
            IAccountService accountService = AccountServices.Get<IAccountService>();
            try
            {
                OfflineSchedule schedule = ScheduleReportingTo(accountService, authentication, accountPath, reportFolder);
                // A result with one task that returned "done"; IsSuccessful confirms it counts as
                // a success before it is reported.
                var result = new ScheduleExecutionResult();
                result.ExecutedTasks.Add(new ScheduleTaskResult { TaskName = "Nightly export", Result = new ResultWrapper<string> { Result = "done" } });
                var execution = new OfflineScheduleExecution { ScheduleId = schedule.Id, ExecutionStatus = ScheduleExecutionStatusEnum.COMPLETED, ExecutionResult = JsonConverter.SerializeObject(result) };
                Assert.True(result.IsSuccessful());

                // The reporter as the scheduled run uses it after a run.
                object reporter = Activator.CreateInstance(typeof(MainForm).Assembly.GetType("OfflineScheduleReporter"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { accountService, "en" }, null);
                reporter.GetType().GetMethod("SendScheduleReport").Invoke(reporter, new object[] { execution });

                // SendScheduleReport writes to the profile folder set up by ScheduleReportingTo,
                // with "Success" as the execution.
                XmlDocument report = SingleReport(reportFolder);
                Assert.Equal("Success", ReportText(report, "/ScheduleReport/Execution"));
                Assert.Contains("Nightly export", ReportText(report, "/ScheduleReport/Content/Body"));
            }
            finally
            {
                accountService.Dispose();
                Directory.Delete(reportFolder, true);
                Directory.Delete(accountPath, true);
            }
        }
    }
}
