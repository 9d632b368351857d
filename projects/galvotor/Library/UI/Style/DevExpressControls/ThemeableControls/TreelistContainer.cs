/*
 * A user control whose only child is an ExtendedTreeList filling its whole area. The control adds
 * an Excel export entry to the tree list's context menu. Choosing that entry asks for a file name,
 * starting in the user's documents folder, and writes the tree list's data to that file as XLSX.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using galvotor.Library.BaseObjects;
using galvotor.Library.Orm;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.TypeHandling;
using galvotor.Library.UI.Style.DevExpressControls;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableForms;
using galvotor.Library.UI.Style.Theme;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Export;
using DevExpress.XtraGrid;
using Exception = System.Exception;
using DevExpress.XtraGrid.Views.Layout;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public class TreelistContainer : ThemeableUserControlBase
    {
        private IContainer components;
        public ExtendedTreeList TreeList;

        public TreelistContainer()
        {
            InitializeComponent();
            // This subscription must follow InitializeComponent, because TreeList is created
            // there; each time a menu is about to open, the handler appends one export item to
            // that menu.
            TreeList.PopupMenuShowing += TreeList_PopupMenuShowing;
        }

        void TreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            e.Menu.Items.Add(new DXMenuItem(Language<LanguageItems>().DataGridContainerWithToolbarButtonExportExcelText, ExportToXlsx));
        }

        void ExportToXlsx()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The file name carries the current date and time in a fixed form of digits, so it
            // holds no ':' or '/' that a file name cannot.
            dialog.FileName = string.Format("Auswahlliste_{0:yyyyMMdd_HHmmss}", DateTime.Now);

            // If the dialog is cancelled or closed, no file is written.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                XlsxExportOptionsEx exportOptions = new XlsxExportOptionsEx();
                // DataAware export writes the column values as worksheet cells rather than
                // reproducing the on-screen appearance of the tree list.
                exportOptions.ExportType = ExportType.DataAware;
                TreeList.ExportToXlsx(dialog.FileName, exportOptions);
            }
        }

        /// <summary>
        /// This overload has the EventHandler signature that the DXMenuItem click needs, and it
        /// forwards to the parameterless export.
        /// </summary>
        void ExportToXlsx(object sender, EventArgs e)
        {
            ExportToXlsx();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TreeList = new ExtendedTreeList();
            ((ISupportInitialize) (TreeList)).BeginInit();
            SuspendLayout();
            // 
            // TreeList
            // 
            TreeList.Dock = DockStyle.Fill;
            TreeList.Location = new Point(0, 0);
            TreeList.Name = "TreeList";
            TreeList.Size = new Size(583, 431);
            TreeList.TabIndex = 0;
            // 
            // TreelistContainer
            // 
            AutoScaleDimensions = new SizeF(11F, 28F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(TreeList);
            Font = new Font("Microsoft Sans Serif", 10F);
            ForeColor = Color.Black;
            Name = "TreelistContainer";
            Size = new Size(583, 431);
            ((ISupportInitialize) (TreeList)).EndInit();
            ResumeLayout(false);
        }
    }
}
