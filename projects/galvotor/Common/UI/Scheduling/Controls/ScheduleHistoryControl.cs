/*
 * Displays a list of schedule executions in a grid, newest planned run first. The names of four
 * execution properties are read once in the constructor. Each time ScheduleExecutionHistory is
 * set, UpdateControl rebinds the grid, shows only the listed columns, formats the three date
 * columns and sorts by planned time.
 */
using  galvotor.Common.Objects.Account;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using galvotor.Common.Resources.Properties;
using galvotor.Library.Generics;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace galvotor.Common.UI.Scheduling.Controls
{
	public partial class ScheduleHistoryControl : ThemeableUserControlBase
	{
      
        List<OfflineScheduleExecution> _scheduleExecutionHistory;


        string _startExecutionDateTimePropName;
		string _plannedExecutionDateTimePropName;
        string _executionStatusPropName;
		string _endExecutionDateTimePropName;
		string expandButtonFieldName;

        public ScheduleHistoryControl()
		{
			// Names are taken from lambda expressions and later compared against
			// GridColumn.FieldName to pick columns.
			_executionStatusPropName = ReflectionHelper.GetPropertyNameFromExpression<OfflineScheduleExecution>(m=> m.ExecutionStatus);
			_plannedExecutionDateTimePropName = ReflectionHelper.GetPropertyNameFromExpression<OfflineScheduleExecution>(m => m.PlannedExecutionDateTime);
			_startExecutionDateTimePropName = ReflectionHelper.GetPropertyNameFromExpression<OfflineScheduleExecution>(m => m.StartExecutionDateTime);
			_endExecutionDateTimePropName = ReflectionHelper.GetPropertyNameFromExpression<OfflineScheduleExecution>(m => m.EndExecutionDateTime);
			
			
			expandButtonFieldName = "TEST";

			InitializeComponent();

			// Must run after InitializeComponent, which creates _dataGrid.
			SetUpGrid();
		}


		private void SetUpGrid()
		{
			// Adds a button column with a folder icon, keyed by expandButtonFieldName so that
			// SetVisibleProperty keeps it visible.
			_dataGrid.SetRowButtonColumn(expandButtonFieldName, Resources.Properties.Resources.folder_26px);
			_dataGrid.RowButtonClick += _dataGrid_RowButtonClick;
		}

		private void _dataGrid_RowButtonClick(object sender, RowButtonEventArgs e)
		{
			var scheduleExecution = e.Row;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<OfflineScheduleExecution> ScheduleExecutionHistory
		{
			get
			{
				return _scheduleExecutionHistory;
			}

			set
			{
				_scheduleExecutionHistory = value;
				UpdateControl();
			}
		}


	
		private void UpdateControl()
        {
            // Visibility, format and sort are set again on every assignment, after the grid is
            // rebound to the new list.
            _dataGrid.SetDataSource(_scheduleExecutionHistory);

			foreach (GridColumn gridColumn in _dataGrid.GridView.Columns)
			{
				SetVisibleProperty(gridColumn);
				SetFormat(gridColumn);
			}

			// A descending sort on planned time puts the latest execution at the top.
			_dataGrid.GridView.Columns[_plannedExecutionDateTimePropName].SortIndex = 0;
			_dataGrid.GridView.Columns[_plannedExecutionDateTimePropName].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
		}

		private void SetFormat(GridColumn gridColumn)
		{
			if (gridColumn.FieldName == _plannedExecutionDateTimePropName ||
				gridColumn.FieldName == _startExecutionDateTimePropName ||
				gridColumn.FieldName == _endExecutionDateTimePropName
			)
				gridColumn.DisplayFormat.FormatString = "yyyy/MM/dd - HH:mm:ss";
		}

		private void SetVisibleProperty(GridColumn gridColumn)
		{
			// The button column and the four execution fields are shown, and every other column is
			// hidden.
			if (gridColumn.FieldName == expandButtonFieldName ||
				gridColumn.FieldName == _executionStatusPropName ||
				gridColumn.FieldName == _plannedExecutionDateTimePropName ||
				gridColumn.FieldName == _startExecutionDateTimePropName ||
				gridColumn.FieldName == _endExecutionDateTimePropName
				)
				gridColumn.Visible = true;
			else
				gridColumn.Visible = false;
		}
	}
}
