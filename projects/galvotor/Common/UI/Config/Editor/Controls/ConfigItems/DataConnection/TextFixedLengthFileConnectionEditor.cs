/*
 * Edits a fixed-length text file connection as a grid of file locations and a lines-per-text-block
 * number, and turns them into a connection string and back. Setting ConnectionString parses the
 * string with TextFixedLengthConnectionStringBuilder, wraps each location for the grid, rebinds it
 * and fills the numeric box. Reading it rebuilds a connection object from the grid's list and the
 * box text and returns the builder's string. The constructor must run InitializeComponent, then
 * UpdateLanguage, then DataGrid_Init.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Library.DataProviders.TextFixedLength;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
	public class TextFixedLengthFileConnectionEditor : ConnectionEditorBase
	{
		#region FIELDS
		/// <summary>
		/// Grid rows. SetConnectionString replaces this list rather than clearing it, and
		/// GetConnectionString reads whatever list the field holds at that moment.
		/// </summary>
		List<FileLocationClass> _fileLocations = new List<FileLocationClass>();
        /// <summary>
        /// Null until UpdateLanguage runs. BindFileLocations dereferences it for the column
        /// caption.
        /// </summary>
        LanguageItems _languageItems;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel themeableLabel1;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel themeableLabel2;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel themeableLabel3;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel themeableLabel4;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel themeableLabel5;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableNumericTextBox themeableNumericTextBox1;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox themeableTextBox1;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox themeableTextBox2;
		private galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox themeableTextBox3;
		private galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar dataGridContainerWithToolbar1;
		#endregion

		#region CONSTRUCTORS, DESTRUCTORS
		public TextFixedLengthFileConnectionEditor()
		{
			InitializeComponent();
			// UpdateLanguage must run before any binding, because the grid caption reads
			// _languageItems.
			UpdateLanguage();
            // Sets up only the grid's editing behaviour and binds no data. Rows appear once the
            // ConnectionString setter has run.
            DataGrid_Init();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region PROPERTIES
		public override string ConnectionString
		{
			// Nothing is cached, so each read reflects the current grid rows and box text.
			get { return GetConnectionString(); }
			// Replaces the grid contents, so unsaved changes to the old list are dropped.
			set { SetConnectionString(value); }
		}
		#endregion

		#region METHODS
		protected override void UpdateLanguage()
		{
			base.UpdateLanguage();

			_languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);

			// Only the two visible labels are translated. Labels 3 to 5 and their text boxes are
			// hidden in InitializeComponent and keep their designer text.
			themeableLabel1.Text = _languageItems.TextFileFixedLengthConnectionEditorLabelFileLocations;
            themeableLabel2.Text = _languageItems.TextFileFixedLengthConnectionEditorLabelLinesPerTextBlock;
		}

		private string GetConnectionString()
		{
            TextFixedLengthConnectionObject textConnectionObject = new TextFixedLengthConnectionObject();
            // _fileLocations stays empty until the ConnectionString setter has run, so reading the
            // string first yields no file locations.
            textConnectionObject.FileLocations.AddRange(_fileLocations.Select(p => p.FileLocation));
			// The numeric box text is passed through unparsed; the integer input type is the only
			// check on it.
			textConnectionObject.LinesPerTextBlock = themeableNumericTextBox1.Text;
  
			TextFixedLengthConnectionStringBuilder builder = new TextFixedLengthConnectionStringBuilder();
			builder.SetTextConnectionObject(textConnectionObject);
			// The builder serializes the object it was given. A string set and then read back goes
			// through both conversions of this builder.
			return builder.ConnectionString;
		}

		private void SetConnectionString(string connectionString)
		{
			TextFixedLengthConnectionStringBuilder builder = new TextFixedLengthConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			TextFixedLengthConnectionObject textConnectionObject = builder.GetTextConnectionObject();

			// Each location is wrapped in its own object so the grid can edit it; edits in the
			// grid reach the connection string only through this list.
			_fileLocations = textConnectionObject.FileLocations.Select(p => new FileLocationClass(p)).ToList();
			// Binding has to come after the list is rebuilt, since the grid keeps the list
			// reference it was given.
			BindFileLocations();
            // LinesPerTextBlock is shown as text here and read back as text in
            // GetConnectionString.
            themeableNumericTextBox1.Text = textConnectionObject.LinesPerTextBlock.ToString();
		}

        /// <summary>
        /// The grid lets users add, edit and delete several rows at once; new and edited rows go
        /// through FileLocationEditForm.
        /// </summary>
        private void DataGrid_Init()
        {
            this.dataGridContainerWithToolbar1.AllowAddRows = true;
            this.dataGridContainerWithToolbar1.AllowEditRows = true;
            this.dataGridContainerWithToolbar1.AllowDeleteRows = true;
            // Multi-row selection lets a single delete remove several locations.
            this.dataGridContainerWithToolbar1.SelectionMode = DataGridContainer.SelectionModeEnum.MultiRow;
            this.dataGridContainerWithToolbar1.CustomEditForm = new FileLocationEditForm();
        }

        private void BindFileLocations()
        {
            // The grid writes its add, edit and delete changes into this same list, which is how
            // they reach GetConnectionString.
            dataGridContainerWithToolbar1.SetDataSource<FileLocationClass>(_fileLocations);
            // Column 0 is the only column of FileLocationClass the caption is set for; it needs
            // _languageItems, which UpdateLanguage fills in the constructor.
            dataGridContainerWithToolbar1.GridView.Columns[0].Caption = _languageItems.TextFileConnectionEditorGridFileLocationsColumnCaption;
        }

		/// <summary>
		/// Column 0 (28%) holds labels and column 1 (72%) holds inputs. Rows 1 to 4 are fixed at 39
		/// px, and row 0, the grid row, takes the rest: 506 - 4 × 39 = 350, which matches
		/// themeableLabel2 starting at y = 350.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.themeableLabel1 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
			this.themeableLabel2 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
			this.themeableLabel3 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
			this.themeableLabel4 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
			this.themeableLabel5 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
			this.themeableNumericTextBox1 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableNumericTextBox();
			this.themeableTextBox1 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
			this.themeableTextBox2 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
			this.themeableTextBox3 = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
			this.dataGridContainerWithToolbar1 = new galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72F));
			this.tableLayoutPanel1.Controls.Add(this.themeableLabel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.themeableLabel2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.themeableLabel3, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.themeableLabel4, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.themeableLabel5, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.themeableNumericTextBox1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.themeableTextBox1, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.themeableTextBox2, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.themeableTextBox3, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.dataGridContainerWithToolbar1, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tableLayoutPanel1.Name = StringResolver.Lookup(-499766628);
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(649, 506);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// themeableLabel1
			// 
			this.themeableLabel1.AutoSize = true;
			this.themeableLabel1.BackColor = System.Drawing.Color.Transparent;
			this.themeableLabel1.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableLabel1.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
			this.themeableLabel1.ForeColor = System.Drawing.Color.Black;
			this.themeableLabel1.Location = new System.Drawing.Point(3, 0);
			this.themeableLabel1.Name = StringResolver.Lookup(-499765311);
			this.themeableLabel1.Size = new System.Drawing.Size(101, 19);
			this.themeableLabel1.TabIndex = 0;
			this.themeableLabel1.Text = StringResolver.Lookup(-499765311);
			// 
			// themeableLabel2
			// 
			this.themeableLabel2.AutoSize = true;
			this.themeableLabel2.BackColor = System.Drawing.Color.Transparent;
			this.themeableLabel2.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableLabel2.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
			this.themeableLabel2.ForeColor = System.Drawing.Color.Black;
			this.themeableLabel2.Location = new System.Drawing.Point(3, 350);
			this.themeableLabel2.Name = StringResolver.Lookup(-499769230);
			this.themeableLabel2.Size = new System.Drawing.Size(160, 19);
			this.themeableLabel2.TabIndex = 0;
			this.themeableLabel2.Text = StringResolver.Lookup(-499769181);
			// 
			// themeableLabel3
			// 
			this.themeableLabel3.AutoSize = true;
			this.themeableLabel3.BackColor = System.Drawing.Color.Transparent;
			this.themeableLabel3.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableLabel3.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
			this.themeableLabel3.ForeColor = System.Drawing.Color.Black;
			this.themeableLabel3.Location = new System.Drawing.Point(3, 389);
			this.themeableLabel3.Name = StringResolver.Lookup(-499769241);
			this.themeableLabel3.Size = new System.Drawing.Size(62, 19);
			this.themeableLabel3.TabIndex = 0;
			this.themeableLabel3.Text = StringResolver.Lookup(-499769241);
			this.themeableLabel3.Visible = false;
			// 
			// themeableLabel4
			// 
			this.themeableLabel4.AutoSize = true;
			this.themeableLabel4.BackColor = System.Drawing.Color.Transparent;
			this.themeableLabel4.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableLabel4.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
			this.themeableLabel4.ForeColor = System.Drawing.Color.Black;
			this.themeableLabel4.Location = new System.Drawing.Point(3, 428);
			this.themeableLabel4.Name = StringResolver.Lookup(-499769324);
			this.themeableLabel4.Size = new System.Drawing.Size(64, 19);
			this.themeableLabel4.TabIndex = 0;
			this.themeableLabel4.Text = StringResolver.Lookup(-499769324);
			this.themeableLabel4.Visible = false;
			// 
			// themeableLabel5
			// 
			this.themeableLabel5.AutoSize = true;
			this.themeableLabel5.BackColor = System.Drawing.Color.Transparent;
			this.themeableLabel5.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableLabel5.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Normal;
			this.themeableLabel5.ForeColor = System.Drawing.Color.Black;
			this.themeableLabel5.Location = new System.Drawing.Point(3, 467);
			this.themeableLabel5.Name = StringResolver.Lookup(-499769340);
			this.themeableLabel5.Size = new System.Drawing.Size(84, 19);
			this.themeableLabel5.TabIndex = 0;
			this.themeableLabel5.Text = StringResolver.Lookup(-499769340);
			this.themeableLabel5.Visible = false;
			// 
			// themeableNumericTextBox1
			// 
			this.themeableNumericTextBox1.AutoDisplayScrollBars = false;
			this.themeableNumericTextBox1.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableNumericTextBox1.ForeColor = System.Drawing.Color.Black;
			this.themeableNumericTextBox1.InputType = galvotor.Library.UI.Style.ThemeableControls.Enum.InputTypeEnum.Integer;
			this.themeableNumericTextBox1.Location = new System.Drawing.Point(184, 354);
			this.themeableNumericTextBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.themeableNumericTextBox1.Name = StringResolver.Lookup(-499768484);
			this.themeableNumericTextBox1.Size = new System.Drawing.Size(44, 25);
			this.themeableNumericTextBox1.TabIndex = 1;
			this.themeableNumericTextBox1.Text = StringResolver.Lookup(-499768455);
			// 
			// themeableTextBox1
			// 
			this.themeableTextBox1.AutoDisplayScrollBars = false;
			this.themeableTextBox1.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableTextBox1.ForeColor = System.Drawing.Color.Black;
			this.themeableTextBox1.Location = new System.Drawing.Point(184, 393);
			this.themeableTextBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.themeableTextBox1.Name = StringResolver.Lookup(-499769136);
			this.themeableTextBox1.Size = new System.Drawing.Size(44, 25);
			this.themeableTextBox1.TabIndex = 1;
			this.themeableTextBox1.Visible = false;
			// 
			// themeableTextBox2
			// 
			this.themeableTextBox2.AutoDisplayScrollBars = false;
			this.themeableTextBox2.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableTextBox2.ForeColor = System.Drawing.Color.Black;
			this.themeableTextBox2.Location = new System.Drawing.Point(184, 432);
			this.themeableTextBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.themeableTextBox2.Name = StringResolver.Lookup(-499769143);
			this.themeableTextBox2.Size = new System.Drawing.Size(44, 25);
			this.themeableTextBox2.TabIndex = 1;
			this.themeableTextBox2.Visible = false;
			// 
			// themeableTextBox3
			// 
			this.themeableTextBox3.AutoDisplayScrollBars = false;
			this.themeableTextBox3.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.themeableTextBox3.ForeColor = System.Drawing.Color.Black;
			this.themeableTextBox3.Location = new System.Drawing.Point(184, 471);
			this.themeableTextBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.themeableTextBox3.Name = StringResolver.Lookup(-499769095);
			this.themeableTextBox3.Size = new System.Drawing.Size(44, 25);
			this.themeableTextBox3.TabIndex = 1;
			this.themeableTextBox3.Visible = false;
			// 
			// dataGridContainerWithToolbar1
			// 
			this.dataGridContainerWithToolbar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridContainerWithToolbar1.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.dataGridContainerWithToolbar1.ForeColor = System.Drawing.Color.Black;
			this.dataGridContainerWithToolbar1.Location = new System.Drawing.Point(184, 5);
			this.dataGridContainerWithToolbar1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.dataGridContainerWithToolbar1.Name = StringResolver.Lookup(-499765258);
			this.dataGridContainerWithToolbar1.Size = new System.Drawing.Size(462, 340);
			this.dataGridContainerWithToolbar1.TabIndex = 2;
			// 
			// TextFixedLengthFileConnectionEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
			this.ForeColor = System.Drawing.Color.Black;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = StringResolver.Lookup(-499768479);
			this.Size = new System.Drawing.Size(649, 506);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion
    }
}
