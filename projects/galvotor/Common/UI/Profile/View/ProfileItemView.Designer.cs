namespace galvotor.Common.UI.Profile.View
{
    partial class ProfileItemView
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelHeader = new System.Windows.Forms.TableLayoutPanel();
            this._labelTextBoxDisplayName = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this._labelComboBoxObjectType = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.comboBoxObjectType = new galvotor.Library.UI.Style.ThemeableControls.ThemeableComboBox();
            this.textBoxDisplayName = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
            this._groupBoxProperties = new System.Windows.Forms.GroupBox();
            this.panelProfileObjectEditor = new System.Windows.Forms.Panel();
            this._buttonTestProfile = new galvotor.Library.UI.Style.ThemeableControls.ThemeableButton();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelHeader.SuspendLayout();
            this._groupBoxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelHeader, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this._groupBoxProperties, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this._buttonTestProfile, 0, 2);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 4;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(646, 552);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // tableLayoutPanelHeader
            // 
            this.tableLayoutPanelHeader.ColumnCount = 2;
            this.tableLayoutPanelHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 292F));
            this.tableLayoutPanelHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelHeader.Controls.Add(this._labelTextBoxDisplayName, 0, 1);
            this.tableLayoutPanelHeader.Controls.Add(this._labelComboBoxObjectType, 0, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.comboBoxObjectType, 1, 0);
            this.tableLayoutPanelHeader.Controls.Add(this.textBoxDisplayName, 1, 1);
            this.tableLayoutPanelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelHeader.Location = new System.Drawing.Point(3, 4);
            this.tableLayoutPanelHeader.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanelHeader.Name = "tableLayoutPanelHeader";
            this.tableLayoutPanelHeader.RowCount = 2;
            this.tableLayoutPanelHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelHeader.Size = new System.Drawing.Size(640, 76);
            this.tableLayoutPanelHeader.TabIndex = 0;
            // 
            // _labelTextBoxDisplayName
            // 
            this._labelTextBoxDisplayName.AutoSize = true;
            this._labelTextBoxDisplayName.BackColor = System.Drawing.Color.Transparent;
            this._labelTextBoxDisplayName.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._labelTextBoxDisplayName.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
            this._labelTextBoxDisplayName.ForeColor = System.Drawing.Color.Black;
            this._labelTextBoxDisplayName.Location = new System.Drawing.Point(3, 38);
            this._labelTextBoxDisplayName.Name = "_labelTextBoxDisplayName";
            this._labelTextBoxDisplayName.Size = new System.Drawing.Size(117, 19);
            this._labelTextBoxDisplayName.TabIndex = 2;
            this._labelTextBoxDisplayName.Text = "_labelTextBoxDisplayName";
            // 
            // _labelComboBoxObjectType
            // 
            this._labelComboBoxObjectType.AutoSize = true;
            this._labelComboBoxObjectType.BackColor = System.Drawing.Color.Transparent;
            this._labelComboBoxObjectType.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._labelComboBoxObjectType.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
            this._labelComboBoxObjectType.ForeColor = System.Drawing.Color.Black;
            this._labelComboBoxObjectType.Location = new System.Drawing.Point(3, 0);
            this._labelComboBoxObjectType.Name = "_labelComboBoxObjectType";
            this._labelComboBoxObjectType.Size = new System.Drawing.Size(143, 19);
            this._labelComboBoxObjectType.TabIndex = 0;
            this._labelComboBoxObjectType.Text = "_labelComboBoxObjectType";
            // 
            // comboBoxObjectType
            // 
            this.comboBoxObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxObjectType.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.comboBoxObjectType.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
            this.comboBoxObjectType.ForeColor = System.Drawing.Color.Black;
            this.comboBoxObjectType.FormattingEnabled = true;
            this.comboBoxObjectType.Location = new System.Drawing.Point(295, 4);
            this.comboBoxObjectType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxObjectType.Name = "comboBoxObjectType";
            this.comboBoxObjectType.Size = new System.Drawing.Size(259, 25);
            this.comboBoxObjectType.TabIndex = 1;
            this.comboBoxObjectType.SelectedIndexChanged += new System.EventHandler(this.comboBoxObjectType_SelectedIndexChanged);
            // 
            // textBoxDisplayName
            // 
            this.textBoxDisplayName.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.textBoxDisplayName.ForeColor = System.Drawing.Color.Black;
            this.textBoxDisplayName.Location = new System.Drawing.Point(295, 42);
            this.textBoxDisplayName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.Size = new System.Drawing.Size(259, 25);
            this.textBoxDisplayName.TabIndex = 3;
            // 
            // _groupBoxProperties
            // 
            this._groupBoxProperties.Controls.Add(this.panelProfileObjectEditor);
            this._groupBoxProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBoxProperties.Location = new System.Drawing.Point(3, 142);
            this._groupBoxProperties.Name = "_groupBoxProperties";
            this._groupBoxProperties.Size = new System.Drawing.Size(640, 407);
            this._groupBoxProperties.TabIndex = 1;
            this._groupBoxProperties.TabStop = false;
            this._groupBoxProperties.Text = "Properties";
            // 
            // panelProfileObjectEditor
            // 
            this.panelProfileObjectEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProfileObjectEditor.Location = new System.Drawing.Point(3, 21);
            this.panelProfileObjectEditor.Name = "panelProfileObjectEditor";
            this.panelProfileObjectEditor.Size = new System.Drawing.Size(634, 383);
            this.panelProfileObjectEditor.TabIndex = 0;
            // 
            // _buttonTestProfile
            // 
            this._buttonTestProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonTestProfile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonTestProfile.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._buttonTestProfile.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
            this._buttonTestProfile.ForeColor = System.Drawing.Color.Black;
            this._buttonTestProfile.Location = new System.Drawing.Point(523, 104);
            this._buttonTestProfile.Name = "_buttonTestProfile";
            this._buttonTestProfile.Size = new System.Drawing.Size(120, 32);
            this._buttonTestProfile.TabIndex = 2;
            this._buttonTestProfile.Text = "Test";
            this._buttonTestProfile.UseCompatibleTextRendering = true;
            this._buttonTestProfile.UseVisualStyleBackColor = true;
            this._buttonTestProfile.Visible = false;
            this._buttonTestProfile.Click += new System.EventHandler(this.buttonTestProfile_Click);
            // 
            // ProfileItemView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ProfileItemView";
            this.Size = new System.Drawing.Size(646, 552);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelHeader.ResumeLayout(false);
            this.tableLayoutPanelHeader.PerformLayout();
            this._groupBoxProperties.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelHeader;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel _labelComboBoxObjectType;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableComboBox comboBoxObjectType;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel _labelTextBoxDisplayName;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox textBoxDisplayName;
        private System.Windows.Forms.GroupBox _groupBoxProperties;
        private System.Windows.Forms.Panel panelProfileObjectEditor;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableButton _buttonTestProfile;
    }
}
