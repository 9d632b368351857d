/*
 * Hosts a ScheduleTaskControl in a themed dialog for editing one task of an offline schedule. The
 * properties only store values, and nothing reaches the control until the form is shown. At that
 * point the schedule id, task list and task are passed in, and the control loads the task.
 * ConfigurationReady sets the DialogResult and closes the form, while ConfigurationChanged copies
 * the edited task back so the caller can read OfflineScheduleTask afterwards.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using galvotor.Common.Objects.Account;
using galvotor.Common.UI.Scheduling.Controls;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.Common.UI.Scheduling.Forms
{
    public class ScheduleTaskForm : ThemeableFormBase
    {
        private OfflineSchedule m_OfflineSchedule;

        private OfflineScheduleTask m_OfflineScheduleTask;

        private List<OfflineTask> m_AvailableTasks;

        private global::System.ComponentModel.IContainer components;

        private ScheduleTaskControl scheduleTaskControl;

        public ScheduleTaskForm()
        {
            InitializeComponent();
            scheduleTaskControl.ConfigurationReady += ScheduleAdministrationTaskControl_ConfigurationReady;
            scheduleTaskControl.ConfigurationChanged += scheduleAdministrationTaskControl_ConfigurationChanged;
        }

        /// <summary>
        /// Must be set before the form is shown; changes made after the Shown event never reach the
        /// control.
        /// </summary>
        public OfflineSchedule OfflineSchedule
        {
            get { return m_OfflineSchedule; }
            set { m_OfflineSchedule = value; }
        }

        public OfflineScheduleTask OfflineScheduleTask
        {
            get { return m_OfflineScheduleTask; }
            set { m_OfflineScheduleTask = value; }
        }

        public List<OfflineTask> AvailableTasks
        {
            get { return m_AvailableTasks; }
            set { m_AvailableTasks = value; }
        }

        private void ScheduleAdministrationTaskForm_Shown(object sender, System.EventArgs e)
        {
            Initialize();
        }
        
        private void Initialize()
        {
            // Without a schedule the control stays unconfigured, its inputs left at the null
            // values set in InitializeComponent.
            if (OfflineSchedule != null)
            {
                Text = OfflineSchedule.Name;
                scheduleTaskControl.AvailableTasks = AvailableTasks;
                scheduleTaskControl.OfflineScheduleId = OfflineSchedule.Id;
                scheduleTaskControl.OfflineScheduleTask = OfflineScheduleTask;
                // Called last, after the task list, schedule id and task have been assigned to the
                // control.
                scheduleTaskControl.LoadScheduleTask();
            }
        }

        private void ScheduleAdministrationTaskControl_ConfigurationReady(object sender, ScheduleTaskControl.ConfigurationReadyEventArgs e)
        {
            // Close gives Cancel, Ok gives OK and any other state Abort, which is what ShowDialog
            // returns to the caller.
            switch (e.ScheduleTaskControlReadyState)
            {
                case ScheduleTaskControl.ConfigurationReadyEventArgs.ConfigurationReadyState.Close:
                    DialogResult = DialogResult.Cancel;
                    break;
                case ScheduleTaskControl.ConfigurationReadyEventArgs.ConfigurationReadyState.Ok:
                    DialogResult = DialogResult.OK;
                    break;
                default:
                    DialogResult = DialogResult.Abort;
                    break;
            }

            Close();
        }
        
        private void scheduleAdministrationTaskControl_ConfigurationChanged(object sender, System.EventArgs e)
        {
            // Takes the control's current task, so the edited task is what the property returns
            // once the dialog ends.
            OfflineScheduleTask = scheduleTaskControl.OfflineScheduleTask;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            scheduleTaskControl = new ScheduleTaskControl();
            SuspendLayout();
            // 
            // scheduleAdministrationTaskControl
            // 
            scheduleTaskControl.AvailableTasks = null;
            scheduleTaskControl.Dock = DockStyle.Fill;
            scheduleTaskControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            scheduleTaskControl.ForeColor = System.Drawing.Color.Black;
            scheduleTaskControl.Location = new System.Drawing.Point(0, 0);
            scheduleTaskControl.Margin = new Padding(3, 4, 3, 4);
            scheduleTaskControl.Name = "scheduleAdministrationTaskControl";
            scheduleTaskControl.OfflineScheduleId = null;
            scheduleTaskControl.OfflineScheduleTask = null;
            scheduleTaskControl.Size = new System.Drawing.Size(714, 480);
            scheduleTaskControl.TabIndex = 0;
            // 
            // ScheduleAdministrationTaskForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(714, 480);
            Controls.Add(scheduleTaskControl);
            Margin = new Padding(3, 4, 3, 4);
            Name = "ScheduleAdministrationTaskForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Schedule Administration Task";
            Shown += new System.EventHandler(this.ScheduleAdministrationTaskForm_Shown);
            ResumeLayout(false);
        }
    }
}
