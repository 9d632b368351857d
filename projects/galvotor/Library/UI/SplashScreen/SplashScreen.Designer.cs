namespace galvotor.Library.UI.SplashScreen {
    using galvotor.Library.BaseObjects;
    using System;
    using System.Windows.Forms;

    public partial class SplashScreen : Form {
        /// <summary>
        /// Dispose gets called from the .NET FrameWork
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelTitle = new System.Windows.Forms.Label();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelItemName = new System.Windows.Forms.Label();
            this.labelItemStateText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 74);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(260, 23);
            this.progressBar.TabIndex = 0;
            // 
            // LabelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(9, 9);
            this.labelTitle.Name = "LabelTitle";
            this.labelTitle.Size = new System.Drawing.Size(53, 13);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "Loading ...";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
            this.pictureBoxLogo.Location = new System.Drawing.Point(128, 35);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(33, 33);
            this.pictureBoxLogo.TabIndex = 1;
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelItemName
            // 
            this.labelItemName.AutoSize = true;
            this.labelItemName.Location = new System.Drawing.Point(9, 135);
            this.labelItemName.Name = "labelItemName";
            this.labelItemName.Size = new System.Drawing.Size(0, 13);
            this.labelItemName.TabIndex = 3;
            // 
            // labelItemStateText
            // 
            this.labelItemStateText.AutoSize = true;
            this.labelItemStateText.Location = new System.Drawing.Point(9, 116);
            this.labelItemStateText.Name = "labelItemStateText";
            this.labelItemStateText.Size = new System.Drawing.Size(0, 13);
            this.labelItemStateText.TabIndex = 4;
            // 
            // SplashScreen
            // 
            this.ClientSize = new System.Drawing.Size(284, 157);
            this.ControlBox = false;
            this.Controls.Add(this.labelItemStateText);
            this.Controls.Add(this.labelItemName);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreene";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void CreateHandle() {
            attachFormModal();
        }

        private void BringSplashToFront() {
            this.BringToFront();
        }

        private void SetSplashTopLevel() {
            this.SetTopLevel(true);
        }

        private void SetAlwayOnTop() {
            TopMost = true;
        }

        private void DoNotsetAlwayOnTop() {
            TopMost = false;
        }

        private void HideFormModal() {
            HideAndDisposeFormModal();
        }

        private void SetLabelItemStateText() {
            sws.labelItemStateText.Text = items != null && items.Count > 0 ? string.Format(galvotor.Library.Messages.Messages.ItemsProcessed + ": {0}/{1} ", actualCountOfItems, items.Count) + currentAction : currentAction;
        }

        private void ProgressBarValueOne() {
            progressBar.Value = 0;
        }

        private void SetItemNameLabel() {
            sws.labelItemName.Text = string.Format(galvotor.Library.Messages.Messages.Item + ": {0}/{1}", actualCountOfItems, items.Count);
        }

        private void AttachFormModal() {
            formModal.Show(FormParent());
        }

        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar;
        private PictureBox pictureBoxLogo;
        private Label labelTitle;
        private double duration;
        private Label labelItemName;
        private int actualCountOfItems;
        private int weightSum;
        private double actualPositionInProgressBar;
        private Label labelItemStateText;
    }
}
