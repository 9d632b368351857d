/*
 * Hosts a ScheduleConfigurationControl in a dialog window and passes the caller's schedule model,
 * task list, execution history and controller into it. Setting OfflineModel or AvailableTasks
 * pushes both values into the control, but only once a model exists, so either may be assigned
 * first. When the control raises ConfigurationReady, the form turns its state into a DialogResult
 * and closes. ConfigurationChanged keeps the form's model in step with the control's.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Common.Objects.Account;
using galvotor.Common.UI.Scheduling.Controller;
using galvotor.Common.UI.Scheduling.Controls;
using galvotor.Common.UI.Scheduling.Model;
using galvotor.Library.UI.Style.Helper;

namespace galvotor.Common.UI.Scheduling.Forms
{
    public class ScheduleConfigurationForm : Form
    {
        private string m_SelectedLanguage;

        private ScheduleModel m_OfflineModel;

        private List<OfflineTask> m_AvailableTasks;

        private global::System.ComponentModel.IContainer components;

        private ScheduleConfigurationControl scheduleConfigurationControl;

        public ScheduleConfigurationForm()
        {
            InitializeComponent();
            SelectedLanguage = LanguageSetter.GlobalLanguageCode;
            scheduleConfigurationControl.ConfigurationReady += ScheduleConfigurationControl_ConfigurationReady;
            scheduleConfigurationControl.ConfigurationChanged += scheduleConfigurationControl_ConfigurationChanged;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedLanguage
        {
            get
            {
                // A null or empty value falls back to the global language code. It is assigned
                // through the setter, so UpdateLanguage also runs for the fallback.
                if (string.IsNullOrEmpty(m_SelectedLanguage))
                {
                    SelectedLanguage = LanguageSetter.GlobalLanguageCode;
                }

                return m_SelectedLanguage;
            }
            set
            {
                m_SelectedLanguage = value;
                UpdateLanguage();
            }
        }

        /// <summary>
        /// Does nothing here; a derived form can override it to react each time SelectedLanguage is
        /// assigned.
        /// </summary>
        protected virtual void UpdateLanguage()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScheduleModel OfflineModel
        {
            get { return m_OfflineModel; }
            set
            {
                m_OfflineModel = value;
                UpdateForm();
            }
        }
        
        /// <summary>
        /// Reads and writes go straight to the hosted control, so the form keeps no copy of the
        /// history.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OfflineScheduleExecution> ScheduleExecutionHistory
        {
            get { return scheduleConfigurationControl.ScheduleExecutionHistory; }
            set { scheduleConfigurationControl.ScheduleExecutionHistory = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OfflineTask> AvailableTasks
        {
            get { return m_AvailableTasks; }
            set
            {
                m_AvailableTasks = value;
                // UpdateForm ignores calls until OfflineModel is non-null, then copies the current
                // model and task list together.
                UpdateForm();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScheduleController ScheduleController
        {
            get { return scheduleConfigurationControl.ScheduleController; }
            set { scheduleConfigurationControl.ScheduleController = value; }
        }

        /// <summary>
        /// Wired to the hosted control's Load event, so editing is switched on and the language
        /// handed over when the control loads.
        /// </summary>
        private void ScheduleConfigurationForm_Load(object sender, System.EventArgs e)
        {
            scheduleConfigurationControl.EditEnabled = true;
            scheduleConfigurationControl.SelectedLanguage = SelectedLanguage;
        }

        private void UpdateForm()
        {
            if (m_OfflineModel != null)
            {
                // The window title becomes the schedule's name; OfflineSchedule must be non-null
                // here or this line throws.
                Text = m_OfflineModel.OfflineSchedule.Name;

                scheduleConfigurationControl.ScheduleModel = m_OfflineModel;
                scheduleConfigurationControl.AvailableTasks = AvailableTasks;
            }
        }

        private void ScheduleConfigurationControl_ConfigurationReady(object sender, ScheduleConfigurationControl.ConfigurationReadyEventArgs e)
        {
            // Close maps to Cancel, Ok to OK and any other state to Abort, which is the value
            // ShowDialog returns to the caller.
            switch (e.ScheduleConfigurationControlReadyState)
            {
                case ScheduleConfigurationControl.ConfigurationReadyEventArgs.ConfigurationReadyState.Close:
                    DialogResult = DialogResult.Cancel;
                    break;
                case ScheduleConfigurationControl.ConfigurationReadyEventArgs.ConfigurationReadyState.Ok:
                    DialogResult = DialogResult.OK;
                    break;
                default:
                    DialogResult = DialogResult.Abort;
                    break;
            }

            Close();
        }
        
        private void scheduleConfigurationControl_ConfigurationChanged(object sender, System.EventArgs e)
        {
            // Writes the field rather than the property, so UpdateForm is not rerun and the same
            // model is not handed back to the control.
            m_OfflineModel = scheduleConfigurationControl.ScheduleModel;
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
            scheduleConfigurationControl = new ScheduleConfigurationControl();
            SuspendLayout();
            // 
            // scheduleConfigurationControl
            // 
            scheduleConfigurationControl.AutoSize = true;
            scheduleConfigurationControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            scheduleConfigurationControl.AvailableTasks = null;
            scheduleConfigurationControl.Dock = DockStyle.Fill;
            scheduleConfigurationControl.EditEnabled = true;
            scheduleConfigurationControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            scheduleConfigurationControl.ForeColor = System.Drawing.Color.Black;
            scheduleConfigurationControl.Location = new System.Drawing.Point(0, 0);
            scheduleConfigurationControl.Margin = new Padding(0);
            scheduleConfigurationControl.Name = "scheduleConfigurationControl";
            scheduleConfigurationControl.Size = new System.Drawing.Size(784, 461);
            scheduleConfigurationControl.TabIndex = 0;
            scheduleConfigurationControl.Load += new System.EventHandler(this.ScheduleConfigurationForm_Load);
            // 
            // ScheduleConfigurationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(784, 461);
            Controls.Add(scheduleConfigurationControl);
            Name = "ScheduleConfigurationForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "OfflineScheduleConfigurationForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
