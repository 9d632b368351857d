/*
 * Edits an Excel connection as a list of file locations shown in an editable grid. Setting
 * ConnectionString parses it through ExcelConnectionStringBuilder into an ExcelConnectionObject,
 * wraps each location in a FileLocationClass, and binds that list to the grid. Reading
 * ConnectionString rebuilds a new connection object from the list's current contents each time.
 * Row edits go through a FileLocationEditForm. The constructor order matters: controls must exist
 * before UpdateLanguage writes the label text and stores the language items, which
 * RefreshDataSources later reads for the column caption.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Linq;
using galvotor.Library.DataProviders.Excel;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    public partial class ExcelFileConnectionEditor : ConnectionEditorBase
    {
        /// <summary>
        /// Empty until a connection string is assigned, so reading ConnectionString before that
        /// gives one without locations.
        /// </summary>
        private List<FileLocationClass> _locations = new List<FileLocationClass>();
        /// <summary>
        /// Set by UpdateLanguage and read by RefreshDataSources, so it must be filled before any
        /// connection string is assigned. The constructor ensures this.
        /// </summary>
        private LanguageItems _languageitems;

        public ExcelFileConnectionEditor()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the label, which does not exist
            // until then.
            UpdateLanguage();

            SetupUIComponents();
        }

        public override string ConnectionString
        {
            get
            {
                // Nothing is cached: each read builds the string again from the current location
                // list.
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

            _languageitems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            _themeablelabelFileLocations.Text = _languageitems.ExcelFileConnectionEditorLabelFileLocations;

        }

        private string CreateConnectionString()
        {
            ExcelConnectionObject excelConnectionObject = new ExcelConnectionObject();
            // Only each entry's FileLocation value is copied. Locations are added in list order.
            excelConnectionObject.FileLocations.AddRange(_locations.Select(x=>x.FileLocation));


            ExcelConnectionStringBuilder excelConnectionStringBuilder = new ExcelConnectionStringBuilder();
            excelConnectionStringBuilder.SetExcelConnectionObject(excelConnectionObject);
            return excelConnectionStringBuilder.ConnectionString;
        }

        private void ConnectFromConnectionString(string connectionString)
        {
            ExcelConnectionStringBuilder excelConnectionStringBuilder = new ExcelConnectionStringBuilder();
            excelConnectionStringBuilder.ConnectionString = connectionString;
            ExcelConnectionObject excelConnectionObject = excelConnectionStringBuilder.GetExcelConnectionObject();

            // Swaps in a new list instead of filling the old one, so the grid has to be bound
            // again to show it.
            _locations = excelConnectionObject.FileLocations.Select(x => new FileLocationClass(x)).ToList();

            RefreshDataSources();
        }
        
        private void SetupUIComponents()
        {                    
            _datagridcontainerwithtoolbarFileLocations.AllowAddRows = true;
            _datagridcontainerwithtoolbarFileLocations.AllowEditRows = true;
            _datagridcontainerwithtoolbarFileLocations.AllowDeleteRows = true;
            _datagridcontainerwithtoolbarFileLocations.SelectionMode = Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainer.SelectionModeEnum.MultiSelectCheckOnlyNoButtons;
            _datagridcontainerwithtoolbarFileLocations.CustomEditForm = new FileLocationEditForm();
        }

        private void RefreshDataSources()
        {

            _datagridcontainerwithtoolbarFileLocations.SetDataSource(_locations);

            // Column 0 is taken to be the file location column. Its caption is set again on each
            // refresh after SetDataSource, using the items UpdateLanguage stored.
            _datagridcontainerwithtoolbarFileLocations.GridView.Columns[0].Caption = _languageitems.ExcelFileConnectionEditorGridFileLocationsColumnCaption;
        }
    }
}
