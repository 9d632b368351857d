/*
 * Keeps one SapRfcConnectionObject as the state shown and edited in the property grid. Each read
 * or write of ConnectionString converts through a new SapRfcConnectionStringBuilder, so no
 * connection string is stored in the editor.
 */
using System.Windows.Forms;
using galvotor.Library.DataProviders.SapRfc;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// Edits the logon parameters of a SAP RFC connection in a property grid; the connection
    /// string is built from the edited object when read.
    /// </summary>
    public class SapRfcConnectionEditor : ConnectionEditorBase
    {
        /// <summary>
        /// Starts as an empty object so the grid has something to show before any connection string
        /// is assigned.
        /// </summary>
        private SapRfcConnectionObject _connectionObject = new SapRfcConnectionObject();
        private PropertyGrid _propertyGrid;

        public SapRfcConnectionEditor()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the grid is created there.
            _propertyGrid.SelectedObject = _connectionObject;
        }

        public override string ConnectionString
        {
            get
            {
                var connectionStringBuilder = new SapRfcConnectionStringBuilder();
                connectionStringBuilder.SetSapRfcConnectionObject(_connectionObject);
                return connectionStringBuilder.ConnectionString;
            }
            set
            {
                var connectionStringBuilder = new SapRfcConnectionStringBuilder();
                connectionStringBuilder.ConnectionString = value;
                _connectionObject = connectionStringBuilder.GetSapRfcConnectionObject();
                // The setter replaces the object, so the grid is pointed at the new one; otherwise
                // grid edits would go to an object the getter no longer reads.
                _propertyGrid.SelectedObject = _connectionObject;
            }
        }

        private void InitializeComponent()
        {
            this._propertyGrid = new PropertyGrid();
            this.SuspendLayout();
            // 
            // _propertyGrid
            // 
            this._propertyGrid.Dock = DockStyle.Fill;
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.ToolbarVisible = false;
            // 
            // SapRfcConnectionEditor
            // 
            this.Controls.Add(this._propertyGrid);
            this.Name = "SapRfcConnectionEditor";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
        }
    }
}
