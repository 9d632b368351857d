using galvotor.Common.Objects.Account;
using galvotor.Common.UI.Scheduling.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Common.UI.Scheduling.Forms
{
	public class ScheduleTriggerForm : galvotor.Library.UI.Style.ThemeableForms.ThemeableFormBase
	{
		// Variables - privates
		#region VARIABLES

		private OfflineSchedule _offlineSchedule;
		private OfflineScheduleTrigger _offlineScheduleTrigger;

		private System.ComponentModel.IContainer components = null;
		private ScheduleTriggerControl _scheduleTriggerControl1;

		#endregion VARIABLES

		// Constructors
		#region CONSTRUCTORS

		public ScheduleTriggerForm()
		{
			InitializeComponent();

			_scheduleTriggerControl1.ConfigurationReady += ScheduleTriggerControl1_ConfigurationReady;
			_scheduleTriggerControl1.ConfigurationChanged += _scheduleTriggerControl1_ConfigurationChanged;
		}
		#endregion CONSTRUCTORS

		// Properties
		#region PROPERTIES

		public OfflineSchedule OfflineSchedule { get => _offlineSchedule; set => _offlineSchedule = value; }
		public OfflineScheduleTrigger OfflineScheduleTrigger { get => _offlineScheduleTrigger; set => _offlineScheduleTrigger = value; }

		#endregion PROPERTIES

		// Eventhandling
		#region EVENTHANDLING

		private void ScheduleTriggerForm_Shown(object sender, EventArgs e)
		{
			LoadScheduleTriggerControl();
		}

		private void LoadScheduleTriggerControl()
		{
			if (this.OfflineSchedule != null)
			{
				this.Text = this.OfflineSchedule.Name;

				_scheduleTriggerControl1.OfflineScheduleId = OfflineSchedule.Id;
				_scheduleTriggerControl1.OfflineScheduleStartDateTime = OfflineSchedule.ScheduleStartDateTime;
				_scheduleTriggerControl1.OfflineScheduleTrigger = this.OfflineScheduleTrigger;
				_scheduleTriggerControl1.ShowOfflineScheduleTrigger();
			}
		}

		private void ScheduleTriggerControl1_ConfigurationReady(object sender, ScheduleTriggerControl.ConfigurationReadyEventArgs e)
		{

			switch (e.ScheduleTriggerControlReadyState)
			{
				case ScheduleTriggerControl.ConfigurationReadyEventArgs.ConfigurationReadyState.Close:
					this.DialogResult = DialogResult.Cancel;
					break;
				case ScheduleTriggerControl.ConfigurationReadyEventArgs.ConfigurationReadyState.Ok:
					this.DialogResult = DialogResult.OK;
					break;
				default:
					this.DialogResult = DialogResult.Abort;
					break;
			}

			this.Close();
		}

		private void _scheduleTriggerControl1_ConfigurationChanged(object sender, EventArgs e)
		{
			this.OfflineScheduleTrigger = _scheduleTriggerControl1.OfflineScheduleTrigger;
		}


		#endregion EVENTHANDLING

		// Disposings
		#region DISPOSE

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion DISPOSE

		// Component Designer generated code
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			OfflineScheduleTrigger offlineScheduleTrigger1 = new OfflineScheduleTrigger();
			_scheduleTriggerControl1 = new ScheduleTriggerControl();
			SuspendLayout();

			_scheduleTriggerControl1.AutoSize = true;
			_scheduleTriggerControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_scheduleTriggerControl1.AutoValidate = AutoValidate.EnablePreventFocusChange;
			_scheduleTriggerControl1.Dock = DockStyle.Fill;
			_scheduleTriggerControl1.Font = new Font("Segoe UI", 10f);
			_scheduleTriggerControl1.ForeColor = Color.Black;
			_scheduleTriggerControl1.Location = new Point(0, 0);
			_scheduleTriggerControl1.Margin = new Padding(0);
			_scheduleTriggerControl1.Name = "_scheduleTriggerControl1";
			_scheduleTriggerControl1.OfflineScheduleId = null;
			_scheduleTriggerControl1.OfflineScheduleStartDateTime = DateTimeOffset.MinValue;
			offlineScheduleTrigger1.CronStatement = null;
			offlineScheduleTrigger1.Enabled = 0;
			offlineScheduleTrigger1.EndBoundryDateTime = DateTimeOffset.MinValue;
			offlineScheduleTrigger1.ExpireEnable = 0;
			offlineScheduleTrigger1.Id = "";
			offlineScheduleTrigger1.IsDeleted = false;
			offlineScheduleTrigger1.LocalTimeStamp = DateTimeOffset.MinValue;
			offlineScheduleTrigger1.RepeatTaskDurationPeriodId = 0;
			offlineScheduleTrigger1.RepeatTaskEnable = 0;
			offlineScheduleTrigger1.RepeatTaskEveryPeriodId = 0;
			offlineScheduleTrigger1.Schedule = null;
			offlineScheduleTrigger1.ScheduleId = null;
			offlineScheduleTrigger1.SelectedScheduleRecurrenceDefinitionSerialized = null;
			offlineScheduleTrigger1.SelectedScheduleRecurrenceDefinitionType = null;
			offlineScheduleTrigger1.ServerTimeStamp = DateTimeOffset.MinValue;
			offlineScheduleTrigger1.StartBoundryDateTime = DateTimeOffset.MinValue;
			_scheduleTriggerControl1.OfflineScheduleTrigger = offlineScheduleTrigger1;
			_scheduleTriggerControl1.Size = new Size(915, 603);
			_scheduleTriggerControl1.TabIndex = 0;

			AutoScaleDimensions = new SizeF(7f, 17f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(915, 603);
			Controls.Add(this._scheduleTriggerControl1);
			Margin = new Padding(3, 4, 3, 4);
			Name = "ScheduleTriggerForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "UploadBackupReschedulingForm";

			Shown += ScheduleTriggerForm_Shown;

			ResumeLayout(false);
			PerformLayout();
		}


		#endregion

	}
}
