using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.FileHandlers;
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
    /// The program's main window (MainForm) against the portal stand-in: the login, the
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

                Assert.Equal(LoginResult.Fail, Assert.Single(results));
                Assert.True(AppCollection.Find<Label>(login, "themeableLabel_InvalidCredentials").Visible);
                Assert.Same(login, ContentOf(form).Content);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Logs the seeded user on in the main window, where this machine keeps the user with the
        /// account but without a database folder for it: the folder selection asks for one, and a
        /// new folder is chosen, in which the account database is created. Message boxes are
        /// closed and their texts kept.
        /// </summary>
        static ContractSelection LogOnToTheContracts(MainForm form, string accountPath, List<string> messages, out int dialogs)
        {
            OfflineUserConfig userConfig = UserConfigFileManager.GetUserConfigById(PortalSeed.DemoUserId.ToString());
            userConfig.Accounts.RemoveAll(a => a.AccountId == AccountServices.AccountId);
            UserConfigFileManager.SaveUserConfig(userConfig);
            var shown = 0;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    messages.AddRange(AppCollection.CloseMessageBoxes());
                    var dialog = Application.OpenForms.OfType<AccountDatabasePathSelector>().FirstOrDefault();
                    if (dialog == null || !dialog.Visible) return;
                    shown++;
                    AppCollection.Find<TextBox>(dialog, "themeableTextBox_Path").Text = accountPath;
                    AppCollection.Find<RadioButton>(dialog, "themeableRadioButton_CreateNew").Checked = true;
                    AppCollection.Find<Button>(dialog, "themeableButton_Ok").PerformClick();
                };
                form.Show();
                timer.Start();
                LogIn(Assert.IsType<Login>(ContentOf(form).Content), "demo", "demo");
                Assert.True(AppCollection.PumpUntil(() => ContentOf(form).Content is ContractSelection), string.Join("; ", messages));
            }
            dialogs = shown;
            return (ContractSelection)ContentOf(form).Content;
        }

        static DataGridView GridOf(ContractSelection contracts)
        {
            return AppCollection.Find<DataGridContainerWithToolbar>(contracts, "dataGridContainerWithToolbar")
                .GridView.GridControl.Controls.OfType<DataGridView>().Single();
        }

        [Fact]
        public void TheSeededUsersLoginLeadsStraightToTheOnlyAccountAndItsContracts()
        {
            string accountPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            var form = new MainForm();
            var messages = new List<string>();
            try
            {
                int dialogs;
                ContractSelection contracts = LogOnToTheContracts(form, accountPath, messages, out dialogs);

                Assert.Empty(messages);
                Assert.Equal(1, dialogs);
                Assert.True(File.Exists(Path.Combine(accountPath, "Account_" + AccountServices.AccountId + ".accountdatabase")));
                DataGridView grid = GridOf(contracts);
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("C-1001", grid.Rows[0].Cells["ContractNumber"].Value);
                Assert.Equal("Demo contract", grid.Rows[0].Cells["Description"].Value);
            }
            finally
            {
                form.Close();
                form.Dispose();
                Directory.Delete(accountPath, true);
            }
        }

        /// <summary>
        /// The product's .config, as the portal delivers it, names the portal of start.sh: here
        /// it names this test's portal.
        /// </summary>
        void PointTheProductAtThisPortal()
        {
            List<FileHash> files = portal.Store.State.Products.Single(p => p.Id == PortalSeed.ApplicationProductId).Builds.Single().Files;
            int index = files.FindIndex(f => f.FileName == "ApplicationStarter.exe.config");
            string config = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), files[index].FileName));
            files[index] = PortalSeed.File(portal.Store, files[index].Id.ToString(), files[index].FileName, "", AppProcess.PointAt(config, portal));
        }

        [Fact]
        public void ChoosingTheContractStartsItsProductWhichTheMainWindowShowsRunning()
        {
            PointTheProductAtThisPortal();
            string accountPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            var form = new MainForm();
            var messages = new List<string>();
            Process product = null;
            try
            {
                int dialogs;
                ContractSelection contracts = LogOnToTheContracts(form, accountPath, messages, out dialogs);

                // The product's Close at the end of its run ends the program when no other
                // product start is pending: one is counted, so this test process stays.
                typeof(MainForm).GetField("_numberOfProcessingClientStarts", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 1);
                Click(GridOf(contracts), "StartContract", 0);

                // The product (the ApplicationStarter with the contract's product DLL) is started
                // with this process's id, the name of the pipe it reports back on; once it reports
                // Running, the main window steps aside.
                Func<bool> runningOrRefused = () =>
                {
                    messages.AddRange(AppCollection.CloseMessageBoxes());
                    return !form.Visible || messages.Any();
                };
                Assert.True(AppCollection.PumpUntil(runningOrRefused), string.Join("; ", messages));
                Assert.Empty(messages);
                object starter = typeof(MainForm).GetField("_hostClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                product = (Process)starter.GetType().GetField("_process", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(starter);
                Assert.EndsWith("ApplicationStarter.exe", product.StartInfo.FileName);
                Assert.StartsWith("\"" + Process.GetCurrentProcess().Id + "\"", product.StartInfo.Arguments);
                MessageClose close = null;
                starter.GetType().GetEvent("ApplicationStarterClientClose").AddEventHandler(starter, new MessageCloseHandler((s, m) => close = m));
                Assert.True(product.WaitForExit(120000), "the product did not end after its run");
                Assert.Equal(0, product.ExitCode);

                // It ran the contract's default workflow, whose actions the licence check kept out
                // of the run (the stand-in refuses every licence): the engine runs no action and
                // reports no error.
                Assert.True(AppCollection.PumpUntil(() => close != null), "the product did not report its end");
                Assert.True(close.Result.IsSuccessful, close.Result.GetErrorMessages());
                using (var contractDatabase = new SQLiteConnection("Data Source=" + Path.Combine(accountPath, "contracts", "contract_" + PortalSeed.ContractId + ".sqlite")))
                {
                    contractDatabase.Open();
                    Assert.Equal(PortalSeed.WorkflowId.ToString(), new SQLiteCommand("SELECT WorkflowId FROM OffSiteDatabaseSession WHERE IsActive = 1", contractDatabase).ExecuteScalar());
                    Assert.Equal(0L, new SQLiteCommand("SELECT COUNT(*) FROM OffSiteSessionAction", contractDatabase).ExecuteScalar());
                }
            }
            finally
            {
                if (product != null && !product.HasExited)
                {
                    product.Kill();
                    product.WaitForExit();
                }
                form.Close();
                form.Dispose();
                Directory.Delete(accountPath, true);
            }
        }
    }
}
