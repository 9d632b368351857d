using System.ComponentModel;
using System.Drawing;
using System.Data.Common;
using System.Windows.Forms;
using galvotor.Library.DataProviders.Excel;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    partial class ExcelFileConnectionEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tablelayoutpanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._themeablelabelFileLocations = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this._datagridcontainerwithtoolbarFileLocations = new galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar();
            this._tablelayoutpanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablelayoutpanelMain
            // 
            this._tablelayoutpanelMain.ColumnCount = 2;
            this._tablelayoutpanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this._tablelayoutpanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tablelayoutpanelMain.Controls.Add(this._themeablelabelFileLocations, 0, 0);
            this._tablelayoutpanelMain.Controls.Add(this._datagridcontainerwithtoolbarFileLocations, 1, 0);
            this._tablelayoutpanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tablelayoutpanelMain.Location = new System.Drawing.Point(0, 0);
            this._tablelayoutpanelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._tablelayoutpanelMain.Name = "_tablelayoutpanelMain";
            this._tablelayoutpanelMain.RowCount = 1;
            this._tablelayoutpanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._tablelayoutpanelMain.Size = new System.Drawing.Size(249, 106);
            this._tablelayoutpanelMain.TabIndex = 0;
            // 
            // themeablelabelFileLocations
            // 
            this._themeablelabelFileLocations.AutoSize = true;
            this._themeablelabelFileLocations.BackColor = System.Drawing.Color.Transparent;
            this._themeablelabelFileLocations.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this._themeablelabelFileLocations.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this._themeablelabelFileLocations.ForeColor = System.Drawing.Color.Black;
            this._themeablelabelFileLocations.Location = new System.Drawing.Point(3, 0);
            this._themeablelabelFileLocations.Name = "_themeablelabelFileLocations";
            this._themeablelabelFileLocations.Size = new System.Drawing.Size(101, 19);
            this._themeablelabelFileLocations.TabIndex = 0;
            this._themeablelabelFileLocations.Text = "_themeablelabelFileLocations";
            // 
            // datagridcontainerwithtoolbarFileLocations
            // 
            this._datagridcontainerwithtoolbarFileLocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this._datagridcontainerwithtoolbarFileLocations.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this._datagridcontainerwithtoolbarFileLocations.ForeColor = System.Drawing.Color.Black;
            this._datagridcontainerwithtoolbarFileLocations.Location = new System.Drawing.Point(184, 5);
            this._datagridcontainerwithtoolbarFileLocations.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._datagridcontainerwithtoolbarFileLocations.Name = "_datagridcontainerwithtoolbarFileLocations";
            this._datagridcontainerwithtoolbarFileLocations.Size = new System.Drawing.Size(10, 10);
            this._datagridcontainerwithtoolbarFileLocations.TabIndex = 2;
            // 
            // ExcelFileConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tablelayoutpanelMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ExcelFileConnectionEditor";
            this.Size = new System.Drawing.Size(649, 506);
            this._tablelayoutpanelMain.ResumeLayout(false);
            this._tablelayoutpanelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tablelayoutpanelMain;
        private Library.UI.Style.ThemeableControls.ThemeableLabel _themeablelabelFileLocations;
        private Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar _datagridcontainerwithtoolbarFileLocations;
    }
}
