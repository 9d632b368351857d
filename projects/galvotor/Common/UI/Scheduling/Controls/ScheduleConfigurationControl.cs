/*
 * Shows the OfflineSchedule of a ScheduleModel on tabs and edits that object in place. The name
 * box writes Schedule.Name directly, the dialogs add to or change the schedule's own trigger and
 * task lists, and removal deletes from those lists. After each change the grids are rebuilt from
 * the schedule. Each row's Tag holds the trigger or task it shows, so double-click and remove act
 * on the real object. The trigger grid stays empty until UpdateLanguage has loaded the language
 * items, because its kind and description texts come from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.SchedulerParamTypes;
using galvotor.Common.UI.Scheduling.Controller;
using galvotor.Common.UI.Scheduling.Forms;
using galvotor.Common.UI.Scheduling.Model;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Common.UI.Scheduling.Controls
{
    /// <summary>
    /// Edits one schedule on tabs: its name, its triggers, its tasks and the history of its runs.
    /// Triggers and tasks are edited in their own dialogs; OK and Cancel raise
    /// ConfigurationReady, every edit raises ConfigurationChanged.
    /// </summary>
    public class ScheduleConfigurationControl : ThemeableUserControlBase
    {
        /// <summary>
        /// May be null; Schedule then gives null and every edit path returns without doing
        /// anything.
        /// </summary>
        private ScheduleModel _scheduleModel;
        /// <summary>
        /// Used only to look up task names by Id; while it is null the task grid shows the raw
        /// TaskId.
        /// </summary>
        private List<OfflineTask> _availableTasks;
        private ScheduleController _scheduleController;
        /// <summary>
        /// The grids themselves are never disabled, so the double-click handlers check this flag.
        /// </summary>
        private bool _editEnabled = true;
        /// <summary>
        /// Stays null until UpdateLanguage runs; UpdateTriggerGrid does nothing while it is null.
        /// </summary>
        private LanguageItems _languageItems;
        /// <summary>
        /// Its language is set to the control's language in UpdateLanguage, so trigger descriptions
        /// follow the control.
        /// </summary>
        private readonly SchedulerTools _schedulerTools = new SchedulerTools();

        private TabControl _tabControl;
        private TabPage _tabGeneral;
        private TabPage _tabTriggers;
        private TabPage _tabActions;
        private TabPage _tabHistory;
        private Label _nameLabel;
        private TextBox _nameTextBox;
        private DataGridView _triggerGrid;
        private DataGridView _taskGrid;
        private ThemeableButton _addTriggerButton;
        private ThemeableButton _removeTriggerButton;
        private ThemeableButton _addTaskButton;
        private ThemeableButton _removeTaskButton;
        private ScheduleHistoryControl _historyControl;
        private Panel _buttonPanel;
        private ThemeableButton _okButton;
        private ThemeableButton _cancelButton;

        public ScheduleConfigurationControl()
        {
            InitializeComponent();
        }

        public event EventHandler ConfigurationChanged;

        public event EventHandler<ConfigurationReadyEventArgs> ConfigurationReady;

        /// <summary>
        /// How the editing ended: closed without saving or confirmed with OK.
        /// </summary>
        public class ConfigurationReadyEventArgs : EventArgs
        {
            public enum ConfigurationReadyState
            {
                Close = 0,
                Ok = 1
            }

            public ConfigurationReadyState ScheduleConfigurationControlReadyState { get; set; }
        }

        /// <summary>
        /// Hidden keeps the designer from serializing this runtime data into generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScheduleModel ScheduleModel
        {
            get { return _scheduleModel; }
            set
            {
                _scheduleModel = value;
                // Setting the model refreshes the name box and both grids. The name box change
                // goes through NameTextBox_TextChanged, which raises no change when the text
                // already equals the name.
                UpdateControl();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OfflineTask> AvailableTasks
        {
            get { return _availableTasks; }
            set
            {
                _availableTasks = value;
                // Task names depend on this list, so the task grid is rebuilt whenever it is set,
                // whether before or after the model.
                UpdateTaskGrid();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScheduleController ScheduleController
        {
            get { return _scheduleController; }
            set { _scheduleController = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OfflineScheduleExecution> ScheduleExecutionHistory
        {
            // Passes straight through to the history tab's control; this class keeps no copy.
            get { return _historyControl.ScheduleExecutionHistory; }
            set { _historyControl.ScheduleExecutionHistory = value; }
        }

        /// <summary>
        /// Without editing the control only shows the schedule: name, trigger and task buttons
        /// and OK are disabled.
        /// </summary>
        public bool EditEnabled
        {
            get { return _editEnabled; }
            set
            {
                _editEnabled = value;
                // The name box stays enabled but read-only.
                _nameTextBox.ReadOnly = !value;
                _addTriggerButton.Enabled = value;
                _removeTriggerButton.Enabled = value;
                _addTaskButton.Enabled = value;
                _removeTaskButton.Enabled = value;
                // Hiding the panel removes Cancel as well as OK, so ConfigurationReady cannot be
                // raised from this control while editing is off.
                _buttonPanel.Visible = value;
            }
        }

        public void SelectHistoryTab()
        {
            _tabControl.SelectedTab = _tabHistory;
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            // The first call here also makes the trigger grid fillable, because UpdateTriggerGrid
            // waits for these items.
            _languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            _schedulerTools.SelectedLanguage = SelectedLanguage;

            _tabGeneral.Text = _languageItems.ScheduleConfigurationControlTabGeneral;
            _tabTriggers.Text = _languageItems.ScheduleConfigurationControlTabTriggers;
            _tabActions.Text = _languageItems.ScheduleConfigurationControlTabActions;
            _tabHistory.Text = _languageItems.ScheduleConfigurationControlTabHistory;
            _nameLabel.Text = _languageItems.ScheduleConfigurationControlScheduleNameLabel;
            // Columns are looked up by the names given in InitializeComponent; renaming a column
            // there makes this lookup fail.
            _triggerGrid.Columns["Id"].HeaderText = _languageItems.ScheduleConfigurationControlTriggerColumnId;
            _triggerGrid.Columns["Enabled"].HeaderText = _languageItems.ScheduleConfigurationControlTriggerColumnEnabled;
            _triggerGrid.Columns["Type"].HeaderText = _languageItems.ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionType;
            _triggerGrid.Columns["Details"].HeaderText = _languageItems.ScheduleConfigurationControlTriggerColumnDetails;
            _addTriggerButton.Text = _languageItems.ButtonAddTaskText;
            _removeTriggerButton.Text = _languageItems.ButtonRemoveTaskText;
            _addTaskButton.Text = _languageItems.ButtonAddTaskText;
            _removeTaskButton.Text = _languageItems.ButtonRemoveTaskText;
            _okButton.Text = _languageItems.ScheduleConfigurationControlOkBtn;
            _cancelButton.Text = _languageItems.ScheduleConfigurationControlCancelBtn;

            // Trigger rows carry language-dependent texts and must be rebuilt; task rows have
            // none.
            UpdateTriggerGrid();
        }

        private OfflineSchedule Schedule
        {
            get { return _scheduleModel?.OfflineSchedule; }
        }

        private void UpdateControl()
        {
            _nameTextBox.Text = Schedule?.Name;
            UpdateTriggerGrid();
            UpdateTaskGrid();
        }

        /// <summary>
        /// One row per trigger that is not deleted: its position, whether it is enabled, its
        /// recurrence kind and its description.
        /// </summary>
        private void UpdateTriggerGrid()
        {
            // Returns before clearing, so rows already shown stay until the language items exist.
            if (_languageItems == null)
            {
                return;
            }

            // Cleared before the null check, so a schedule without a trigger list shows an empty
            // grid.
            _triggerGrid.Rows.Clear();
            var triggers = Schedule?.OfflineScheduledTriggers;
            if (triggers == null)
            {
                return;
            }

            // A display counter over the triggers that are not deleted, not a stored id: triggers
            // A, deleted B and C show as 1 and 2.
            int position = 1;
            foreach (var trigger in triggers.Where(t => !t.IsDeleted))
            {
                // Enabled is stored as a number; only 1 shows as checked.
                int row = _triggerGrid.Rows.Add(position++, trigger.Enabled == 1, GetRecurrenceKind(trigger), _schedulerTools.TriggerToTriggerDescription(trigger));
                // The Tag is what double-click and remove read back to find the trigger.
                _triggerGrid.Rows[row].Tag = trigger;
            }
        }

        private string GetRecurrenceKind(OfflineScheduleTrigger trigger)
        {
            // Matches the stored type name against the full class names. Both monthly variants
            // share one label, as do both daily ones; any other name gives an empty cell.
            var type = trigger.SelectedScheduleRecurrenceDefinitionType;
            if (type == typeof(ScheduleRecurrenceWeekly).FullName)
            {
                return _languageItems.ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionTypeWeekly;
            }

            if (type == typeof(ScheduleRecurrenceMonthlyEveryNDays).FullName || type == typeof(ScheduleRecurrenceMonthlyNthWeekday).FullName)
            {
                return _languageItems.ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionTypeMonthly;
            }

            if (type == typeof(ScheduleRecurrenceDailyEveryNDays).FullName || type == typeof(ScheduleRecurrenceDailyEveryWorkingDay).FullName)
            {
                return _languageItems.ScheduleConfigurationControlTriggerColumnSelectedScheduleRecurrenceDefinitionTypeDaily;
            }

            return string.Empty;
        }

        private void UpdateTaskGrid()
        {
            // Unlike the trigger grid, this one does not wait for the language items.
            _taskGrid.Rows.Clear();
            var tasks = Schedule?.OfflineScheduledTasks;
            if (tasks == null)
            {
                return;
            }

            // Deleted tasks are left out and the rest are shown in Sequence order, with Sequence
            // in the # column.
            foreach (var task in tasks.Where(t => !t.IsDeleted).OrderBy(t => t.Sequence))
            {
                // Takes the first available task with the same Id; falls back to TaskId when the
                // list is null, nothing matches or the name is null.
                var taskName = _availableTasks?.Where(t => t.Id == task.TaskId).Select(t => t.TaskName).FirstOrDefault() ?? task.TaskId;
                int row = _taskGrid.Rows.Add(task.Sequence, taskName);
                _taskGrid.Rows[row].Tag = task;
            }
        }

        private void OnConfigurationChanged()
        {
            ConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnConfigurationReady(ConfigurationReadyEventArgs.ConfigurationReadyState state)
        {
            ConfigurationReady?.Invoke(this, new ConfigurationReadyEventArgs { ScheduleConfigurationControlReadyState = state });
        }

        /// <summary>
        /// Opens the trigger dialog for a new trigger (trigger null) or an existing one; a new
        /// trigger confirmed with OK is added to the schedule.
        /// </summary>
        private void EditTrigger(OfflineScheduleTrigger trigger)
        {
            // Without a schedule the add buttons and double-clicks do nothing.
            if (Schedule == null)
            {
                return;
            }

            // The using block disposes the dialog after it closes.
            using (var form = new ScheduleTriggerForm())
            {
                form.SelectedLanguage = SelectedLanguage;
                form.OfflineSchedule = Schedule;
                form.OfflineScheduleTrigger = trigger;
                // Cancel, or a dialog that returns no trigger, leaves the schedule untouched and
                // raises no event. For an existing trigger only the refresh and the change event
                // follow, because nothing here copies values back.
                if (form.ShowDialog(this) == DialogResult.OK && form.OfflineScheduleTrigger != null)
                {
                    if (trigger == null)
                    {
                        // A new trigger is linked to the schedule's Id before it joins the list.
                        form.OfflineScheduleTrigger.ScheduleId = Schedule.Id;
                        // The list is created the first time it is needed.
                        if (Schedule.OfflineScheduledTriggers == null)
                        {
                            Schedule.OfflineScheduledTriggers = new List<OfflineScheduleTrigger>();
                        }
                        Schedule.OfflineScheduledTriggers.Add(form.OfflineScheduleTrigger);
                    }

                    UpdateTriggerGrid();
                    OnConfigurationChanged();
                }
            }
        }

        /// <summary>
        /// Opens the task dialog for a new task (task null) or an existing one; a new task
        /// confirmed with OK is added to the schedule.
        /// </summary>
        private void EditTask(OfflineScheduleTask task)
        {
            if (Schedule == null)
            {
                return;
            }

            using (var form = new ScheduleTaskForm())
            {
                form.SelectedLanguage = SelectedLanguage;
                form.OfflineSchedule = Schedule;
                form.OfflineScheduleTask = task;
                // The dialog gets the same task list that the grid uses for names.
                form.AvailableTasks = AvailableTasks;
                if (form.ShowDialog(this) == DialogResult.OK && form.OfflineScheduleTask != null)
                {
                    if (task == null)
                    {
                        if (Schedule.OfflineScheduledTasks == null)
                        {
                            Schedule.OfflineScheduledTasks = new List<OfflineScheduleTask>();
                        }
                        Schedule.OfflineScheduledTasks.Add(form.OfflineScheduleTask);
                    }

                    // The schedule's task type is the task it runs first; the schedule list shows
                    // only schedules whose task type is one of the available tasks.
                    if (string.IsNullOrEmpty(Schedule.TaskType))
                    {
                        // Only filled while it is empty, so later tasks, and later changes to this
                        // task, leave it as it is.
                        Schedule.TaskType = form.OfflineScheduleTask.TaskId;
                    }

                    UpdateTaskGrid();
                    OnConfigurationChanged();
                }
            }
        }

        /// <summary>
        /// Removes the selected row's trigger or task from the schedule.
        /// </summary>
        private void RemoveSelected<T>(DataGridView grid, List<T> items) where T : class
        {
            // Each selected row's Tag is taken as T; rows without a matching Tag are dropped. With
            // MultiSelect off, at most one item results.
            var selected = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Tag as T).Where(t => t != null).ToList();
            // A null list or no selection returns without any change and without raising the
            // event.
            if (items == null || selected.Count == 0)
            {
                return;
            }

            // Removes the item from the schedule's own list instead of flagging it deleted, so it
            // disappears from the grid on refresh.
            selected.ForEach(item => items.Remove(item));
            // The method does not know which grid the list belongs to, so both grids are rebuilt.
            UpdateTriggerGrid();
            UpdateTaskGrid();
            OnConfigurationChanged();
        }

        private void NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // The comparison keeps a load of the same name from counting as an edit.
            if (Schedule != null && Schedule.Name != _nameTextBox.Text)
            {
                Schedule.Name = _nameTextBox.Text;
                OnConfigurationChanged();
            }
        }

        private void TriggerGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, so header double-clicks are ignored.
            if (_editEnabled && e.RowIndex >= 0)
            {
                // A row without a trigger Tag would give null here, which EditTrigger treats as a
                // new trigger.
                EditTrigger(_triggerGrid.Rows[e.RowIndex].Tag as OfflineScheduleTrigger);
            }
        }

        private void TaskGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_editEnabled && e.RowIndex >= 0)
            {
                EditTask(_taskGrid.Rows[e.RowIndex].Tag as OfflineScheduleTask);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // ConfigurationChanged is raised even when nothing was edited, before OK is reported.
            OnConfigurationChanged();
            OnConfigurationReady(ConfigurationReadyEventArgs.ConfigurationReadyState.Ok);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Cancel only reports Close; edits already written into the schedule are not undone
            // here.
            OnConfigurationReady(ConfigurationReadyEventArgs.ConfigurationReadyState.Close);
        }

        private static DataGridView CreateGrid(string name)
        {
            // The grids are read-only with single full-row selection, so editing happens only
            // through the dialogs.
            return new DataGridView
            {
                Name = name,
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = System.Drawing.Color.White
            };
        }

        private static FlowLayoutPanel CreateButtonBar(params Control[] buttons)
        {
            // Right-to-left flow puts the first button rightmost: Remove sits right of Add, and
            // Cancel right of OK.
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(buttons);
            return bar;
        }

        /// <summary>
        /// In each container the Fill control is added before the bottom bar, so docking leaves the
        /// bar its own strip and gives the rest to the fill control.
        /// </summary>
        private void InitializeComponent()
        {
            _tabControl = new TabControl { Name = "_tabControl", Dock = DockStyle.Fill };
            _tabGeneral = new TabPage { Name = "_tabGeneral" };
            _tabTriggers = new TabPage { Name = "_tabTriggers" };
            _tabActions = new TabPage { Name = "_tabActions" };
            _tabHistory = new TabPage { Name = "_tabHistory" };

            _nameLabel = new Label { Name = "_nameLabel", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            _nameTextBox = new TextBox { Name = "_nameTextBox", Location = new System.Drawing.Point(160, 12), Width = 400 };
            _nameTextBox.TextChanged += NameTextBox_TextChanged;
            _tabGeneral.Controls.Add(_nameLabel);
            _tabGeneral.Controls.Add(_nameTextBox);

            _triggerGrid = CreateGrid("_triggerGrid");
            _triggerGrid.Columns.Add("Id", "Id");
            _triggerGrid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Enabled", HeaderText = "Enabled" });
            _triggerGrid.Columns.Add("Type", "Type");
            _triggerGrid.Columns.Add("Details", "Details");
            _triggerGrid.Columns["Details"].FillWeight = 300;
            _triggerGrid.CellDoubleClick += TriggerGrid_CellDoubleClick;
            _addTriggerButton = new ThemeableButton { Name = "_addTriggerButton", AutoSize = true };
            _addTriggerButton.Click += (sender, e) => EditTrigger(null);
            _removeTriggerButton = new ThemeableButton { Name = "_removeTriggerButton", AutoSize = true };
            _removeTriggerButton.Click += (sender, e) => RemoveSelected(_triggerGrid, Schedule?.OfflineScheduledTriggers);
            _tabTriggers.Controls.Add(_triggerGrid);
            _tabTriggers.Controls.Add(CreateButtonBar(_removeTriggerButton, _addTriggerButton));

            _taskGrid = CreateGrid("_taskGrid");
            _taskGrid.Columns.Add("Sequence", "#");
            _taskGrid.Columns.Add("Task", "Task");
            _taskGrid.CellDoubleClick += TaskGrid_CellDoubleClick;
            _addTaskButton = new ThemeableButton { Name = "_addTaskButton", AutoSize = true };
            _addTaskButton.Click += (sender, e) => EditTask(null);
            _removeTaskButton = new ThemeableButton { Name = "_removeTaskButton", AutoSize = true };
            _removeTaskButton.Click += (sender, e) => RemoveSelected(_taskGrid, Schedule?.OfflineScheduledTasks);
            _tabActions.Controls.Add(_taskGrid);
            _tabActions.Controls.Add(CreateButtonBar(_removeTaskButton, _addTaskButton));

            _historyControl = new ScheduleHistoryControl { Name = "_historyControl", Dock = DockStyle.Fill };
            _tabHistory.Controls.Add(_historyControl);

            _tabControl.TabPages.AddRange(new[] { _tabGeneral, _tabTriggers, _tabActions, _tabHistory });

            _okButton = new ThemeableButton { Name = "_okButton", AutoSize = true };
            _okButton.Click += OkButton_Click;
            _cancelButton = new ThemeableButton { Name = "_cancelButton", AutoSize = true };
            _cancelButton.Click += CancelButton_Click;
            _buttonPanel = CreateButtonBar(_cancelButton, _okButton);
            _buttonPanel.Name = "_buttonPanel";

            this.Controls.Add(_tabControl);
            this.Controls.Add(_buttonPanel);
            this.Name = "ScheduleConfigurationControl";
            this.Size = new System.Drawing.Size(784, 461);
        }
    }
}
