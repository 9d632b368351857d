namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
    partial class TextAndButtonControlBase<T>
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Button _btn;
        private System.Windows.Forms.Label _lbl;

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
            this.panelButton = new System.Windows.Forms.Panel();
            this._btn = new System.Windows.Forms.Button();
            this._lbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButton
            // 
            this.panelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelButton.Location = new System.Drawing.Point(275, 1);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(75, 23);
            this.panelButton.TabStop = false;
            this.panelButton.AutoSize = true;
            // 
            // _btn
            // 
            this._btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btn.Name = "_btn";
            this._btn.Size = new System.Drawing.Size(75, 23);
            this._btn.TabIndex = 1;
            this._btn.Text = "View...";
            this._btn.UseVisualStyleBackColor = true;
            this._btn.Click += new System.EventHandler(this._btnShowEditor_Click);
            // 
            // _lbl
            // 
            this._lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbl.AutoEllipsis = true;
            this._lbl.Location = new System.Drawing.Point(191, 3);
            this._lbl.Name = "lblContent";
            this._lbl.Size = new System.Drawing.Size(78, 23);
            this._lbl.TabIndex = 2;
            this._lbl.Text = "-";
            // 
            // TextAndButtonControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lbl);
            this.Controls.Add(this.panelButton);
            this.panelButton.Controls.Add(this._btn);
            this.Name = "TextAndButtonControlBase";
            this.Controls.SetChildIndex(this.panelButton, 0);
            this.panelButton.Controls.SetChildIndex(this._btn, 0);
            this.Controls.SetChildIndex(this._lbl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
