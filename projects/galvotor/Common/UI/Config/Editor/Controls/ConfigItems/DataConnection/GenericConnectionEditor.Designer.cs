using System.ComponentModel;
using System.Drawing;
using System.Data.Common;
using System.Windows.Forms;
using galvotor.Library.DataProviders;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    partial class GenericConnectionEditor<CONNECTIONOBJECT, CONNECTIONSTRINGBUILDER>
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
            this._propertygridMain = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // propertygridMain
            // 
            this._propertygridMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertygridMain.HelpBackColor = System.Drawing.SystemColors.Info;
            this._propertygridMain.HelpForeColor = System.Drawing.SystemColors.InfoText;
            this._propertygridMain.LineColor = System.Drawing.SystemColors.ButtonShadow;
            this._propertygridMain.Location = new System.Drawing.Point(0, 0);
            this._propertygridMain.Name = "_propertygridMain";
            this._propertygridMain.SelectedObject = this;
            this._propertygridMain.Size = new System.Drawing.Size(649, 506);
            this._propertygridMain.TabIndex = 0;
            // 
            // GenericConnectionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._propertygridMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "GenericConnectionEditor";
            this.Size = new System.Drawing.Size(649, 506);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid _propertygridMain;
    }
}
