/*
 * Edits the connection string of the AfasProfit data provider as a WinForms user control. Setting
 * ConnectionString parses the text with AfasProfitConnectionStringBuilder into a connection
 * object. It then rebinds the table grid to a new list, selects the matching mode and fills the
 * text boxes. Reading ConnectionString builds a fresh connection object from the current controls
 * and serializes it through the same builder. The mode selection handler switches between the file
 * field and the server, token and table grid fields, while the page size field is shown in both
 * modes.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using galvotor.Common.Objects;
using galvotor.Library.DataProviders.TextFixedLength;
using galvotor.Library.DataProviders.Xml.AfasProfit;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms;


namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection

{
	public partial class AfasProfitConnectionEditor : ConnectionEditorBase
	{
		/// <summary>
		/// Rows of the table grid, one table name per row. FromConnectionString replaces this list
		/// rather than clearing it, so the grid must be rebound after each replacement.
		/// </summary>
		private List<SimpleTextClass> tables;
		/// <summary>
		/// Translations for the selected language, assigned by UpdateLanguage and read when labels,
		/// mode items, the edit form and the grid caption are set.
		/// </summary>
		private LanguageItems languageItems;
		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private ThemeableLabel themeableLabel1;
		private ThemeableLabel themeableLabel2;
		private ThemeableLabel themeableLabel4;
		private ThemeableLabel themeableLabel7;
		private ThemeableLabel themeableLabel8;
		private ThemeableComboBox themeableComboBoxMode;
		private ThemeableTextBox themeableTextBoxFile;
		private ThemeableTextBox themeableTextBoxServer;
		private ThemeableTextBox themeableTextBoxToken;
		private DataGridContainerWithToolbar dataGridContainerWithToolbar1;
		private ThemeableLabel themeableLabel3;
		private ThemeableTextBox themeableTextBoxPageSize;

		public AfasProfitConnectionEditor()
		{
			InitializeComponent();
			// Must run before the mode items are added and before StyleDataGridView, because it
			// assigns languageItems and both of those read it.
			UpdateLanguage();

			themeableComboBoxMode.Items.Add(new ModeItem("WebService", languageItems.AfasProfitConnectionEditorModeComboBoxWebDescription));
			themeableComboBoxMode.Items.Add(new ModeItem("File", languageItems.AfasProfitConnectionEditorModeComboBoxFileDescription));

			// Attached after the items are added, so filling the list does not run the handler. It
			// runs when FromConnectionString or the user picks a mode.
			themeableComboBoxMode.SelectedValueChanged += ThemeableComboBoxMode_SelectedValueChanged;

			StyleDataGridView();
		}

		private void ThemeableComboBoxMode_SelectedValueChanged(object sender, EventArgs e)
		{
			// Everything mode-specific is hidden first, and the switch shows only the fields for
			// the chosen mode. A mode not listed in the switch leaves them all hidden.
			themeableLabel2.Visible = false;
			themeableTextBoxFile.Visible = false;
			themeableLabel4.Visible = false;
			themeableTextBoxServer.Visible = false;
			themeableLabel7.Visible = false;
			themeableTextBoxToken.Visible = false;
			themeableLabel8.Visible = false;
			dataGridContainerWithToolbar1.Visible = false;

			// The lower-case compare means the stored mode matches whatever its case.
			switch (((ModeItem)themeableComboBoxMode.SelectedItem).GetMode().ToLower())
			{
				case "webservice":
					themeableLabel8.Visible = true;
					dataGridContainerWithToolbar1.Visible = true;
					themeableLabel4.Visible = true;
					themeableTextBoxServer.Visible = true;
					themeableLabel7.Visible = true;
					themeableTextBoxToken.Visible = true;
					break;

				case "file":
					themeableTextBoxFile.Visible = true;
					themeableLabel2.Visible = true;
					break;
			}

		}



		/// <summary>
		/// Each read rebuilds the string from the controls as they are now. Each write overwrites
		/// every field and the table list.
		/// </summary>
		public override string ConnectionString
		{
			get
			{
				return ToConnectionString();
			}

			set
			{
				FromConnectionString(value);
			}
		}




		/// <summary>
		/// Only the label texts are refreshed here. The mode descriptions, the grid edit form
		/// caption and the grid column caption are set elsewhere from languageItems.
		/// </summary>
		protected override void UpdateLanguage()
		{
			base.UpdateLanguage();



			// Update UI elements with translations
			languageItems = galvotor.Library.Language.LanguageManager.Language<LanguageItems>(SelectedLanguage);

			themeableLabel1.Text = languageItems.AfasProfitConnectionEditorLabelMode;
			themeableLabel2.Text = languageItems.AfasProfitConnectionEditorLabelFile;
			themeableLabel4.Text = languageItems.AfasProfitConnectionEditorLabelServer;
			themeableLabel7.Text = languageItems.AfasProfitConnectionEditorLabelToken;
			themeableLabel8.Text = languageItems.AfasProfitConnectionEditorLabelTables;

			themeableLabel3.Text = languageItems.AfasProfitConnectionEditorPageSize;
		}


		/// <summary>
		/// Every text box is copied whatever the mode, so hidden fields are kept too. For example,
		/// a file path entered before switching to WebService is still written. Page size is passed
		/// on as raw text with no parsing here.
		/// </summary>
		private string ToConnectionString()
		{
			AfasProfitConnectionObject result = new AfasProfitConnectionObject();
			// A mode must be selected before ConnectionString is read.
			result.Mode = ((ModeItem)themeableComboBoxMode.SelectedItem).GetMode();

			result.File = themeableTextBoxFile.Text;
			result.Server = themeableTextBoxServer.Text;
			result.Token = themeableTextBoxToken.Text;
			result.PageSize = themeableTextBoxPageSize.Text; 

			// tables stays null until FromConnectionString has run. Until then, Tables is left
			// unset on the result.
			if (tables is object)
			{
				// Only the Text of each row is kept, in grid order. Rows "A" and "B" give Tables
				// ["A", "B"], and each call builds a new list.
				result.Tables = tables.Select(x => x.Text).ToList();
			}

			AfasProfitConnectionStringBuilder builder = new AfasProfitConnectionStringBuilder();
			builder.SetConnectionObject(result);

			return builder.ConnectionString;
		}


		/// <summary>
		/// The text goes through the builder first, so every field is read from the parsed
		/// connection object and not from the raw string.
		/// </summary>
		private void FromConnectionString(string connectionString)
		{
			AfasProfitConnectionStringBuilder builder = new AfasProfitConnectionStringBuilder();
			builder.ConnectionString = connectionString;

			AfasProfitConnectionObject result = builder.GetConnectionObject();

			if (result.Tables != null)
			{
				tables = result.Tables.Select(x => new SimpleTextClass(x)).ToList();
			}
			else
			{
				// An empty list is used instead of null, so the grid always has a list to add rows
				// to.
				tables = new List<SimpleTextClass>();
			}


			// This has to run after tables is reassigned so the grid is bound to the new list.
			// Grid edits then land in the list that ToConnectionString reads.
			UpdateButtons();

			// Both sides are lower-cased before comparing, so a stored "WEBSERVICE" matches the
			// item with key "WebService".
			var mode = themeableComboBoxMode.Items.Cast<ModeItem>().Where(x=>x.GetMode().ToLower().Equals(result.Mode.ToLower())).FirstOrDefault();
			if (mode != null)
			{
				// Setting SelectedIndex raises SelectedValueChanged, which updates which fields
				// are shown. If no item matches, the previous selection stays.
				themeableComboBoxMode.SelectedIndex = themeableComboBoxMode.Items.IndexOf(mode);
			}

			// The text boxes are filled after the mode is selected. The mode handler only toggles
			// visibility, so this order does not change the values shown.
			themeableTextBoxFile.Text = result.File;
			themeableTextBoxServer.Text = result.Server;
			themeableTextBoxToken.Text = result.Token;

			themeableTextBoxPageSize.Text = result.PageSize;
		}



		/// <summary>
		/// Called once from the constructor, so the edit form caption uses the language that was
		/// active at construction. Rows added or edited in the grid go through this form.
		/// </summary>
		private void StyleDataGridView()
		{
			dataGridContainerWithToolbar1.AllowAddRows = true;
			dataGridContainerWithToolbar1.AllowEditRows = true;
			dataGridContainerWithToolbar1.AllowDeleteRows = true;
			dataGridContainerWithToolbar1.SelectionMode = Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainer.SelectionModeEnum.Multiselect;

			dataGridContainerWithToolbar1.CustomEditForm = new SimpleTextEditForm(languageItems.AfasProfitConnectionEditorLabelTable);
		}



		/// <summary>
		/// Binds the grid to the current tables list instance and then sets the caption of its
		/// first column.
		/// </summary>
		private void UpdateButtons()
		{
			dataGridContainerWithToolbar1.SetDataSource(tables);
			dataGridContainerWithToolbar1.GridView.Columns[0].Caption = languageItems.TextFileConnectionEditorGridFileLocationsColumnCaption;
		}



		private void TableLayoutPanel1_Paint(object sender, PaintEventArgs e)
		{
		}



		private void Button2_Click(object sender, EventArgs e)
		{
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The components container is disposed only when disposing is true and the container
		/// exists. Base disposal always runs afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{

			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The layout has two columns split 28/72 percent and six rows: mode, file, server, page
		/// size, token and tables. The first five rows have fixed heights and the last takes 100
		/// percent, so the table grid fills the remaining height. The token box masks its text with
		/// the system password character.
		/// </summary>
		private void InitializeComponent()
		{
			tableLayoutPanel1 = new TableLayoutPanel();
			themeableLabel1 = new Library.UI.Style.ThemeableControls.ThemeableLabel();
			themeableLabel2 = new Library.UI.Style.ThemeableControls.ThemeableLabel();
			themeableLabel4 = new Library.UI.Style.ThemeableControls.ThemeableLabel();
			themeableLabel7 = new Library.UI.Style.ThemeableControls.ThemeableLabel();
			themeableLabel8 = new Library.UI.Style.ThemeableControls.ThemeableLabel();
			themeableComboBoxMode = new Library.UI.Style.ThemeableControls.ThemeableComboBox();
			themeableTextBoxFile = new Library.UI.Style.ThemeableControls.ThemeableTextBox();
			themeableTextBoxServer = new Library.UI.Style.ThemeableControls.ThemeableTextBox();
			themeableTextBoxToken = new Library.UI.Style.ThemeableControls.ThemeableTextBox();
			dataGridContainerWithToolbar1 = new Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar();
			themeableTextBoxPageSize = new Library.UI.Style.ThemeableControls.ThemeableTextBox();
			themeableLabel3 = new Library.UI.Style.ThemeableControls.ThemeableLabel();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
	
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 28F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 72F));
			tableLayoutPanel1.Controls.Add(themeableLabel3, 0, 3);
			tableLayoutPanel1.Controls.Add(themeableLabel1, 0, 0);
			tableLayoutPanel1.Controls.Add(themeableLabel2, 0, 1);
			tableLayoutPanel1.Controls.Add(themeableLabel4, 0, 2);
			tableLayoutPanel1.Controls.Add(themeableLabel7, 0, 4);
			tableLayoutPanel1.Controls.Add(themeableLabel8, 0, 5);
			tableLayoutPanel1.Controls.Add(themeableComboBoxMode, 1, 0);
			tableLayoutPanel1.Controls.Add(themeableTextBoxFile, 1, 1);
			tableLayoutPanel1.Controls.Add(themeableTextBoxServer, 1, 2);
			tableLayoutPanel1.Controls.Add(themeableTextBoxToken, 1, 4);
			tableLayoutPanel1.Controls.Add(dataGridContainerWithToolbar1, 1, 5);
			tableLayoutPanel1.Controls.Add(themeableTextBoxPageSize, 1, 3);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Margin = new Padding(5, 6, 5, 6);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 6;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 47F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 47F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 47F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 48F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.Size = new Size(1019, 834);
			tableLayoutPanel1.TabIndex = 0;
			tableLayoutPanel1.Paint += new PaintEventHandler(TableLayoutPanel1_Paint);
	
			themeableLabel1.AutoSize = true;
			themeableLabel1.BackColor = Color.Transparent;
			themeableLabel1.Font = new Font("Segoe UI", 10F);
			themeableLabel1.FontStyle = Library.UI.Style.FontStyleEnum.Normal;
			themeableLabel1.ForeColor = Color.Black;
			themeableLabel1.Location = new Point(5, 0);
			themeableLabel1.Margin = new Padding(5, 0, 5, 0);
			themeableLabel1.Name = "themeableLabel1";
			themeableLabel1.Size = new Size(86, 28);
			themeableLabel1.TabIndex = 0;
			themeableLabel1.Text = "themeableLabel1";
	
			themeableLabel2.AutoSize = true;
			themeableLabel2.BackColor = Color.Transparent;
			themeableLabel2.Font = new Font("Segoe UI", 10F);
			themeableLabel2.FontStyle = Library.UI.Style.FontStyleEnum.Normal;
			themeableLabel2.ForeColor = Color.Black;
			themeableLabel2.Location = new Point(5, 47);
			themeableLabel2.Margin = new Padding(5, 0, 5, 0);
			themeableLabel2.Name = "themeableLabel2";
			themeableLabel2.Size = new Size(64, 28);
			themeableLabel2.TabIndex = 1;
			themeableLabel2.Text = "themeableLabel2";
	
			themeableLabel4.AutoSize = true;
			themeableLabel4.BackColor = Color.Transparent;
			themeableLabel4.Font = new Font("Segoe UI", 10F);
			themeableLabel4.FontStyle = Library.UI.Style.FontStyleEnum.Normal;
			themeableLabel4.ForeColor = Color.Black;
			themeableLabel4.Location = new Point(5, 94);
			themeableLabel4.Margin = new Padding(5, 0, 5, 0);
			themeableLabel4.Name = "themeableLabel4";
			themeableLabel4.Size = new Size(89, 28);
			themeableLabel4.TabIndex = 2;
			themeableLabel4.Text = "themeableLabel4";
	
			themeableLabel7.AutoSize = true;
			themeableLabel7.BackColor = Color.Transparent;
			themeableLabel7.Font = new Font("Segoe UI", 10F);
			themeableLabel7.FontStyle = Library.UI.Style.FontStyleEnum.Normal;
			themeableLabel7.ForeColor = Color.Black;
			themeableLabel7.Location = new Point(5, 186);
			themeableLabel7.Margin = new Padding(5, 0, 5, 0);
			themeableLabel7.Name = "themeableLabel7";
			themeableLabel7.Size = new Size(85, 28);
			themeableLabel7.TabIndex = 3;
			themeableLabel7.Text = "themeableLabel7";
	
			themeableLabel8.AutoSize = true;
			themeableLabel8.BackColor = Color.Transparent;
			themeableLabel8.Font = new Font("Segoe UI", 10F);
			themeableLabel8.FontStyle = Library.UI.Style.FontStyleEnum.Normal;
			themeableLabel8.ForeColor = Color.Black;
			themeableLabel8.Location = new Point(5, 234);
			themeableLabel8.Margin = new Padding(5, 0, 5, 0);
			themeableLabel8.Name = "themeableLabel8";
			themeableLabel8.Size = new Size(87, 28);
			themeableLabel8.TabIndex = 4;
			themeableLabel8.Text = "themeableLabel8";

			themeableComboBoxMode.BackColor = SystemColors.Window;
			themeableComboBoxMode.DrawMode = DrawMode.OwnerDrawFixed;
			themeableComboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
			themeableComboBoxMode.Font = new Font("Segoe UI", 10F);
			themeableComboBoxMode.FontStyle = Library.UI.Style.FontStyleEnum.Normal;
			themeableComboBoxMode.ForeColor = Color.Black;
			themeableComboBoxMode.Location = new Point(290, 6);
			themeableComboBoxMode.Margin = new Padding(5, 6, 5, 6);
			themeableComboBoxMode.Name = "themeableComboBoxMode";
			themeableComboBoxMode.Size = new Size(724, 35);
			themeableComboBoxMode.TabIndex = 1;

			themeableTextBoxFile.AutoDisplayScrollBars = false;
			themeableTextBoxFile.Font = new Font("Segoe UI", 10F);
			themeableTextBoxFile.ForeColor = Color.Black;
			themeableTextBoxFile.Location = new Point(290, 53);
			themeableTextBoxFile.Margin = new Padding(5, 6, 5, 6);
			themeableTextBoxFile.Name = "themeableTextBoxFile";
			themeableTextBoxFile.Size = new Size(724, 34);
			themeableTextBoxFile.TabIndex = 2;

			themeableTextBoxServer.AutoDisplayScrollBars = false;
			themeableTextBoxServer.Font = new Font("Segoe UI", 10F);
			themeableTextBoxServer.ForeColor = Color.Black;
			themeableTextBoxServer.Location = new Point(290, 100);
			themeableTextBoxServer.Margin = new Padding(5, 6, 5, 6);
			themeableTextBoxServer.Name = "themeableTextBoxServer";
			themeableTextBoxServer.Size = new Size(724, 34);
			themeableTextBoxServer.TabIndex = 3;

			themeableTextBoxToken.AutoDisplayScrollBars = false;
			themeableTextBoxToken.Font = new Font("Segoe UI", 10F);
			themeableTextBoxToken.ForeColor = Color.Black;
			themeableTextBoxToken.Location = new Point(290, 192);
			themeableTextBoxToken.Margin = new Padding(5, 6, 5, 6);
			themeableTextBoxToken.Name = "themeableTextBoxToken";
			themeableTextBoxToken.Size = new Size(724, 34);
			themeableTextBoxToken.TabIndex = 4;
			themeableTextBoxToken.UseSystemPasswordChar = true;
	
			dataGridContainerWithToolbar1.Dock = DockStyle.Fill;
			dataGridContainerWithToolbar1.Font = new Font("Segoe UI", 10F);
			dataGridContainerWithToolbar1.ForeColor = Color.Black;
			dataGridContainerWithToolbar1.HeaderColor = null;
			dataGridContainerWithToolbar1.LeftCoord = 0;
			dataGridContainerWithToolbar1.Location = new Point(290, 243);
			dataGridContainerWithToolbar1.Margin = new Padding(5, 9, 5, 9);
			dataGridContainerWithToolbar1.MultiSelect = true;
			dataGridContainerWithToolbar1.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
			dataGridContainerWithToolbar1.Name = "dataGridContainerWithToolbar1";
			dataGridContainerWithToolbar1.Size = new Size(724, 582);
			dataGridContainerWithToolbar1.TabIndex = 2;

			themeableTextBoxPageSize.AutoDisplayScrollBars = false;
			themeableTextBoxPageSize.Font = new Font("Segoe UI", 10F);
			themeableTextBoxPageSize.ForeColor = Color.Black;
			themeableTextBoxPageSize.Location = new Point(288, 144);
			themeableTextBoxPageSize.Name = "themeableTextBoxPageSize";
			themeableTextBoxPageSize.Size = new Size(726, 34);
			themeableTextBoxPageSize.TabIndex = 5;

			themeableLabel3.AutoSize = true;
			themeableLabel3.BackColor = Color.Transparent;
			themeableLabel3.Font = new Font("Segoe UI", 10F);
			themeableLabel3.FontStyle = Library.UI.Style.FontStyleEnum.Normal;
			themeableLabel3.ForeColor = Color.Black;
			themeableLabel3.Location = new Point(5, 141);
			themeableLabel3.Margin = new Padding(5, 0, 5, 0);
			themeableLabel3.Name = "themeableLabel3";
			themeableLabel3.Size = new Size(111, 28);
			themeableLabel3.TabIndex = 6;
			themeableLabel3.Text = "themeableLabel3";

			AutoScaleDimensions = new SizeF(11F, 28F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(tableLayoutPanel1);
			Font = new Font("Segoe UI", 10F);
			ForeColor = Color.Black;
			Margin = new Padding(5, 6, 5, 6);
			Name = "AfasProfitConnectionEditor";
			Size = new Size(1019, 834);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}

		#endregion

		private sealed partial class ModeItem
		{
			/// <summary>
			/// mode is the key stored in the connection string. description is only for display.
			/// </summary>
			private string mode;
			private string description;

			/// <summary>
			/// An item pairs the key that is compared and stored in the connection string with the
			/// translated label shown in the list.
			/// </summary>
			public ModeItem(string mode, string description)
			{
				SetMode(mode);
				SetDescription(description);
			}

			/// <summary>
			/// The combo box shows items through ToString, so the translated description is what
			/// the user sees.
			/// </summary>
			public override string ToString()
			{
				return GetDescription();
			}
		}
	}

}
