/*
 * A user control that edits one offline schedule task: its sequence number, whether concurrent
 * execution is allowed, and which task from a supplied list it runs. The caller sets
 * OfflineScheduleId, optionally OfflineScheduleTask, and AvailableTasks, then calls
 * LoadScheduleTask to fill the inputs. Ok writes the inputs back into that same
 * OfflineScheduleTask object and raises ConfigurationChanged followed by ConfigurationReady with
 * Ok. Cancel raises only ConfigurationReady with Close and leaves the object as it was.
 */
using System;
using System.Collections.Generic;
using galvotor.Common.Objects.Account;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls.Enum;

namespace galvotor.Common.UI.Scheduling.Controls
{
    public partial class ScheduleTaskControl : ThemeableUserControlBase
    {
        private string _OfflineScheduleId;
        private OfflineScheduleTask _OfflineScheduleTask;
        private List<OfflineTask> _AvailableTasks;
        private LanguageItems langContainer;

        public ScheduleTaskControl() : base()
        {
            InitializeComponent();

            // Placeholder defaults shown until LoadScheduleTask overwrites them from the task
            // object.
            thNumSequence.Text = "1";
            thChkConcurrentExecutionAllowed.Checked = false;

            thCmbTask.Items.Clear();
            // The combo shows each task's TaskName, and SelectedValue returns its Id, which
            // GetControlValues casts to string.
            thCmbTask.DisplayMember = Library.Generics.ReflectionHelper.GetPropertyNameFromExpression<OfflineTask>(t => t.TaskName);
            thCmbTask.ValueMember = Library.Generics.ReflectionHelper.GetPropertyNameFromExpression<OfflineTask>(t => t.Id);
        }

        public string OfflineScheduleId
        {
            get { return _OfflineScheduleId; }
            set { _OfflineScheduleId = value; }
        }

        public OfflineScheduleTask OfflineScheduleTask
        {
            get { return _OfflineScheduleTask; }
            set { _OfflineScheduleTask = value; }
        }

        public List<OfflineTask> AvailableTasks
        {
            get { return _AvailableTasks; }
            set { _AvailableTasks = value; }
        }

        public event EventHandler ConfigurationChanged;
        public event EventHandler<ConfigurationReadyEventArgs> ConfigurationReady;

        /// <summary>
        /// Values are copied into OfflineScheduleTask before either event fires, so handlers of
        /// both events see the updated object.
        /// </summary>
        private void thBtnScheduleTaskOk_Click(object sender, EventArgs e)
        {
            GetControlValues();
            RaiseConfigurationChanged();
            RaiseConfigurationReady(ConfigurationReadyEventArgs.ConfigurationReadyState.Ok);
        }

        private void RaiseConfigurationReady(ConfigurationReadyEventArgs.ConfigurationReadyState readyState)
        {
            ConfigurationReadyEventArgs e = new ConfigurationReadyEventArgs();
            e.ScheduleTaskControlReadyState = readyState;
            this.ConfigurationReady?.Invoke(this, e);
        }

        private void RaiseConfigurationChanged()
        {
            this.ConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        private void thBtnScheduleTaskCancel_Click(object sender, EventArgs e)
        {
            RaiseConfigurationReady(ConfigurationReadyEventArgs.ConfigurationReadyState.Close);
        }

        /// <summary>
        /// Call after the properties are set. With no task supplied, a new one is created under
        /// OfflineScheduleId, and its default Sequence replaces the "1" set by the constructor.
        /// </summary>
        internal void LoadScheduleTask()
        {
            if (OfflineScheduleTask == null)
            {
                OfflineScheduleTask = new OfflineScheduleTask();
                OfflineScheduleTask.ScheduleId = this.OfflineScheduleId;
            }

            thNumSequence.Text = OfflineScheduleTask.Sequence.ToString();
            thChkConcurrentExecutionAllowed.Checked = OfflineScheduleTask.ConcurrentExecutionAllowed;

            // Items must be bound before SelectedValue can match a TaskId. A null TaskId leaves
            // the combo's default selection in place.
            thCmbTask.DataSource = AvailableTasks;

            if (OfflineScheduleTask.TaskId != null)
            {
                thCmbTask.SelectedValue = OfflineScheduleTask.TaskId;
            }
        }

        /// <summary>
        /// Requires LoadScheduleTask to have run so OfflineScheduleTask is not null, and the
        /// sequence text must parse as a long. With no combo selection, TaskId becomes null.
        /// </summary>
        private void GetControlValues()
        {
            OfflineScheduleTask.Sequence = long.Parse(thNumSequence.Text);
            OfflineScheduleTask.ConcurrentExecutionAllowed = thChkConcurrentExecutionAllowed.Checked;
            OfflineScheduleTask.TaskId = (string)thCmbTask.SelectedValue;
        }

        /// <summary>
        /// Replaces the designer placeholder texts with the selected language's strings. The
        /// checkbox has no text of its own.
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            langContainer = Library.Language.LanguageManager.Language<LanguageItems>(this.SelectedLanguage);
            this.thBtnScheduleTaskCancel.Text = langContainer.SchedulingScheduleTaskControlCancelBtnText;
            this.thBtnScheduleTaskOk.Text = langContainer.SchedulingScheduleTaskControlOkBtnText;
            this.thLblSequence.Text = langContainer.SchedulingScheduleTaskControllblSequenceText;
            this.thLblConcurrentExecutionAllowed.Text = langContainer.SchedulingScheduleTaskControllblConcurrentExecutionAllowedTex;
            this.thLblTask.Text = langContainer.SchedulingScheduleTaskControllblTaskText;
        }

        public class ConfigurationReadyEventArgs : EventArgs
        {
            private ConfigurationReadyState _ScheduleTaskControlReadyState;

            public ConfigurationReadyEventArgs() : base()
            {
            }

            public ConfigurationReadyState ScheduleTaskControlReadyState
            {
                get { return _ScheduleTaskControlReadyState; }
                set { _ScheduleTaskControlReadyState = value; }
            }

            /// <summary>
            /// Close is sent by Cancel; Ok is sent only after the inputs have been stored.
            /// </summary>
            public enum ConfigurationReadyState
            {
                Close = 0,
                Ok = 1
            }
        }
    }
}
