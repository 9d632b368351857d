/*
 * Drives the real WinForms scheduling controls. Each form is shown, Application.DoEvents lets its
 * handlers run, and private child controls are reached with All and Field. The first test logs on
 * with a new account, adds a task, and edits a schedule in ScheduleConfigurationForm. It answers
 * the modal task dialog with a WhenShown timer, saves through ScheduleController, and checks the
 * planned 06:30 run and how ScheduleControl shows it. The other tests check which schedules the
 * list shows, and that the trigger editor throws on OK and leaves its cron text unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Account.SchedulerParamTypes;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.UI.Scheduling.Controller;
using galvotor.Common.UI.Scheduling.Controls;
using galvotor.Common.UI.Scheduling.Forms;
using galvotor.Common.UI.Scheduling.Model;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Tests.Accounts;
using galvotor.Tests.Portal;
using galvotor.Tests.UI;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.ConfigEditor
{
    /// <summary>
    /// The schedule editor: a schedule edited in ScheduleConfigurationForm, saved for the
    /// account through ScheduleController and IAccountService, and listed by ScheduleControl with
    /// the next run the account service planned; and the trigger editor's cron text.
    /// </summary>
    [Collection("UI")]
    public class ScheduleEditorTests : IClassFixture<PortalFixture>
    {
        /// <summary>
        /// Searches depth-first and yields a parent before its children. It keeps searching inside
        /// a match, so matches nested in a match are returned as well.
        /// </summary>
        static IEnumerable<T> All<T>(Control root)
        {
            foreach (Control child in root.Controls)
            {
                if (child is T match) yield return match;
                foreach (var nested in All<T>(child)) yield return nested;
            }
        }

        /// <summary>
        /// Reads a private instance field declared on the runtime type itself. A renamed field
        /// makes GetField return null, which ends in a NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs the action on the first form of type T that is open and ready, e.g. a modal dialog
        /// once its Shown handler has filled it.
        /// </summary>
        static void WhenShown<T>(Func<T, bool> ready, Action<T> action) where T : Form
        {
            // A WinForms timer ticks through the UI message loop. A modal dialog keeps that loop
            // running, so the action runs while the caller is still blocked in the click that
            // opened the dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The ready check lets the test wait until the dialog has loaded its data, not
                // just until it is visible.
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && ready(f));
                if (form == null) return;
                // The timer is stopped before the action runs, so a later tick cannot run the
                // action a second time.
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        [Fact]
        public void AScheduleWithACronTriggerEditedInTheScheduleEditorIsSavedAndListedWithItsNextRun()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            try
            {
                Assert.True(accountService.SelectAccount(AccountServices.AccountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                // A task of the contract, as the contract's plugins register them in the account.
                var contractId = PortalSeed.ContractId.ToString();
                var task = new OfflineTask { ContractId = contractId, AccountId = AccountServices.AccountId, TaskName = "Export" };
                // The task must be in the account database before GetAvailableTasks is called
                // below, or the task dialog cannot offer it.
                accountService.AccountDatabase.Session().GetTable<OfflineTask>().InsertOrUpdate(task);
                var controller = new ScheduleController(accountService, authentication.UserId, Environment.UserName, contractId);

                // A new schedule as the schedule list creates it, with the trigger the trigger
                // editor makes for "every day at 06:30" (its cron format text is hidden, see below).
                var start = new DateTimeOffset(DateTime.Today);
                // UserId stays empty because, as the second test shows, the list leaves out
                // schedules that carry a user id.
                var schedule = new OfflineSchedule { Name = "New Schedule", UserId = "", AccountId = "", ScheduleStartDateTime = start, OfflineScheduleStatus = OfflineScheduleStatusEnum.Inactive, OfflineScheduledTasks = new List<OfflineScheduleTask>() };
                schedule.OfflineScheduledTriggers = new List<OfflineScheduleTrigger>
                {
                    new OfflineScheduleTrigger { ScheduleId = schedule.Id, Enabled = 1, CronStatement = "30 6 * * * *", StartBoundryDateTime = start.AddHours(6.5), SelectedScheduleRecurrenceDefinitionType = typeof(ScheduleRecurrenceDailyEveryWorkingDay).FullName }
                };

                using (var editor = new ScheduleConfigurationForm { ScheduleController = controller, AvailableTasks = controller.GetAvailableTasks(), OfflineModel = new ScheduleModel(schedule) })
                {
                    editor.Show();
                    // DoEvents lets the editor's load handlers run and fill the trigger grid
                    // before it is read.
                    Application.DoEvents();
                    var control = All<ScheduleConfigurationControl>(editor).Single();
                    Assert.Contains("06:30", (string)Field<DataGridView>(control, "_triggerGrid").Rows[0].Cells["Details"].Value);

                    Field<TextBox>(control, "_nameTextBox").Text = "Daily export";
                    Func<Form, ComboBox> taskBox = f => All<ComboBox>(f).Single(c => c.Name == "thCmbTask");
                    // The handler is set up before the click that opens the modal
                    // ScheduleTaskForm. It waits until the combo box is bound, then picks the task
                    // and confirms.
                    WhenShown<ScheduleTaskForm>(f => taskBox(f).DataSource != null, taskForm =>
                    {
                        taskBox(taskForm).SelectedValue = task.Id;
                        All<ThemeableButton>(taskForm).Single(b => b.Name == "thBtnScheduleTaskOk").PerformClick();
                    });
                    Field<TabControl>(control, "_tabControl").SelectedTab = Field<TabPage>(control, "_tabActions");
                    Field<ThemeableButton>(control, "_addTaskButton").PerformClick();
                    // When PerformClick returns, the dialog has closed. The task appears in the
                    // schedule object itself, which the model wraps.
                    Assert.Equal(task.Id, Assert.Single(schedule.OfflineScheduledTasks).TaskId);

                    Field<ThemeableButton>(control, "_okButton").PerformClick();
                    Assert.Equal(DialogResult.OK, editor.DialogResult);
                    // Clicking OK only closes the editor with DialogResult.OK. Saving is this
                    // separate controller call.
                    controller.SaveSchedules(new[] { editor.OfflineModel });
                }

                // The schedule models are read back through the controller, with the next run the
                // account service planned.
                List<ScheduleModel> models = controller.GetScheduleModels();
                ScheduleModel saved = Assert.Single(models);
                Assert.Equal("Daily export", saved.OfflineSchedule.Name);
                // The account service plans the coming 06:30 run.
                DateTimeOffset nextRun = saved.OfflineSchedule.NextScheduledRunDateTime.Value;
                // The comparison uses local time, because start was built from the local
                // DateTime.Today.
                Assert.Equal(new TimeSpan(6, 30, 0), nextRun.ToLocalTime().TimeOfDay);
                // The planned run may fall later today or on a following day, up to two days after
                // midnight today.
                Assert.InRange(nextRun, start, start.AddDays(2));

                using (var form = new Form())
                {
                    var list = new ScheduleControl { Dock = DockStyle.Fill, ScheduleController = controller };
                    form.Controls.Add(list);
                    form.Show();
                    list.ScheduleModels = models;
                    Application.DoEvents();
                    // The grid sits inside the DataGridContainerWithToolbar. Each column carries a
                    // DevExpress GridColumn in its Tag, and the FieldName on it finds the column.
                    var grid = Field<DataGridContainerWithToolbar>(list, "_grid").GridView.GridControl.Controls.OfType<DataGridView>().Single();
                    var column = grid.Columns.Cast<DataGridViewColumn>().Single(c => ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName == "NextScheduledRunDateTime");
                    // The cell shows the local time in the form "yyyy-MM-dd - HH:mm:ss".
                    Assert.Equal(nextRun.ToLocalTime().ToString("yyyy-MM-dd - HH:mm:ss"), grid.Rows[0].Cells[column.Index].FormattedValue);
                }
            }
            finally
            {
                // The account service is disposed even if an assertion failed.
                accountService.Dispose();
            }
        }

        [Fact]
        public void TheScheduleListShowsEachListedScheduleWithItsOwnTriggers()
        {
            // Builds a schedule with one trigger at the given hour, for example 18 gives cron "0
            // 18 * * * *" and a start boundary of today at 18:00.
            Func<string, string, int, ScheduleModel> model = (name, userId, hour) =>
            {
                var schedule = new OfflineSchedule { Name = name, UserId = userId, AccountId = "", ScheduleStartDateTime = DateTimeOffset.Now, OfflineScheduledTasks = new List<OfflineScheduleTask>() };
                schedule.OfflineScheduledTriggers = new List<OfflineScheduleTrigger>
                {
                    new OfflineScheduleTrigger { ScheduleId = schedule.Id, Enabled = 1, CronStatement = "0 " + hour + " * * * *", StartBoundryDateTime = new DateTimeOffset(DateTime.Today.AddHours(hour)), SelectedScheduleRecurrenceDefinitionType = typeof(ScheduleRecurrenceDailyEveryWorkingDay).FullName }
                };
                return new ScheduleModel(schedule);
            };

            using (var form = new Form())
            {
                // The first schedule belongs to a user, so the list leaves it out.
                var list = new ScheduleControl { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                form.Show();
                // The list receives two schedules, and only the one with an empty UserId should
                // appear.
                list.ScheduleModels = new List<ScheduleModel> { model("Of a user", "someone", 6), model("Listed", "", 18) };
                Application.DoEvents();
                var grid = Field<DataGridContainerWithToolbar>(list, "_grid").GridView.GridControl.Controls.OfType<DataGridView>().Single();
                var column = grid.Columns.Cast<DataGridViewColumn>().Single(c => ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName == "Triggers");
                // The grid's empty new-row placeholder is not counted.
                Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                // Row 0 must therefore be the "Listed" schedule, with its own 18:00 trigger in the
                // text.
                Assert.Contains("18:00", (string)grid.Rows[0].Cells[column.Index].FormattedValue);
            }
        }

        [Fact]
        public void TheTriggerEditorRefusesTheCronTextItBuildsFromItsHiddenFormat()
        {
            using (var form = new Form())
            {
                // The schedule start is set before ShowOfflineScheduleTrigger fills the editor.
                var trigger = new ScheduleTriggerControl { Dock = DockStyle.Fill, OfflineScheduleStartDateTime = DateTimeOffset.Now };
                form.Controls.Add(trigger);
                form.Show();
                trigger.ShowOfflineScheduleTrigger();
                bool ready = false;
                // The handler is attached only to show that ConfigurationReady is not raised when
                // OK fails.
                trigger.ConfigurationReady += (sender, e) => ready = true;

                // The cron formats are hidden texts; the stand-in resolves each to "[str <id>]",
                // which the cron parser refuses.
                Assert.ThrowsAny<Exception>(() => Field<ThemeableButton>(trigger, "OkButton").PerformClick());
                // The failed OK leaves the trigger's CronStatement unset.
                Assert.Null(trigger.OfflineScheduleTrigger.CronStatement);
                Assert.False(ready);
            }
        }
    }
}
