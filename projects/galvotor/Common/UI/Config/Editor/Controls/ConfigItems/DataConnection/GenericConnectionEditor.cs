/*
 * Edits any connection object type in a PropertyGrid, using a matching IConnectionStringBuilder to
 * turn it into a connection string and back. The new() constraints let the editor create both the
 * default object and a fresh builder for each conversion. The grid changes the held object in
 * place. Reading ConnectionString serializes that object, and setting it parses a new object and
 * points the grid at it.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Forms;
using galvotor.Library.DataProviders;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    public partial class GenericConnectionEditor<CONNECTIONOBJECT, CONNECTIONSTRINGBUILDER> : ConnectionEditorBase where CONNECTIONSTRINGBUILDER : IConnectionStringBuilder<CONNECTIONOBJECT>, new() where CONNECTIONOBJECT : new()
    {
        CONNECTIONOBJECT _connectionobject = new CONNECTIONOBJECT();

        public GenericConnectionEditor()
        {
            InitializeComponent();
            UpdateLanguage();

            // Replaces the designer's SelectedObject, which is the control itself, so the grid
            // edits the connection object instead.
            _propertygridMain.SelectedObject = _connectionobject;
        }

        public override string ConnectionString
        {
            get
            {
                return CreateConnectionString();
            }
            set
            {
                ConnectFromConnectionString(value);
            }
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();

        }

        private string CreateConnectionString()
        {
            CONNECTIONSTRINGBUILDER connectionStringBuilder = new CONNECTIONSTRINGBUILDER();

            connectionStringBuilder.SetConnectionObject(_connectionobject);

            return connectionStringBuilder.ConnectionString;
        }

        private void ConnectFromConnectionString(string connectionString)
        {
            CONNECTIONSTRINGBUILDER connectionStringBuilder = new CONNECTIONSTRINGBUILDER();
            connectionStringBuilder.ConnectionString = connectionString;

            // The parsed object replaces the old one. The grid must be pointed at it next, or
            // edits would go to the dropped instance.
            _connectionobject = connectionStringBuilder.GetConnectionObject();

            _propertygridMain.SelectedObject = _connectionobject;
        }
    }
}
