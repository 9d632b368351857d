using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace galvotor.Common.UI.Mapping.Editor
{
    partial class FilterEditorForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnFieldPicker = new System.Windows.Forms.Button();
            this.filterEditorControl = new galvotor.Common.UI.Mapping.Editor.FilterEditorControl();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(230, 307);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(120, 32);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(356, 307);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 32);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Annuleren";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnFieldPicker
            // 
            this.btnFieldPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFieldPicker.Location = new System.Drawing.Point(12, 307);
            this.btnFieldPicker.Name = "btnFieldPicker";
            this.btnFieldPicker.Size = new System.Drawing.Size(120, 32);
            this.btnFieldPicker.TabIndex = 1;
            this.btnFieldPicker.Text = "more ...";
            this.btnFieldPicker.UseVisualStyleBackColor = true;
            this.btnFieldPicker.Click += new System.EventHandler(this.btnFieldPicker_Click);
            // 
            // filterEditorControl
            // 
            this.filterEditorControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.filterEditorControl.AutoScroll = true;
            this.filterEditorControl.DynamicLinqStatement = null;
            this.filterEditorControl.Expression = "";
            this.filterEditorControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.filterEditorControl.ForeColor = System.Drawing.Color.Black;
            this.filterEditorControl.Location = new System.Drawing.Point(12, 12);
            this.filterEditorControl.Margin = new System.Windows.Forms.Padding(0);
            this.filterEditorControl.Name = "filterEditorControl";
            this.filterEditorControl.PropertyCollectionHolder = null;
            this.filterEditorControl.Size = new System.Drawing.Size(467, 289);
            this.filterEditorControl.TabIndex = 0;
            // 
            // FilterEditorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(488, 348);
            this.Controls.Add(this.btnFieldPicker);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.filterEditorControl);
            this.Name = "FilterPickerForm";
            this.ShowIcon = false;
            this.Text = "FilterPickerForm";
            this.ResumeLayout(false);

        }

        #endregion

        private FilterEditorControl filterEditorControl;
        private Button btnOk;
        private Button btnCancel;
        private Button btnFieldPicker;
    }
}
