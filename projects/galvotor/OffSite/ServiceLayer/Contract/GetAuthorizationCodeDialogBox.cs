using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    /// <summary>
    /// Asks the user for the authorization code of an OAuth login: shows the address to open in a
    /// browser and takes the code the login returns.
    /// </summary>
    public static class GetAuthorizationCodeDialogBox
    {
        /// <summary>
        /// Returns the entered code, or null when the user cancels.
        /// </summary>
        public static string ShowGetAuthorizationCodeDialog(string requestUrl, string target, string purpose)
        {
            using (Form form = new Form())
            {
                form.Text = purpose;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ClientSize = new System.Drawing.Size(520, 130);

                LinkLabel link = new LinkLabel() { Text = requestUrl, Left = 10, Top = 10, Width = 500, AutoEllipsis = true };
                link.LinkClicked += (sender, e) => Process.Start(requestUrl);
                Label label = new Label() { Text = target, Left = 10, Top = 40, Width = 500 };
                TextBox code = new TextBox() { Left = 10, Top = 62, Width = 500 };
                Button ok = new Button() { Text = "OK", Left = 354, Top = 95, Width = 75, DialogResult = DialogResult.OK };
                Button cancel = new Button() { Text = "Cancel", Left = 435, Top = 95, Width = 75, DialogResult = DialogResult.Cancel };

                form.Controls.AddRange(new Control[] { link, label, code, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                return form.ShowDialog() == DialogResult.OK ? code.Text : null;
            }
        }
    }
}
