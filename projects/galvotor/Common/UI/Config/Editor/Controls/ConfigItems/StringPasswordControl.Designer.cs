namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
    partial class StringPasswordControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox _txtContent;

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
            this._txtContent = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _txtContent
            // 
            this._txtContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtContent.Location = new System.Drawing.Point(223, 4);
            this._txtContent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._txtContent.Name = "_txtContent";
            this._txtContent.Size = new System.Drawing.Size(185, 25);
            this._txtContent.TabIndex = 1;
            this._txtContent.UseSystemPasswordChar = true;
            this._txtContent.TextChanged += new System.EventHandler(this.OnContentTextChanged);
            // 
            // StringPasswordControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._txtContent);
            this.Name = "StringPasswordControl";
            this.Size = new System.Drawing.Size(458, 34);
            this.Controls.SetChildIndex(this._txtContent, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
