/*
 * Hosts a connection editor in a themed form with OK and Cancel buttons, and passes the connection
 * string straight through to that editor. The editor comes from the second constructor, which
 * first runs the parameterless one so the layout and translated texts are in place before the
 * editor is docked into the single table cell. Without an editor, ConnectionString reads null and
 * ignores writes.
 */
using galvotor.Library.Language;
using galvotor.Library.UI.Style.ThemeableForms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// A ConnectionDialog form, containing a connection editor.
    /// </summary>
    public class ConnectionDialog : ThemeableFormBase
    {
        private ConnectionEditorBase connectionEditor;
        private LanguageItems languageItems;
        private IContainer components;
        private Library.UI.Style.ThemeableControls.ThemeableButton btnCancel;
        private Library.UI.Style.ThemeableControls.ThemeableButton btnOk;
		private TableLayoutPanel tableLayoutPanel;

		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent because UpdateLanguage writes to the buttons, which
            // exist only once the designer code has created them.
            this.UpdateLanguage();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionDialog(ConnectionEditorBase connectionEditor)
            : this()
        {
            this.connectionEditor = connectionEditor;
            connectionEditor.Dock = DockStyle.Fill;
			// Cell (0,0) is the only cell the panel uses. Docking to Fill makes the editor resize
			// with the panel, which is anchored on all four sides.
			this.tableLayoutPanel.Controls.Add(connectionEditor, 0, 0);
		}

        /// <summary>
        /// Connection string property
        /// </summary>
        public string ConnectionString 
        { 
            get
            {
                return this.connectionEditor?.ConnectionString;
            } 
            set
            {
                if(this.connectionEditor != null)
                {
					this.connectionEditor.ConnectionString = value;
                }
            } 
        }

        /// <summary>
        /// Update language
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            this.languageItems = LanguageManager.Language<LanguageItems>(this.SelectedLanguage);
            this.Text = this.languageItems.ConnectionDialogTitle;
            this.btnOk.Text = this.languageItems.ConnectionDialogButtonOkText;
            this.btnCancel.Text = this.languageItems.ConnectionDialogButtonCancelText;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Library.UI.Style.ThemeableControls.ThemeableButton();
            this.btnOk = new Library.UI.Style.ThemeableControls.ThemeableButton();
			this.tableLayoutPanel = new TableLayoutPanel();
			this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 10F);
            this.btnCancel.FontStyle = Library.UI.Style.FontStyleEnum.Regular;
            this.btnCancel.ForeColor = Color.Black;
            this.btnCancel.Location = new Point(441, 345);
            this.btnCancel.Margin = new Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(140, 42);
			this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseCompatibleTextRendering = true;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new Font("Segoe UI", 10F);
            this.btnOk.FontStyle = Library.UI.Style.FontStyleEnum.Regular;
            this.btnOk.ForeColor = Color.Black;
            this.btnOk.Location = new Point(294, 345);
            this.btnOk.Margin = new Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(140, 42);
			this.btnOk.TabIndex = 5;
            this.btnOk.Text = "btnOk";
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.tableLayoutPanel.ColumnCount = 1;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel.Location = new Point(13, 13);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 325F));
			this.tableLayoutPanel.Size = new Size(568, 325);
			this.tableLayoutPanel.TabIndex = 6;
			// 
            // ConnectionDialog
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(593, 400);
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ConnectionDialog";
            this.ShowIcon = false;
            this.Text = "ConnectionDialog";
            this.ResumeLayout(false);
        }
    }
}
