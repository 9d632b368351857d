namespace galvotor.Common.UI.Scheduling.Controls
{
    partial class ScheduleTaskControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.thBtnScheduleTaskCancel = new galvotor.Library.UI.Style.ThemeableControls.ThemeableButton();
            this.thBtnScheduleTaskOk = new galvotor.Library.UI.Style.ThemeableControls.ThemeableButton();
            this.tblPnlLayout = new System.Windows.Forms.TableLayoutPanel();
            this.thLblSequence = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.thLblConcurrentExecutionAllowed = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.thLblTask = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.thChkConcurrentExecutionAllowed = new galvotor.Library.UI.Style.ThemeableControls.ThemeableCheckBox();
            this.thCmbTask = new galvotor.Library.UI.Style.ThemeableControls.ThemeableComboBox();
            this.thNumSequence = new galvotor.Library.UI.Style.ThemeableControls.ThemeableNumericTextBox();
            this.tblPnlLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // thBtnScheduleTaskCancel
            // 
            this.thBtnScheduleTaskCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.thBtnScheduleTaskCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.thBtnScheduleTaskCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.thBtnScheduleTaskCancel.ForeColor = System.Drawing.Color.Black;
            this.thBtnScheduleTaskCancel.Location = new System.Drawing.Point(611, 364);
            this.thBtnScheduleTaskCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.thBtnScheduleTaskCancel.Name = "thBtnScheduleTaskCancel";
            this.thBtnScheduleTaskCancel.Size = new System.Drawing.Size(120, 32);
            this.thBtnScheduleTaskCancel.TabIndex = 13;
            this.thBtnScheduleTaskCancel.Text = "Cancel";
            this.thBtnScheduleTaskCancel.UseCompatibleTextRendering = true;
            this.thBtnScheduleTaskCancel.UseVisualStyleBackColor = true;
            this.thBtnScheduleTaskCancel.Click += new System.EventHandler(this.thBtnScheduleTaskCancel_Click);
            // 
            // thBtnScheduleTaskOk
            // 
            this.thBtnScheduleTaskOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.thBtnScheduleTaskOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.thBtnScheduleTaskOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.thBtnScheduleTaskOk.ForeColor = System.Drawing.Color.Black;
            this.thBtnScheduleTaskOk.Location = new System.Drawing.Point(485, 364);
            this.thBtnScheduleTaskOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.thBtnScheduleTaskOk.Name = "thBtnScheduleTaskOk";
            this.thBtnScheduleTaskOk.Size = new System.Drawing.Size(120, 32);
            this.thBtnScheduleTaskOk.TabIndex = 12;
            this.thBtnScheduleTaskOk.Text = "Ok";
            this.thBtnScheduleTaskOk.UseCompatibleTextRendering = true;
            this.thBtnScheduleTaskOk.UseVisualStyleBackColor = true;
            this.thBtnScheduleTaskOk.Click += new System.EventHandler(this.thBtnScheduleTaskOk_Click);
            // 
            // tblPnlLayout
            // 
            this.tblPnlLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblPnlLayout.AutoSize = true;
            this.tblPnlLayout.ColumnCount = 2;
            this.tblPnlLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.12792F));
            this.tblPnlLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.87208F));
            this.tblPnlLayout.Controls.Add(this.thLblSequence, 0, 0);
            this.tblPnlLayout.Controls.Add(this.thLblConcurrentExecutionAllowed, 0, 1);
            this.tblPnlLayout.Controls.Add(this.thLblTask, 0, 2);
            this.tblPnlLayout.Controls.Add(this.thChkConcurrentExecutionAllowed, 1, 1);
            this.tblPnlLayout.Controls.Add(this.thCmbTask, 1, 2);
            this.tblPnlLayout.Controls.Add(this.thNumSequence, 1, 0);
            this.tblPnlLayout.Location = new System.Drawing.Point(4, 4);
            this.tblPnlLayout.Name = "tblPnlLayout";
            this.tblPnlLayout.RowCount = 4;
            this.tblPnlLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblPnlLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblPnlLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblPnlLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblPnlLayout.Size = new System.Drawing.Size(727, 353);
            this.tblPnlLayout.TabIndex = 14;
            // 
            // thLblSequence
            // 
            this.thLblSequence.AutoSize = true;
            this.thLblSequence.BackColor = System.Drawing.Color.Transparent;
            this.thLblSequence.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.thLblSequence.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this.thLblSequence.ForeColor = System.Drawing.Color.Black;
            this.thLblSequence.Location = new System.Drawing.Point(3, 0);
            this.thLblSequence.Name = "thLblSequence";
            this.thLblSequence.Size = new System.Drawing.Size(81, 19);
            this.thLblSequence.TabIndex = 0;
            this.thLblSequence.Text = "thLblSequence";
            // 
            // thLblConcurrentExecutionAllowed
            // 
            this.thLblConcurrentExecutionAllowed.AutoSize = true;
            this.thLblConcurrentExecutionAllowed.BackColor = System.Drawing.Color.Transparent;
            this.thLblConcurrentExecutionAllowed.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.thLblConcurrentExecutionAllowed.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this.thLblConcurrentExecutionAllowed.ForeColor = System.Drawing.Color.Black;
            this.thLblConcurrentExecutionAllowed.Location = new System.Drawing.Point(3, 28);
            this.thLblConcurrentExecutionAllowed.Name = "thLblConcurrentExecutionAllowed";
            this.thLblConcurrentExecutionAllowed.Size = new System.Drawing.Size(198, 19);
            this.thLblConcurrentExecutionAllowed.TabIndex = 0;
            this.thLblConcurrentExecutionAllowed.Text = "thLblConcurrentExecutionAllowed";
            // 
            // thLblTask
            // 
            this.thLblTask.AutoSize = true;
            this.thLblTask.BackColor = System.Drawing.Color.Transparent;
            this.thLblTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.thLblTask.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this.thLblTask.ForeColor = System.Drawing.Color.Black;
            this.thLblTask.Location = new System.Drawing.Point(3, 56);
            this.thLblTask.Name = "thLblTask";
            this.thLblTask.Size = new System.Drawing.Size(48, 19);
            this.thLblTask.TabIndex = 0;
            this.thLblTask.Text = "thLblTask";
            // 
            // thChkConcurrentExecutionAllowed
            // 
            this.thChkConcurrentExecutionAllowed.AutoSize = true;
            this.thChkConcurrentExecutionAllowed.BackColor = System.Drawing.Color.Transparent;
            this.thChkConcurrentExecutionAllowed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.thChkConcurrentExecutionAllowed.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.thChkConcurrentExecutionAllowed.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Italic;
            this.thChkConcurrentExecutionAllowed.ForeColor = System.Drawing.Color.Black;
            this.thChkConcurrentExecutionAllowed.Location = new System.Drawing.Point(302, 31);
            this.thChkConcurrentExecutionAllowed.Name = "thChkConcurrentExecutionAllowed";
            this.thChkConcurrentExecutionAllowed.Size = new System.Drawing.Size(12, 11);
            this.thChkConcurrentExecutionAllowed.TabIndex = 2;
            this.thChkConcurrentExecutionAllowed.UseVisualStyleBackColor = false;
            // 
            // thCmbTask
            // 
            this.thCmbTask.BackColor = System.Drawing.SystemColors.Window;
            this.thCmbTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thCmbTask.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.thCmbTask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.thCmbTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.thCmbTask.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this.thCmbTask.ForeColor = System.Drawing.Color.Black;
            this.thCmbTask.FormattingEnabled = true;
            this.thCmbTask.Location = new System.Drawing.Point(302, 59);
            this.thCmbTask.Name = "thCmbTask";
            this.thCmbTask.Size = new System.Drawing.Size(422, 26);
            this.thCmbTask.TabIndex = 3;
            // 
            // thNumSequence
            // 
            this.thNumSequence.AutoDisplayScrollBars = false;
            this.thNumSequence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thNumSequence.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.thNumSequence.ForeColor = System.Drawing.Color.Black;
            this.thNumSequence.InputType = galvotor.Library.UI.Style.ThemeableControls.Enum.InputTypeEnum.General;
            this.thNumSequence.Location = new System.Drawing.Point(302, 3);
            this.thNumSequence.Name = "thNumSequence";
            this.thNumSequence.Size = new System.Drawing.Size(422, 25);
            this.thNumSequence.TabIndex = 1;
            // 
            // ScheduleTaskControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tblPnlLayout);
            this.Controls.Add(this.thBtnScheduleTaskCancel);
            this.Controls.Add(this.thBtnScheduleTaskOk);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ScheduleTaskControl";
            this.Size = new System.Drawing.Size(734, 401);
            this.tblPnlLayout.ResumeLayout(false);
            this.tblPnlLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private galvotor.Library.UI.Style.ThemeableControls.ThemeableButton thBtnScheduleTaskCancel;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableButton thBtnScheduleTaskOk;
        private System.Windows.Forms.TableLayoutPanel tblPnlLayout;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel thLblSequence;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel thLblConcurrentExecutionAllowed;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel thLblTask;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableNumericTextBox thNumSequence;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableCheckBox thChkConcurrentExecutionAllowed;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableComboBox thCmbTask;
    }
}
