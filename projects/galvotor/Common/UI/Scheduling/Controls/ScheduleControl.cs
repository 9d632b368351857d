/*
 * Shows the schedules held in _models in a grid, with an embedded ScheduleConfigurationControl
 * below it, and turns the grid's add, edit and delete requests into changes on that list. Setting
 * ScheduleModels or AvailableTasks runs UpdateControl. That rebinds the grid through
 * UpdateBindings, then passes the selected model, the tasks and the execution history to the lower
 * control through UpdateHistoryControl. Only schedules whose UserId is empty are bound, and the
 * cell text is worked out per cell in GridView_CustomColumnDisplayText. Editing goes through a
 * modal ScheduleConfigurationForm whose result replaces the model in _models, while deleting only
 * marks schedules Cancelled.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using  galvotor.Common.Objects.Account;
using galvotor.Common.Resources.Properties;
using galvotor.Common.UI.Scheduling.Controller;
using galvotor.Common.UI.Scheduling.Forms;
using galvotor.Common.UI.Scheduling.Model;
using galvotor.Library.Extensions;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;


namespace galvotor.Common.UI.Scheduling.Controls
{
	public partial class ScheduleControl : ThemeableUserControlBase
	{
		/// <summary>
		/// The model behind the first selected grid row. It is refreshed on grid click, in
		/// UpdateControl and after an edit, and it is passed to the configuration control.
		/// </summary>
		private Model.ScheduleModel _selectedModel;
		/// <summary>
		/// Full list of schedule models. The grid shows only the subset with an empty UserId, so
		/// grid row positions do not map directly onto this list.
		/// </summary>
		private List<Model.ScheduleModel> _models = new List<Model.ScheduleModel>();
		/// <summary>
		/// Builds the text of the Triggers column; UpdateLanguage keeps its language in step with
		/// this control.
		/// </summary>
		private SchedulerTools _tool = new SchedulerTools();
        private LanguageItems _languageItems;
        private IScheduleExecutionHistoryProvider _scheduleExecutionHistoryProvider;
       
		private List<OfflineTask> _availableTasks;
        private Scheduling.Controller.ScheduleController _scheduleController;

		public ScheduleControl()
		{
			InitializeComponent();
			InitControls();
		}


        /// <summary>
        /// The language items are loaded before UpdateBindings runs, so the column captions use the
        /// current language.
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            _languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);

			UpdateBindings();
			_tool.SelectedLanguage = SelectedLanguage;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<Scheduling.Model.ScheduleModel> ScheduleModels
		{
			get
			{
				return _models;
			}
			set
			{
				// The caller's list is kept by reference, so AddRow, DeleteRows and EditRow change
				// that same list.
				_models = value;
				UpdateControl();
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IScheduleExecutionHistoryProvider ScheduleExecutionHistoryProvider
        {
            get { return _scheduleExecutionHistoryProvider; }
            set { _scheduleExecutionHistoryProvider = value; }
        }

        public List<OfflineTask> AvailableTasks
		{
			get
			{
				return _availableTasks;
			}
			set
			{
				// Setting the tasks runs UpdateControl, which also forwards them to the
				// configuration control.
				_availableTasks = value;
                UpdateControl();
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Scheduling.Controller.ScheduleController ScheduleController
        {
            get { return _scheduleController; }
            set { 
                // Also given to the embedded configuration control so both use the same
                // controller; EditRow passes it on to the dialog as well.
                _scheduleController = value;
                _configurationControl.ScheduleController = value;

            }
        }

        /// <summary>
        /// Refreshes in order: language and captions, grid binding, then selection and the lower
        /// panel. The selection is read after rebinding so it reflects the new data source.
        /// </summary>
        protected void UpdateControl()
		{
			UpdateLanguage();
			UpdateBindings();
			_selectedModel = GetSelectedModel();
            UpdateHistoryControl();
		}

		private void InitControls()
		{
			// Add, edit and delete are enabled so the grid raises RowCreating, RowEditing and
			// RowsDeleting, which this control handles itself.
			_grid.SelectionMode = DataGridContainer.SelectionModeEnum.SelectRow;
			_grid.AllowAddRows = true;
			_grid.AllowDeleteRows = true;
			_grid.AllowEditRows = true;

			_grid.GridView.Click += _grid_Click;
			_grid.GridView.CustomColumnDisplayText += GridView_CustomColumnDisplayText;
			_grid.RowCreating += Grid_RowCreating;
			_grid.RowEditing += Grid_RowEditing;
			_grid.RowsDeleting += Grid_RowsDeleting;
		}

		private void Grid_RowsDeleting(object sender, RowsDeletingEventArgs e)
		{
			// Rows are not removed. DeleteRows marks them Cancelled, and cancelling the event
			// stops the grid's own delete.
			DeleteRows(e.Rows.Cast<OfflineSchedule>());
			e.Cancel = true;
		}

		private void Grid_RowEditing(object sender, RowEditingEventArgs e)
		{
			// The grid's inline edit is cancelled and editing happens in the modal form opened by
			// EditRow.
			EditRow((OfflineSchedule)e.Row);
			e.Cancel = true;
		}

		private void Grid_RowCreating(object sender, RowCreatingEventArgs e)
		{
			// AddRow appends to _models and rebinds, so the grid's own row creation is cancelled.
			AddRow();
			e.Cancel = true;
		}

		private void UpdateBindings()
		{
			try
			{
				if (_models != null)
				{
					// AddRow sets UserId to "", so new schedules pass this filter and appear in
					// the grid.
					var itemSource = _models.Where(m => m.OfflineSchedule.UserId == "").Select(m => m.OfflineSchedule).ToList();

					ModifyGrid(itemSource);
					_grid.SetDataSource(itemSource);

					// Captions are set after SetDataSource because the bound columns come from the
					// data source.
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().Id)].Caption =  _languageItems.ScheduleControlScheduleColumnId;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().Name)].Caption =  _languageItems.ScheduleControlScheduleColumnName;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().OfflineScheduleStatus)].Caption =  _languageItems.ScheduleControlScheduleColumnStatus;

                    _grid.GridView.Columns[P.Get(() => new OfflineSchedule().ScheduleStartDateTime)].Visible = false;
                    _grid.GridView.Columns[P.Get(() => new OfflineSchedule().ScheduleExpiryDateTime)].Visible = false;
                    _grid.GridView.Columns[P.Get(() => new OfflineSchedule().MaxTotalScheduleExecutionCount)].Visible = false;
                    _grid.GridView.Columns[P.Get(() => new OfflineSchedule().NextScheduledRunDateTime)].Visible = false;
                    _grid.GridView.Columns[P.Get(() => new OfflineSchedule().LastRunExecutionStatus)].Visible = false;
                    _grid.GridView.Columns[P.Get(() => new OfflineSchedule().Properties)].Visible = false;
                    _grid.GridView.Columns[P.Get(() => new OfflineSchedule().Description)].Visible = false;


					// The unbound string columns are added only when absent, so repeated calls do
					// not duplicate them; their text comes from GridView_CustomColumnDisplayText.
					if (_grid.GridView.Columns[P.Get(() => new OfflineSchedule().Triggers)] == null)
						_grid.GridView.Columns.Add(new GridColumn() { FieldName = P.Get(() => new OfflineSchedule().Triggers), Caption =  _languageItems.ScheduleControlScheduleColumnTriggers, UnboundType = DevExpress.Data.UnboundColumnType.String });

					if (_grid.GridView.Columns[P.Get(() => new OfflineSchedule().NextScheduledRunDateTime)] == null)
						_grid.GridView.Columns.Add(new GridColumn() { FieldName = P.Get(() => new OfflineSchedule().NextScheduledRunDateTime), Caption =  _languageItems.ScheduleControlScheduleColumnNextRunDateTime, UnboundType = DevExpress.Data.UnboundColumnType.String });

					if (_grid.GridView.Columns[P.Get(() => new OfflineSchedule().LastRunDateTime)] == null)
                       _grid.GridView.Columns.Add(new GridColumn() { FieldName = P.Get(() => new OfflineSchedule().LastRunDateTime), Caption =  _languageItems.ScheduleControlScheduleColumnLastRunDateTime, UnboundType = DevExpress.Data.UnboundColumnType.String });

					// Positions start at 2, giving Id 2, Name 3, Status 4, Triggers 5, next run 6
					// and last run 7. In DevExpress a non-negative VisibleIndex also shows a
					// column, so NextScheduledRunDateTime is displayed after being hidden above.
					int visibleIndex = 2;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().Id)].VisibleIndex = visibleIndex++;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().Id)].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().Name)].VisibleIndex = visibleIndex++;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().OfflineScheduleStatus)].VisibleIndex = visibleIndex++;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().Triggers)].VisibleIndex = visibleIndex++;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().NextScheduledRunDateTime)].VisibleIndex = visibleIndex++;
					_grid.GridView.Columns[P.Get(() => new OfflineSchedule().LastRunDateTime)].VisibleIndex = visibleIndex++;

					_grid.GridView.BestFitColumns();
				}
			}
			catch (Exception ex)
			{
				// Any failure while binding or looking up a column is shown in a message box
				// instead of being passed on.
				MessageBox.Show(ex.Message);
			}
		}

		private void ModifyGrid(List<OfflineSchedule> itemSource)
		{
		}

		private void GridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			try
			{
				if (e.Value != null && e.Column.FieldName == P.Get(() => new OfflineSchedule().Id))
				{
					// The Id column shows a running number instead of the id: the model's position
					// in the full _models list plus one. For example, index 4 shows "5", and an id
					// that is not found gives -1 and shows "0".
					e.DisplayText = (_models.FindIndex(m => m.OfflineSchedule.Id == (string)e.Value) + 1).ToString();
				}
				else if (e.Value != null && e.Column.FieldName == P.Get(() => new OfflineSchedule().Name))
				{
					e.DisplayText = (string)e.Value;
				}
				else if (e.Value != null && e.Column.FieldName == P.Get(() => new OfflineSchedule().OfflineScheduleStatus))
				{
					e.DisplayText = e.Value.ToString();
				}
				else if (e.Column.FieldName == P.Get(() => new OfflineSchedule().Triggers))
				{
                    // ListSourceRowIndex indexes the filtered list that the grid is bound to, so
                    // the same filter is applied to _models before indexing.
                    // Only triggers with IsValid set are described.
                    var rowModel = _models.Where(m => m.OfflineSchedule.UserId == "").ElementAt(e.ListSourceRowIndex);
                    e.DisplayText = _tool.ListOfTriggersToTriggerDescription(rowModel.OfflineSchedule.OfflineScheduledTriggers.Where(m => m.IsValid).ToList());
				}
				else if (e.Column.FieldName == P.Get(() => new OfflineSchedule().NextScheduledRunDateTime) ||
					     e.Column.FieldName == P.Get(() => new OfflineSchedule().LastRunDateTime))
				{
                    if (e.Value != null)
                    {
                        // Values are converted to local time and formatted with the current thread
                        // culture; a null value shows as blank.
                        e.DisplayText = ((DateTimeOffset)e.Value).ToLocalTime().ToString(  "yyyy-MM-dd - HH:mm:ss", Thread.CurrentThread.CurrentCulture);
                    }
                    else
                    {
                        e.DisplayText = string.Empty;
                    }
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
    
        private void ScheduleControl_Load(object sender, System.EventArgs e)
        {
            // Wired in the designer to the embedded control's Load event. The lower panel is
            // read-only because edits go through the dialog in EditRow.
            _configurationControl.EditEnabled = false;
            _configurationControl.SelectedLanguage = SelectedLanguage;
        }

        private void UpdateHistoryControl()
        {
            // The panel is given the selection even when it is null, but history is fetched only
            // when the selected schedule has an id. With no provider set, the history becomes
            // null.
            _configurationControl.ScheduleModel = _selectedModel;
            _configurationControl.AvailableTasks = AvailableTasks;
   
            _configurationControl.SelectHistoryTab();
            var id = _selectedModel?.OfflineSchedule?.Id;

            if (id != null)
            {
                var history = _scheduleExecutionHistoryProvider?.GetHistory(id);
                _configurationControl.ScheduleExecutionHistory = history;
            }
        }

		private void AddRow()
		{
			var schedule = new OfflineSchedule();
			// An empty UserId makes the new schedule pass the grid filter in UpdateBindings.
			schedule.UserId = "";
			schedule.WindowsUserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
			schedule.AccountId = "";
			// The number counts every model in _models, including hidden ones. With 3 models the
			// new one is "Schedule 4"; an empty list gives "New Schedule".
			if (_models.Count > 0)
				schedule.Name = "Schedule " + (_models.Count + 1).ToString();
			else
				schedule.Name = "New Schedule";
			schedule.LocalTimeStamp = DateTime.UtcNow;
			schedule.ServerTimeStamp = DateTime.UtcNow;
			schedule.ScheduleStartDateTime = DateTime.UtcNow;
			schedule.OfflineScheduleStatus = Common.Objects.Account.Enums.OfflineScheduleStatusEnum.Inactive;
			schedule.OfflineScheduledTriggers = new List<OfflineScheduleTrigger>();
			schedule.OfflineScheduledTasks = new List<OfflineScheduleTask>();
			schedule.OfflineScheduleExecution = new OfflineScheduleExecution();
			// Links the execution record to the schedule through the Id as it reads at this point.
			schedule.OfflineScheduleExecution.ScheduleId = schedule.Id;
			var model = new ScheduleModel();
			model.OfflineSchedule = schedule;
			_models.Add(model);
			UpdateBindings();
		}

		private void DeleteRows(IEnumerable<OfflineSchedule> offlineSchedules)
		{
			foreach (var offlineSchedule in offlineSchedules)
			{
				var scheduleModel = GetScheduleModel(offlineSchedule.Id);
				// Deleting is a status change: the model stays in _models and in the grid, now
				// showing Cancelled.
				scheduleModel.OfflineSchedule.OfflineScheduleStatus = Common.Objects.Account.Enums.OfflineScheduleStatusEnum.Cancelled;
			}

			UpdateBindings();
		}

		private ScheduleModel GetScheduleModel(string scheduleId)
		{
			// FindIndex returns -1 for an unknown id, and indexing with it throws
			// ArgumentOutOfRangeException. Callers pass ids taken from bound rows.
			var index = _models.FindIndex(m => m.OfflineSchedule.Id == scheduleId);
			return _models[index];
		}

		private void EditRow(OfflineSchedule offlineSchedule)
		{
			_selectedModel = GetScheduleModel(offlineSchedule.Id);

			try
			{
				var frm = new ScheduleConfigurationForm();
				frm.ScheduleController = ScheduleController;
				_configurationControl.SelectedLanguage = SelectedLanguage;
				frm.OfflineModel = _selectedModel;
				frm.AvailableTasks = this.AvailableTasks;
				// Loads the history for the dialog; it is null when no provider is set.
				frm.ScheduleExecutionHistory = _scheduleExecutionHistoryProvider?.GetHistory(_selectedModel.OfflineSchedule.Id);

				if (frm.ShowDialog() == DialogResult.OK)
				{
					// On OK the dialog's model replaces the entry with the same Id in _models,
					// keeping its position, and then the grid and the lower panel are refreshed.
					// Any other result leaves everything unchanged.
					_selectedModel = frm.OfflineModel;
					var index = _models.FindIndex(m => m.OfflineSchedule.Id == _selectedModel.OfflineSchedule.Id);
					_models[index] = _selectedModel;
					UpdateBindings();
					UpdateHistoryControl();
				}

				frm.Dispose();
			}
			catch
            {
                throw;
			}
		}

		private void _grid_Click(object sender, System.EventArgs e)
		{
			_selectedModel = GetSelectedModel();
			UpdateHistoryControl();
		}

		private Model.ScheduleModel GetSelectedModel()
		{
			// Only the first selected row is used, and its schedule is looked up in _models by Id.
			// The result is null when nothing is selected or no model matches.
			var selectedRows = _grid.GridView.GetSelectedRows();

			if (selectedRows != null && selectedRows.Count() > 0)
			{
				var offlineSchedule = (OfflineSchedule)_grid.GridView.GetRow(selectedRows[0]);
				return _models.Where(m => m.OfflineSchedule.Id == offlineSchedule.Id).FirstOrDefault();
			}

			return null;
		}
	}
}
