using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    partial class ODataSAP4HanaCloudConnectionEditor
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
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.themeableLabel11 = new ThemeableLabel();
            this.themeableLabel3 = new ThemeableLabel();
            this.themeableLabel2 = new ThemeableLabel();
            this.comboBoxAuthenticationType = new ThemeableComboBox();
            this.textBoxEndPoint = new ThemeableTextBox();
            this.themeableLabel4 = new ThemeableLabel();
            this.textBoxAPIKey = new ThemeableTextBox();
            this.themeableLabel1 = new ThemeableLabel();
            this.textBoxUserName = new ThemeableTextBox();
            this.themeableLabel9 = new ThemeableLabel();
            this.textBoxPassword = new ThemeableTextBox();
            this.themeableLabel13 = new ThemeableLabel();
            this.themeableTextBox1 = new ThemeableTextBox();
            this.themeableTextBox2 = new ThemeableTextBox();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72F));
            this.tableLayoutPanel2.Controls.Add(this.themeableLabel11, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.themeableLabel3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.themeableLabel2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxAuthenticationType, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.textBoxEndPoint, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.themeableLabel4, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.textBoxAPIKey, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.themeableLabel1, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.textBoxUserName, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.themeableLabel9, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.textBoxPassword, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.themeableLabel13, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.themeableTextBox1, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.themeableTextBox2, 1, 6);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 7;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(648, 506);
            this.tableLayoutPanel2.TabIndex = 0;
            this.tableLayoutPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.ProfitXMLConnectionEditor_Paint);
            // 
            // themeableLabel11
            // 
            this.themeableLabel11.AutoSize = true;
            this.themeableLabel11.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel11.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableLabel11.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.themeableLabel11.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel11.Location = new System.Drawing.Point(3, 172);
            this.themeableLabel11.Name = "themeableLabel11";
            this.themeableLabel11.Size = new System.Drawing.Size(156, 19);
            this.themeableLabel11.TabIndex = 9;
            this.themeableLabel11.Text = "themeableLabel11";
            // 
            // themeableLabel3
            // 
            this.themeableLabel3.AutoSize = true;
            this.themeableLabel3.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel3.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableLabel3.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.themeableLabel3.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel3.Location = new System.Drawing.Point(3, 0);
            this.themeableLabel3.Name = "themeableLabel3";
            this.themeableLabel3.Size = new System.Drawing.Size(146, 19);
            this.themeableLabel3.TabIndex = 2;
            this.themeableLabel3.Text = "Webservice endpoint URL:";
            // 
            // themeableLabel2
            // 
            this.themeableLabel2.AutoSize = true;
            this.themeableLabel2.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableLabel2.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.themeableLabel2.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel2.Location = new System.Drawing.Point(3, 29);
            this.themeableLabel2.Name = "themeableLabel2";
            this.themeableLabel2.Size = new System.Drawing.Size(141, 19);
            this.themeableLabel2.TabIndex = 0;
            this.themeableLabel2.Text = "themeableLabel2";
            // 
            // comboBoxAuthenticationType
            // 
            this.comboBoxAuthenticationType.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxAuthenticationType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxAuthenticationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAuthenticationType.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.comboBoxAuthenticationType.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.comboBoxAuthenticationType.ForeColor = System.Drawing.Color.Black;
            this.comboBoxAuthenticationType.Location = new System.Drawing.Point(184, 33);
            this.comboBoxAuthenticationType.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxAuthenticationType.Name = "themeableComboBox1";
            this.comboBoxAuthenticationType.Size = new System.Drawing.Size(461, 26);
            this.comboBoxAuthenticationType.TabIndex = 1;
            // 
            // textBoxEndPoint
            // 
            this.textBoxEndPoint.AutoDisplayScrollBars = false;
            this.textBoxEndPoint.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.textBoxEndPoint.ForeColor = System.Drawing.Color.Black;
            this.textBoxEndPoint.Location = new System.Drawing.Point(184, 4);
            this.textBoxEndPoint.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxEndPoint.Name = "textBoxEndPoint";
            this.textBoxEndPoint.Size = new System.Drawing.Size(461, 25);
            this.textBoxEndPoint.TabIndex = 3;
            // 
            // themeableLabel4
            // 
            this.themeableLabel4.AutoSize = true;
            this.themeableLabel4.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel4.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableLabel4.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.themeableLabel4.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel4.Location = new System.Drawing.Point(3, 58);
            this.themeableLabel4.Name = "themeableLabel4";
            this.themeableLabel4.Size = new System.Drawing.Size(66, 19);
            this.themeableLabel4.TabIndex = 3;
            this.themeableLabel4.Text = "themeableLabel4";
            // 
            // textBoxAPIKey
            // 
            this.textBoxAPIKey.AutoDisplayScrollBars = false;
            this.textBoxAPIKey.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.textBoxAPIKey.ForeColor = System.Drawing.Color.Black;
            this.textBoxAPIKey.Location = new System.Drawing.Point(184, 62);
            this.textBoxAPIKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxAPIKey.Name = "textBoxAPIKey";
            this.textBoxAPIKey.Size = new System.Drawing.Size(461, 25);
            this.textBoxAPIKey.TabIndex = 4;
            this.textBoxAPIKey.UseSystemPasswordChar = true;
            // 
            // themeableLabel1
            // 
            this.themeableLabel1.AutoSize = true;
            this.themeableLabel1.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableLabel1.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.themeableLabel1.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel1.Location = new System.Drawing.Point(3, 87);
            this.themeableLabel1.Name = "themeableLabel1";
            this.themeableLabel1.Size = new System.Drawing.Size(87, 19);
            this.themeableLabel1.TabIndex = 1;
            this.themeableLabel1.Text = "themeableLabel1";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.AutoDisplayScrollBars = false;
            this.textBoxUserName.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.textBoxUserName.ForeColor = System.Drawing.Color.Black;
            this.textBoxUserName.Location = new System.Drawing.Point(183, 89);
            this.textBoxUserName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(463, 25);
            this.textBoxUserName.TabIndex = 5;
            // 
            // themeableLabel9
            // 
            this.themeableLabel9.AutoSize = true;
            this.themeableLabel9.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel9.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableLabel9.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.themeableLabel9.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel9.Location = new System.Drawing.Point(3, 114);
            this.themeableLabel9.Name = "themeableLabel9";
            this.themeableLabel9.Size = new System.Drawing.Size(81, 19);
            this.themeableLabel9.TabIndex = 6;
            this.themeableLabel9.Text = "themeableLabel9";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.AutoDisplayScrollBars = false;
            this.textBoxPassword.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.textBoxPassword.ForeColor = System.Drawing.Color.Black;
            this.textBoxPassword.Location = new System.Drawing.Point(184, 118);
            this.textBoxPassword.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(461, 25);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // themeableLabel13
            // 
            this.themeableLabel13.AutoSize = true;
            this.themeableLabel13.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel13.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableLabel13.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.None;
            this.themeableLabel13.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel13.Location = new System.Drawing.Point(3, 143);
            this.themeableLabel13.Name = "themeableLabel13";
            this.themeableLabel13.Size = new System.Drawing.Size(145, 19);
            this.themeableLabel13.TabIndex = 7;
            this.themeableLabel13.Text = "themeableLabel13";
            // 
            // themeableTextBox1
            // 
            this.themeableTextBox1.AutoDisplayScrollBars = false;
            this.themeableTextBox1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableTextBox1.ForeColor = System.Drawing.Color.Black;
            this.themeableTextBox1.Location = new System.Drawing.Point(184, 147);
            this.themeableTextBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.themeableTextBox1.Name = "themeableTextBox1";
            this.themeableTextBox1.Size = new System.Drawing.Size(461, 25);
            this.themeableTextBox1.TabIndex = 8;
            // 
            // themeableTextBox2
            // 
            this.themeableTextBox2.AutoDisplayScrollBars = false;
            this.themeableTextBox2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.themeableTextBox2.ForeColor = System.Drawing.Color.Black;
            this.themeableTextBox2.Location = new System.Drawing.Point(184, 176);
            this.themeableTextBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.themeableTextBox2.Name = "themeableTextBox2";
            this.themeableTextBox2.Size = new System.Drawing.Size(461, 25);
            this.themeableTextBox2.TabIndex = 10;
            this.themeableTextBox2.UseSystemPasswordChar = true;
            // 
            // ProfitXMLConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ProfitXMLConnectionEditor";
            this.Size = new System.Drawing.Size(648, 506);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ThemeableLabel themeableLabel1;
        private ThemeableLabel themeableLabel3;
        private ThemeableLabel themeableLabel2;
        private ThemeableComboBox comboBoxAuthenticationType;
        private ThemeableTextBox textBoxPassword;
        private ThemeableTextBox textBoxEndPoint;
        private ThemeableTextBox textBoxAPIKey;
        private ThemeableLabel themeableLabel4;
        private ThemeableTextBox textBoxUserName;
        private ThemeableLabel themeableLabel9;
        private ThemeableLabel themeableLabel13;
        private ThemeableTextBox themeableTextBox1;
        private ThemeableLabel themeableLabel11;
        private ThemeableTextBox themeableTextBox2;
    }
}
