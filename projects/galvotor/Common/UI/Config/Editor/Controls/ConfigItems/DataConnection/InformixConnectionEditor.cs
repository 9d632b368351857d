/*
 * Edits an Informix connection object in a PropertyGrid. The grid changes the held object in
 * place. Reading ConnectionString serializes it through a new InformixConnectionStringBuilder.
 * Setting ConnectionString parses the text into a new object and makes the grid show it.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Forms;
using galvotor.Library.DataProviders.Informix.Objects;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    public partial class InformixConnectionEditor : ConnectionEditorBase
    {
        InformixConnectionObject _connectionobject = new InformixConnectionObject();

        public InformixConnectionEditor()
        {
            InitializeComponent();
            UpdateLanguage();

            // Replaces the designer's SelectedObject, which is the control itself, so the grid
            // shows the connection fields.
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

        /// <summary>
        /// A new builder is made on each read, so the result always reflects the object's current
        /// property values.
        /// </summary>
        private string CreateConnectionString()
        {
            InformixConnectionStringBuilder connectionStringBuilder = new InformixConnectionStringBuilder();

            connectionStringBuilder.SetInformixConnectionObject(_connectionobject);

            return connectionStringBuilder.ConnectionString;
        }

        private void ConnectFromConnectionString(string connectionString)
        {
            InformixConnectionStringBuilder connectionStringBuilder = new InformixConnectionStringBuilder();
            connectionStringBuilder.ConnectionString = connectionString;

            _connectionobject = connectionStringBuilder.GetInformixConnectionObject();

            // Needed because the object has just been replaced. Without it, the grid would keep
            // editing the old instance, and its edits would never reach ConnectionString.
            _propertygridMain.SelectedObject = _connectionobject;
        }
    }
}
