using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.OffSite.Application;
using galvotor.OffSite.UI.Controls;
using galvotor.OffSite.UI.Popup;
using galvotor.Tests.Accounts;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.App
{
    /// <summary>
    /// The program's main window (076 MainForm) against the portal stand-in: the login, the
    /// account, the contracts and the start of the chosen contract's product.
    /// </summary>
    [Collection("App")]
    public class MainFormTests
    {
        readonly PortalFixture portal;

        public MainFormTests(PortalFixture portal)
        {
            this.portal = portal;
            // The program's services, as StartupApplication resolves them.
            AccountServices.Get<IAuthenticationService>();
        }

        static MainContent ContentOf(MainForm form)
        {
            return AppCollection.Find<MainContent>(form, "mainContent");
        }

        static void LogIn(Login login, string userName, string password)
        {
            AppCollection.Find<TextBox>(login, "themeableTextBox_Username").Text = userName;
            AppCollection.Find<TextBox>(login, "themeableTextBox_Password").Text = password;
            AppCollection.Find<Button>(login, "themeableButton_Login").PerformClick();
        }

        /// <summary>A left click on a cell, as the DataGridView reports it.</summary>
        static void Click(DataGridView grid, string columnName, int row)
        {
            var args = new DataGridViewCellMouseEventArgs(grid.Columns[columnName].Index, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });
        }

        [Fact]
        public void TheMainWindowOpensOnTheLoginWhichRefusesAnEmptyPassword()
        {
            var form = new MainForm();
            try
            {
                form.Show();
                Application.DoEvents();
                var login = Assert.IsType<Login>(ContentOf(form).Content);
                var results = new List<LoginResult>();
                login.LoginResult += (s, e) => results.Add(e.LoginResult);

                LogIn(login, "demo", "");

                Assert.Equal(new[] { LoginResult.Fail }, results);
                Assert.True(AppCollection.Find<Label>(login, "themeableLabel_InvalidCredentials").Visible);
                Assert.Same(login, ContentOf(form).Content);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void TheSeededUsersLoginLeadsStraightToTheOnlyAccountAndItsContracts()
        {
            string accountPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            // This machine keeps the user with the account, but without a database folder for it.
            OfflineUserConfig userConfig = UserConfigFileManager.GetUserConfigById(PortalSeed.DemoUserId.ToString());
            userConfig.Accounts.RemoveAll(a => a.AccountId == AccountServices.AccountId);
            UserConfigFileManager.SaveUserConfig(userConfig);
            var form = new MainForm();
            // Without a database folder for the account the folder selection asks for one: a new
            // folder is chosen, in which the account database is created.
            var dialogs = 0;
            var messages = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                messages.AddRange(AppCollection.CloseMessageBoxes());
                var dialog = Application.OpenForms.OfType<AccountDatabasePathSelector>().FirstOrDefault();
                if (dialog == null || !dialog.Visible) return;
                dialogs++;
                AppCollection.Find<TextBox>(dialog, "themeableTextBox_Path").Text = accountPath;
                AppCollection.Find<RadioButton>(dialog, "themeableRadioButton_CreateNew").Checked = true;
                AppCollection.Find<Button>(dialog, "themeableButton_Ok").PerformClick();
            };
            try
            {
                form.Show();
                timer.Start();
                LogIn(Assert.IsType<Login>(ContentOf(form).Content), "demo", "demo");

                Assert.True(AppCollection.PumpUntil(() => ContentOf(form).Content is ContractSelection), string.Join("; ", messages));
                timer.Stop();
                Assert.Empty(messages);
                Assert.Equal(1, dialogs);
                Assert.True(File.Exists(Path.Combine(accountPath, "Account_" + AccountServices.AccountId + ".accountdatabase")));
                var contracts = (ContractSelection)ContentOf(form).Content;
                DataGridView grid = AppCollection.Find<DataGridContainerWithToolbar>(contracts, "dataGridContainerWithToolbar")
                    .GridView.GridControl.Controls.OfType<DataGridView>().Single();
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("C-1001", grid.Rows[0].Cells["ContractNumber"].Value);

            }
            finally
            {
                timer.Dispose();
                form.Close();
                form.Dispose();
                Directory.Delete(accountPath, true);
            }
        }
    }
}
