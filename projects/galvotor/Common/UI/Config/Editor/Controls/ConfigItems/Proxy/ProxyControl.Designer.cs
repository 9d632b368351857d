namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.Proxy
{
    using galvotor.Library.UI.Style;
    using galvotor.Library.UI.Style.ThemeableControls;

    partial class ProxyControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ThemeableCheckBox _cbSystemProxy;
        private ThemeableCheckBox _cbSystemCredentials;
        private ThemeableCheckBox _cbProxyByPassLocal;
        private ThemeableTextBox _proxyHostAndPort;
        private ThemeableLabel _proxyHostLabel;
        private ThemeableLabel _username;
        private ThemeableTextBox _userName;
        private ThemeableLabel _password;
        private ThemeableTextBox _passWord;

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
            this._cbSystemProxy = new galvotor.Library.UI.Style.ThemeableControls.ThemeableCheckBox();
            this._cbSystemCredentials = new galvotor.Library.UI.Style.ThemeableControls.ThemeableCheckBox();
            this._cbProxyByPassLocal = new galvotor.Library.UI.Style.ThemeableControls.ThemeableCheckBox();
            this._proxyHostAndPort = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
            this._proxyHostLabel = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this._username = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this._userName = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
            this._password = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this._passWord = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelection
            // 
            this.btnSelection.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(218)))), ((int)(((byte)(218)))));
            // 
            // _cbSystemProxy
            // 
            this._cbSystemProxy.AutoSize = true;
            this._cbSystemProxy.BackColor = System.Drawing.Color.Transparent;
            this._cbSystemProxy.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbSystemProxy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbSystemProxy.Font = new System.Drawing.Font("Segoe UI", 12F);
            this._cbSystemProxy.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Large;
            this._cbSystemProxy.ForeColor = System.Drawing.Color.Black;
            this._cbSystemProxy.Location = new System.Drawing.Point(11, 30);
            this._cbSystemProxy.Name = "_cbSystemProxy";
            this._cbSystemProxy.Size = new System.Drawing.Size(149, 25);
            this._cbSystemProxy.TabIndex = 2;
            this._cbSystemProxy.Text = "Default system proxy";
            this._cbSystemProxy.UseVisualStyleBackColor = false;
            this._cbSystemProxy.CheckedChanged += new System.EventHandler(this.CbSystemProxy_CheckedChanged);
            // 
            // _cbSystemCredentials
            // 
            this._cbSystemCredentials.AutoSize = true;
            this._cbSystemCredentials.BackColor = System.Drawing.Color.Transparent;
            this._cbSystemCredentials.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbSystemCredentials.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbSystemCredentials.Font = new System.Drawing.Font("Segoe UI", 12F);
            this._cbSystemCredentials.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Large;
            this._cbSystemCredentials.ForeColor = System.Drawing.Color.Black;
            this._cbSystemCredentials.Location = new System.Drawing.Point(7, 121);
            this._cbSystemCredentials.Name = "_cbSystemCredentials";
            this._cbSystemCredentials.Size = new System.Drawing.Size(183, 25);
            this._cbSystemCredentials.TabIndex = 3;
            this._cbSystemCredentials.Text = "Use default credentials";
            this._cbSystemCredentials.UseVisualStyleBackColor = false;
            this._cbSystemCredentials.CheckedChanged += new System.EventHandler(this.CbSystemCredentials_CheckedChanged);
            // 
            // _cbProxyByPassLocal
            // 
            this._cbProxyByPassLocal.AutoSize = true;
            this._cbProxyByPassLocal.BackColor = System.Drawing.Color.Transparent;
            this._cbProxyByPassLocal.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbProxyByPassLocal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cbProxyByPassLocal.Font = new System.Drawing.Font("Segoe UI", 12F);
            this._cbProxyByPassLocal.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Large;
            this._cbProxyByPassLocal.ForeColor = System.Drawing.Color.Black;
            this._cbProxyByPassLocal.Location = new System.Drawing.Point(11, 61);
            this._cbProxyByPassLocal.Name = "_cbProxyByPassLocal";
            this._cbProxyByPassLocal.Size = new System.Drawing.Size(134, 25);
            this._cbProxyByPassLocal.TabIndex = 4;
            this._cbProxyByPassLocal.Text = "By pass for local";
            this._cbProxyByPassLocal.UseVisualStyleBackColor = false;
            this._cbProxyByPassLocal.CheckedChanged += new System.EventHandler(this.CbProxyByPassLocal_CheckedChanged);
            // 
            // _proxyHostAndPort
            // 
            this._proxyHostAndPort.AutoDisplayScrollBars = false;
            this._proxyHostAndPort.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._proxyHostAndPort.ForeColor = System.Drawing.Color.Black;
            this._proxyHostAndPort.Location = new System.Drawing.Point(126, 92);
            this._proxyHostAndPort.Name = "_proxyHostAndPort";
            this._proxyHostAndPort.Size = new System.Drawing.Size(329, 25);
            this._proxyHostAndPort.TabIndex = 5;
            this._proxyHostAndPort.TextChanged += new System.EventHandler(this.proxyHostAndPort_TextChanged);
            // 
            // _proxyHostLabel
            // 
            this._proxyHostLabel.AutoSize = true;
            this._proxyHostLabel.BackColor = System.Drawing.Color.Transparent;
            this._proxyHostLabel.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._proxyHostLabel.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this._proxyHostLabel.ForeColor = System.Drawing.Color.Black;
            this._proxyHostLabel.Location = new System.Drawing.Point(7, 95);
            this._proxyHostLabel.Name = "_proxyHostLabel";
            this._proxyHostLabel.Size = new System.Drawing.Size(94, 19);
            this._proxyHostLabel.TabIndex = 6;
            this._proxyHostLabel.Text = "Host and Port";
            // 
            // _username
            // 
            this._username.AutoSize = true;
            this._username.BackColor = System.Drawing.Color.Transparent;
            this._username.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._username.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this._username.ForeColor = System.Drawing.Color.Black;
            this._username.Location = new System.Drawing.Point(7, 153);
            this._username.Name = "_username";
            this._username.Size = new System.Drawing.Size(75, 19);
            this._username.TabIndex = 8;
            this._username.Text = "Username";
            // 
            // _userName
            // 
            this._userName.AutoDisplayScrollBars = false;
            this._userName.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._userName.ForeColor = System.Drawing.Color.Black;
            this._userName.Location = new System.Drawing.Point(126, 152);
            this._userName.Name = "_userName";
            this._userName.Size = new System.Drawing.Size(329, 25);
            this._userName.TabIndex = 7;
            this._userName.TextChanged += new System.EventHandler(this.userName_TextChanged);
            // 
            // _password
            // 
            this._password.AutoSize = true;
            this._password.BackColor = System.Drawing.Color.Transparent;
            this._password.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._password.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this._password.ForeColor = System.Drawing.Color.Black;
            this._password.Location = new System.Drawing.Point(7, 184);
            this._password.Name = "_password";
            this._password.Size = new System.Drawing.Size(67, 19);
            this._password.TabIndex = 10;
            this._password.Text = "Password";
            // 
            // _passWord
            // 
            this._passWord.AutoDisplayScrollBars = false;
            this._passWord.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._passWord.ForeColor = System.Drawing.Color.Black;
            this._passWord.Location = new System.Drawing.Point(126, 183);
            this._passWord.Name = "_passWord";
            this._passWord.UseSystemPasswordChar = true;
            this._passWord.Size = new System.Drawing.Size(329, 25);
            this._passWord.TabIndex = 9;
            this._passWord.TextChanged += new System.EventHandler(this.passWord_TextChanged);
            // 
            // ProxyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._password);
            this.Controls.Add(this._passWord);
            this.Controls.Add(this._username);
            this.Controls.Add(this._userName);
            this.Controls.Add(this._proxyHostLabel);
            this.Controls.Add(this._proxyHostAndPort);
            this.Controls.Add(this._cbProxyByPassLocal);
            this.Controls.Add(this._cbSystemCredentials);
            this.Controls.Add(this._cbSystemProxy);
            this.Name = "ProxyControl";
            this.Size = new System.Drawing.Size(458, 212);
            this.Controls.SetChildIndex(this._cbSystemProxy, 0);
            this.Controls.SetChildIndex(this._cbSystemCredentials, 0);
            this.Controls.SetChildIndex(this._cbProxyByPassLocal, 0);
            this.Controls.SetChildIndex(this._proxyHostAndPort, 0);
            this.Controls.SetChildIndex(this._proxyHostLabel, 0);
            this.Controls.SetChildIndex(this._userName, 0);
            this.Controls.SetChildIndex(this._username, 0);
            this.Controls.SetChildIndex(this._passWord, 0);
            this.Controls.SetChildIndex(this._password, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
