// Stand-in for Microsoft.Data.ConnectionUI (DataSource, DataConnectionDialog) and the
// DataConnectionConfiguration that loads its data sources, written from the callers in galvotor.Common.UI
// (DataConnectionEditor.LaunchSpecialConnectionDialog), not the original library. The dialog edits
// the connection string of the selected data source as text.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
    /// <summary>
    /// A kind of database the dialog can connect to.
    /// </summary>
    public class DataSource
    {
        public DataSource(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public string Name { get; }

        public string DisplayName { get; }

        public static readonly DataSource SqlDataSource = new DataSource("MicrosoftSqlServer", "Microsoft SQL Server");
        public static readonly DataSource OdbcDataSource = new DataSource("MicrosoftOdbcDsn", "Microsoft ODBC Data Source");
        public static readonly DataSource OracleDataSource = new DataSource("Oracle", "Oracle Database");
        public static readonly DataSource FoxProDataSource = new DataSource("VisualFoxPro", "Microsoft Visual FoxPro");
    }

    /// <summary>
    /// Modal dialog that shows the selected data source and lets the user edit the connection
    /// string; ConnectionString keeps the text of the last OK.
    /// </summary>
    public class DataConnectionDialog : Form
    {
        private readonly Label _dataSourceLabel;
        private readonly TextBox _connectionStringTextBox;
        private DataSource _selectedDataSource;

        public DataConnectionDialog()
        {
            Text = "Connection Properties";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(480, 150);

            _dataSourceLabel = new Label { Location = new Point(12, 12), Size = new Size(456, 20) };
            var connectionStringLabel = new Label { Text = "Connection string:", Location = new Point(12, 40), Size = new Size(456, 20) };
            _connectionStringTextBox = new TextBox { Location = new Point(12, 62), Size = new Size(456, 23), Name = "connectionStringTextBox" };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(312, 110), Size = new Size(75, 27), Name = "okButton" };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(393, 110), Size = new Size(75, 27), Name = "cancelButton" };

            Controls.AddRange(new Control[] { _dataSourceLabel, connectionStringLabel, _connectionStringTextBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public ICollection<DataSource> DataSources { get; } = new List<DataSource>();

        public DataSource SelectedDataSource
        {
            get { return _selectedDataSource; }
            set
            {
                _selectedDataSource = value;
                _dataSourceLabel.Text = value?.DisplayName;
            }
        }

        public string ConnectionString
        {
            get { return _connectionStringTextBox.Text; }
            set { _connectionStringTextBox.Text = value; }
        }

        /// <summary>
        /// Shows the dialog modally and returns how it was closed.
        /// </summary>
        public static DialogResult Show(DataConnectionDialog dialog)
        {
            return dialog.ShowDialog();
        }
    }

    /// <summary>
    /// Loads one data source into a dialog and selects it. The path of a stored configuration is
    /// not read: every load starts from the source alone.
    /// </summary>
    public class DataConnectionConfiguration
    {
        public DataConnectionConfiguration(string path)
        {
        }

        public void LoadSqlConfiguration(DataConnectionDialog dialog)
        {
            Load(dialog, DataSource.SqlDataSource);
        }

        public void LoadOdbcConfiguration(DataConnectionDialog dialog)
        {
            Load(dialog, DataSource.OdbcDataSource);
        }

        public void LoadOracleConfiguration(DataConnectionDialog dialog)
        {
            Load(dialog, DataSource.OracleDataSource);
        }

        public void LoadFoxProConfiguration(DataConnectionDialog dialog)
        {
            Load(dialog, DataSource.FoxProDataSource);
        }

        private static void Load(DataConnectionDialog dialog, DataSource dataSource)
        {
            dialog.DataSources.Add(dataSource);
            dialog.SelectedDataSource = dataSource;
        }
    }
}
