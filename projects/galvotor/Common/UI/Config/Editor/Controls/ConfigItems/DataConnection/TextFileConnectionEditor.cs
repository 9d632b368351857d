/*
 * Edits a text-file connection string through a grid of file paths and five text boxes for
 * delimiter, quote, escape, comment and encoding. Setting ConnectionString has
 * TextConnectionStringBuilder parse it, binds a fresh file list to the grid and fills the boxes,
 * turning invisible characters into labels. Reading it goes the other way: it collects the list
 * and boxes into a new TextConnectionObject and serializes that with the builder. The constructor
 * has to create the controls first, then cache the language items and set the label texts, and
 * only then configure the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Text;
using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms;
using DevExpress.XtraGrid.Views.Grid;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// The connection editor for text (flat) files.
    /// </summary>
    public class TextFileConnectionEditor : ConnectionEditorBase
    {
        /// <summary>
        /// The grid is bound to this list, and each ConnectionString assignment replaces it. Until
        /// the first assignment it is empty and never bound, so reading ConnectionString yields no
        /// file locations.
        /// </summary>
        private List<FileLocationClass> _fileLocations = new List<FileLocationClass>();
        /// <summary>
        /// This stays null until UpdateLanguage runs. PopulateDataGrid dereferences it, so
        /// UpdateLanguage has to run before any ConnectionString assignment.
        /// </summary>
        private LanguageItems _languageItems;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private ThemeableLabel themeableLabel1;
        private ThemeableLabel themeableLabel5;
        private ThemeableLabel themeableLabel6;
        private ThemeableLabel themeableLabel7;
        private ThemeableLabel themeableLabel8;
        private ThemeableTextBox themeableTextBox1;
        private ThemeableTextBox themeableTextBox2;
        private ThemeableTextBox themeableTextBox3;
        private ThemeableTextBox themeableTextBox4;
        /// <summary>
        /// The grid lists one row per file location, and PopulateDataGrid rebinds it on every
        /// ConnectionString assignment.
        /// </summary>
        private DataGridContainerWithToolbar themeableDataGridContainer1;
        private ThemeableLabel themeableLabel2;
        private ThemeableTextBox themeableTextBox5;

        /// <summary>
        /// Constructor
        /// </summary>
        public TextFileConnectionEditor()
        {
            // UpdateLanguage must run before any ConnectionString assignment, since
            // PopulateDataGrid reads _languageItems for the column caption.
            InitializeComponent();
            UpdateLanguage();
            // This runs after InitializeComponent because it sets properties on the grid
            // container, which InitializeComponent creates.
            SetupDataGrid();
        }

        /// <inheritdoc />
        public override string ConnectionString
        {
            get
            {
                // The string is rebuilt from the current control contents on every read. Nothing
                // is cached, so edits in the grid or text boxes show up immediately.
                return BuildConnectionString();
            }
            set
            {
                // Setting replaces the whole file list and overwrites all five text boxes. Any
                // earlier edits in the panel are lost.
                ParseConnectionString(value);
            }
        }

        /// <inheritdoc />
        protected override void UpdateLanguage()
        {
            // The texts set below replace the placeholder label texts from InitializeComponent.
            // The grid column caption is not refreshed here; it only changes the next time
            // PopulateDataGrid runs.
            base.UpdateLanguage();
            // This field is cached so that PopulateDataGrid can caption the grid column later
            // without looking up the language again.
            _languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);

            themeableLabel1.Text = _languageItems.TextFileConnectionEditorLabelFileLocations;
            themeableLabel5.Text = _languageItems.TextFileConnectionEditorLabelDelimiter;
            themeableLabel6.Text = _languageItems.TextFileConnectionEditorLabelQuote;
            themeableLabel7.Text = _languageItems.TextFileConnectionEditorLabelEscape;
            themeableLabel8.Text = _languageItems.TextFileConnectionEditorLabelComment;
            themeableLabel2.Text = _languageItems.TextFileConnectionEditorLabelEncoding;

        }

        /// <summary>
        /// Creates the <see cref="TextConnectionObject"/>.
        /// </summary>
        private string BuildConnectionString()
        {
            // The defaults of this fresh object are passed to ParseChar as the fallback values, so
            // an empty box keeps the object's own default for that field rather than producing
            // '\0'.
            var connectionObject = new TextConnectionObject();

            // _fileLocations stays empty until ParseConnectionString has run. Only the Path of each
            // row is stored, in grid order.
            connectionObject.FileLocations.AddRange(_fileLocations.Select(o => o.FileLocation));
            // For example, "(Tab)" gives '\t', "," gives ',' and an empty box keeps the default.
            // Text such as ";;" makes Convert.ToChar throw, and the exception leaves the
            // ConnectionString getter.
            connectionObject.Delimiter = ParseChar(themeableTextBox1.Text, connectionObject.Delimiter);
            connectionObject.Quote = ParseChar(themeableTextBox2.Text, connectionObject.Quote);
            connectionObject.Escape = ParseChar(themeableTextBox3.Text, connectionObject.Escape);
            connectionObject.Comment = ParseChar(themeableTextBox4.Text, connectionObject.Comment);
            // Encoding is passed through as raw text with no check. Whether a name is valid is
            // left to the consumer of the connection object.
            connectionObject.Encoding = themeableTextBox5.Text;

            // The builder serializes the object, so the returned string depends only on the object
            // built above and not on anything parsed earlier.
            var builder = new TextConnectionStringBuilder();
            builder.SetTextConnectionObject(connectionObject);

            return builder.ConnectionString;
        }

        /// <summary>
        /// Constructs a char frmo a string.
        /// </summary>
        private char ParseChar(string text, char emptyValue)
        {
            // These labels must stay identical to those in ParseChar(char), so that a displayed
            // control character parses back to the same char. For example, '\t' is shown as
            // "(Tab)" and "(Tab)" returns '\t'.
            switch (text)
            {
                // These labels are fixed English literals and are not taken from _languageItems,
                // so a shown label still parses back whatever the selected language is.
                case "(Tab)":
                    return '\t';
                case "(Carriage return)":
                    return '\r';
                case "(Newline)":
                    return '\n';
                case "":
                    // An empty box keeps the default: a connection string holds no '\0' (the
                    // builder refuses embedded nulls) and drops an empty value when read.
                    return emptyValue;
                default:
                    // Convert.ToChar accepts only a string of exactly one character. Empty or
                    // longer text throws FormatException, and null throws ArgumentNullException.
                    return Convert.ToChar(text);
            }
        }

        /// <summary>
        /// Constructs a string from a char to use as a display value.
        /// </summary>
        private string ParseChar(char c)
        {
            // Only tab, carriage return and newline get a label, because they are invisible in a
            // text box. Every other char is shown as itself.
            switch (c)
            {
                // Each case here mirrors one in ParseChar(string, char). A label added to only one
                // side would no longer round-trip.
                case '\t':
                    return "(Tab)";
                case '\r':
                    return "(Carriage return)";
                case '\n':
                    return "(Newline)";
                default:
                    return c.ToString();
            }
        }

        /// <summary>
        /// Parses a connection string.
        /// </summary>
        /// <param name="connectionString"></param>
        private void ParseConnectionString(string connectionString)
        {
            // The string is handed to the builder as is, and GetTextConnectionObject reads the
            // fields back from that builder.
            var builder = new TextConnectionStringBuilder
            {
                ConnectionString = connectionString
            };
            var connectionObject = builder.GetTextConnectionObject();

            // A new list is created and bound to the grid, so rows the user adds or deletes are
            // kept in this list and read back by BuildConnectionString.
            _fileLocations = connectionObject.FileLocations.Select(o => new FileLocationClass(o)).ToList();
            // The grid is rebound before the boxes are filled. Rebinding reads _languageItems for
            // the caption, so it needs UpdateLanguage to have run.
            PopulateDataGrid();

            // For example, a tab delimiter is shown as "(Tab)" and a comma as ",". Either value
            // reads back as the same char through ParseChar(string, char).
            themeableTextBox1.Text = ParseChar(connectionObject.Delimiter);
            themeableTextBox2.Text = ParseChar(connectionObject.Quote);
            themeableTextBox3.Text = ParseChar(connectionObject.Escape);
            themeableTextBox4.Text = ParseChar(connectionObject.Comment);
            // Encoding is copied verbatim, so whatever text was stored returns unchanged on the
            // next read.
            themeableTextBox5.Text = connectionObject.Encoding;
        }

        /// <summary>
        /// Configures the data grid.
        /// </summary>
        private void SetupDataGrid()
        {
            // Add, edit and delete stay enabled so the user can change the file list that
            // BuildConnectionString reads back.
            themeableDataGridContainer1.AllowAddRows = true;
            themeableDataGridContainer1.AllowEditRows = true;
            themeableDataGridContainer1.AllowDeleteRows = true;
            // MultiRow lets the user select several file rows at once.
            themeableDataGridContainer1.SelectionMode = DataGridContainer.SelectionModeEnum.MultiRow;
            // Row add and edit go through FileLocationEditForm rather than in-cell editing.
            themeableDataGridContainer1.CustomEditForm = new FileLocationEditForm();
        }

        /// <summary>
        /// Populates the data grid.
        /// </summary>
        private void PopulateDataGrid()
        {
            themeableDataGridContainer1.SetDataSource(_fileLocations);
            // The caption is set after SetDataSource because the grid's columns come from the
            // bound list. Column 0 is taken to be the file path.
            themeableDataGridContainer1.GridView.Columns[0].Caption = _languageItems.TextFileConnectionEditorGridFileLocationsColumnCaption;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, and the base class is
            // disposed in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.themeableLabel2 = new ThemeableLabel();
            this.themeableLabel1 = new ThemeableLabel();
            this.themeableLabel5 = new ThemeableLabel();
            this.themeableLabel6 = new ThemeableLabel();
            this.themeableLabel7 = new ThemeableLabel();
            this.themeableLabel8 = new ThemeableLabel();
            this.themeableTextBox1 = new ThemeableTextBox();
            this.themeableTextBox2 = new ThemeableTextBox();
            this.themeableTextBox3 = new ThemeableTextBox();
            this.themeableTextBox4 = new ThemeableTextBox();
            this.themeableDataGridContainer1 = new DataGridContainerWithToolbar();
            this.themeableTextBox5 = new ThemeableTextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72F));
            this.tableLayoutPanel1.Controls.Add(this.themeableLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.themeableLabel5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.themeableLabel6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.themeableLabel7, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.themeableLabel8, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.themeableLabel2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.themeableTextBox1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.themeableTextBox2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.themeableTextBox3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.themeableTextBox4, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.themeableDataGridContainer1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.themeableTextBox5, 1, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(6, 9, 6, 9);
            this.tableLayoutPanel1.Name = StringResolver.Lookup(-499766628);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(649, 706);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // themeableLabel2
            // 
            this.themeableLabel2.AutoSize = true;
            this.themeableLabel2.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel2.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableLabel2.FontStyle = FontStyleEnum.Normal;
            this.themeableLabel2.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel2.Location = new System.Drawing.Point(6, 1955);
            this.themeableLabel2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.themeableLabel2.Name = StringResolver.Lookup(-499769280);
            this.themeableLabel2.Size = new System.Drawing.Size(158, 37);
            this.themeableLabel2.TabIndex = 3;
            this.themeableLabel2.Text = StringResolver.Lookup(-499769280);
            // 
            // themeableLabel1
            // 
            this.themeableLabel1.AutoSize = true;
            this.themeableLabel1.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel1.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableLabel1.FontStyle = FontStyleEnum.Normal;
            this.themeableLabel1.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel1.Location = new System.Drawing.Point(3, 0);
            this.themeableLabel1.Name = StringResolver.Lookup(-499765311);
            this.themeableLabel1.Size = new System.Drawing.Size(201, 37);
            this.themeableLabel1.TabIndex = 0;
            this.themeableLabel1.Text = StringResolver.Lookup(-499765311);
            // 
            // themeableLabel5
            // 
            this.themeableLabel5.AutoSize = true;
            this.themeableLabel5.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel5.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableLabel5.FontStyle = FontStyleEnum.Normal;
            this.themeableLabel5.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel5.Location = new System.Drawing.Point(3, 1640);
            this.themeableLabel5.Name = StringResolver.Lookup(-499769230);
            this.themeableLabel5.Size = new System.Drawing.Size(156, 37);
            this.themeableLabel5.TabIndex = 0;
            this.themeableLabel5.Text = StringResolver.Lookup(-499769230);
            // 
            // themeableLabel6
            // 
            this.themeableLabel6.AutoSize = true;
            this.themeableLabel6.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel6.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableLabel6.FontStyle = FontStyleEnum.Normal;
            this.themeableLabel6.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel6.Location = new System.Drawing.Point(3, 1725);
            this.themeableLabel6.Name = StringResolver.Lookup(-499769241);
            this.themeableLabel6.Size = new System.Drawing.Size(121, 37);
            this.themeableLabel6.TabIndex = 0;
            this.themeableLabel6.Text = StringResolver.Lookup(-499769241);
            // 
            // themeableLabel7
            // 
            this.themeableLabel7.AutoSize = true;
            this.themeableLabel7.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel7.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableLabel7.FontStyle = FontStyleEnum.Normal;
            this.themeableLabel7.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel7.Location = new System.Drawing.Point(3, 1810);
            this.themeableLabel7.Name = StringResolver.Lookup(-499769324);
            this.themeableLabel7.Size = new System.Drawing.Size(128, 37);
            this.themeableLabel7.TabIndex = 0;
            this.themeableLabel7.Text = StringResolver.Lookup(-499769324);
            // 
            // themeableLabel8
            // 
            this.themeableLabel8.AutoSize = true;
            this.themeableLabel8.BackColor = System.Drawing.Color.Transparent;
            this.themeableLabel8.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableLabel8.FontStyle = FontStyleEnum.Normal;
            this.themeableLabel8.ForeColor = System.Drawing.Color.Black;
            this.themeableLabel8.Location = new System.Drawing.Point(3, 1895);
            this.themeableLabel8.Name = StringResolver.Lookup(-499769340);
            this.themeableLabel8.Size = new System.Drawing.Size(164, 37);
            this.themeableLabel8.TabIndex = 0;
            this.themeableLabel8.Text = StringResolver.Lookup(-499769340);
            // 
            // themeableTextBox1
            // 
            this.themeableTextBox1.AutoDisplayScrollBars = false;
            this.themeableTextBox1.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableTextBox1.ForeColor = System.Drawing.Color.Black;
            this.themeableTextBox1.Location = new System.Drawing.Point(563, 1644);
            this.themeableTextBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.themeableTextBox1.Name = StringResolver.Lookup(-499769289);
            this.themeableTextBox1.Size = new System.Drawing.Size(44, 43);
            this.themeableTextBox1.TabIndex = 1;
            this.themeableTextBox1.Text = StringResolver.Lookup(-499769304);
            // 
            // themeableTextBox2
            // 
            this.themeableTextBox2.AutoDisplayScrollBars = false;
            this.themeableTextBox2.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableTextBox2.ForeColor = System.Drawing.Color.Black;
            this.themeableTextBox2.Location = new System.Drawing.Point(563, 1729);
            this.themeableTextBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.themeableTextBox2.Name = StringResolver.Lookup(-499769136);
            this.themeableTextBox2.Size = new System.Drawing.Size(44, 43);
            this.themeableTextBox2.TabIndex = 1;
            this.themeableTextBox2.Text = StringResolver.Lookup(-499769151);
            // 
            // themeableTextBox3
            // 
            this.themeableTextBox3.AutoDisplayScrollBars = false;
            this.themeableTextBox3.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableTextBox3.ForeColor = System.Drawing.Color.Black;
            this.themeableTextBox3.Location = new System.Drawing.Point(563, 1814);
            this.themeableTextBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.themeableTextBox3.Name = StringResolver.Lookup(-499769143);
            this.themeableTextBox3.Size = new System.Drawing.Size(44, 43);
            this.themeableTextBox3.TabIndex = 1;
            this.themeableTextBox3.Text = StringResolver.Lookup(-499769151);
            // 
            // themeableTextBox4
            // 
            this.themeableTextBox4.AutoDisplayScrollBars = false;
            this.themeableTextBox4.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableTextBox4.ForeColor = System.Drawing.Color.Black;
            this.themeableTextBox4.Location = new System.Drawing.Point(563, 1899);
            this.themeableTextBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.themeableTextBox4.Name = StringResolver.Lookup(-499769095);
            this.themeableTextBox4.Size = new System.Drawing.Size(44, 43);
            this.themeableTextBox4.TabIndex = 1;
            this.themeableTextBox4.Text = StringResolver.Lookup(-499769112);
            // 
            // themeableDataGridContainer1
            // 
            this.themeableDataGridContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.themeableDataGridContainer1.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableDataGridContainer1.ForeColor = System.Drawing.Color.Black;
            this.themeableDataGridContainer1.HeaderColor = null;
            this.themeableDataGridContainer1.LeftCoord = 0;
            this.themeableDataGridContainer1.Location = new System.Drawing.Point(563, 5);
            this.themeableDataGridContainer1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.themeableDataGridContainer1.MultiSelect = true;
            this.themeableDataGridContainer1.MultiSelectMode = GridMultiSelectMode.CellSelect;
            this.themeableDataGridContainer1.Name = StringResolver.Lookup(-499765258);
            this.themeableDataGridContainer1.Size = new System.Drawing.Size(1434, 1630);
            this.themeableDataGridContainer1.TabIndex = 2;
            // 
            // themeableTextBox5
            // 
            this.themeableTextBox5.AutoDisplayScrollBars = false;
            this.themeableTextBox5.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.themeableTextBox5.ForeColor = System.Drawing.Color.Black;
            this.themeableTextBox5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.themeableTextBox5.Text = string.Empty;
            this.themeableTextBox5.Location = new System.Drawing.Point(563, 1958);
            this.themeableTextBox5.Name = StringResolver.Lookup(-499769200);
            this.themeableTextBox5.Size = new System.Drawing.Size(272, 45);
            this.themeableTextBox5.TabIndex = 4;
            // 
            // TextFileConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 37F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font(StringResolver.Lookup(-499767049), 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new System.Windows.Forms.Padding(6, 9, 6, 9);
            this.Name = StringResolver.Lookup(-499769214);
            this.Size = new System.Drawing.Size(649, 706);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
