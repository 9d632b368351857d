/*
 * Main window of the offline client. Construction applies a theme and a language, hooks the global
 * exception handlers and shows a login control. A successful login leads to account choice, a
 * database path check and account selection on a worker thread, then to a list of active
 * contracts. Choosing a contract starts another worker thread in which UpdaterAndStarter updates
 * and starts the product; its events hide this window and finally end the process. Screens and
 * threads share state through the static Globals and ManageProgress events, and worker threads
 * return to the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Managers;
using galvotor.Common.Objects.Theme;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.Tools;
using galvotor.Common.Tools.Theme;
using galvotor.Common.UI.Theme;
using galvotor.Common.WCFClients;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Logging;
using galvotor.Library.UI.SplashScreen;
using galvotor.Library.UI.Style.FormAppearance;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.Users;
using galvotor.Library.WCFClients;
using galvotor.OffSite.ApplicationBase.Win;
using galvotor.OffSite.Tools;
using galvotor.OffSite.UI.Controls;
using galvotor.OffSite.UI.Controls.Account;
using galvotor.OffSite.UI.Popup;
using galvotor.Collector.UI.Utils;

namespace galvotor.OffSite.Application
{
    public sealed partial class MainForm : Form, IEventDispatcher
    {
        /// <summary>
        /// Filled lazily by GetAccountService from the resolver, unless SetAccountService has set
        /// an instance first.
        /// </summary>
        private IAccountService _accountService;

        /// <summary>
        /// Last account configuration read in ShowContractSelector; its Contracts list drives the
        /// contract screen.
        /// </summary>
        private OfflineAccountConfig _accountConfig;

        /// <summary>
        /// Created anew for every chosen contract; its started, show and close events decide when
        /// this window hides and when the process exits.
        /// </summary>
        private UpdaterAndStarter _hostClient;


        /// <summary>
        /// Set only when the user picks from the account selection screen, so it stays null when
        /// the single account was chosen automatically; handed to InfoForm from the system menu.
        /// </summary>
        private OfflineUserConfigAccount _selectedUserConfigAccount;

        /// <summary>
        /// Used as the header text of every screen and as the first part of the window title.
        /// </summary>
        private readonly string _diasicsVersion = Globals.galvotorVersion;

        /// <summary>
        /// Used for the online checks at startup and in SetTheme, and handed to the login control,
        /// the database path dialog and InfoForm.
        /// </summary>
        private readonly SystemClient _systemClient = new SystemClient();

        private readonly LanguageClient _languageClient = new LanguageClient();

        /// <summary>
        /// Resolved while the field is initialised, before the constructor body runs, so it is
        /// ready when OnStartUp shows the login screen.
        /// </summary>
        private readonly IAuthenticationService _authenticationService = Resolver.GetService<IAuthenticationService>();

        /// <summary>
        /// Exposed through ShowConnectionError; set back to true whenever a progress Started event
        /// is dispatched.
        /// </summary>
        private bool _showConnectionError = true;

        /// <summary>
        /// Counts show messages from the started client not yet matched by a close;
        /// HandleApplicationGuiClose ends the process only when it is zero.
        /// </summary>
        private int _numberOfProcessingClientStarts;


        private FormAppearanceParameters _formAppearance;
        /// <summary>
        /// Re-entry guard for SelectAccountAndUpdateContracts, set and cleared on the worker
        /// thread.
        /// </summary>
        private bool _isStarting;
        /// <summary>
        /// Empty until SetLanguageCode runs; GetLanguageCode replaces an empty value with a fixed
        /// fallback code.
        /// </summary>
        private string _selectedLanguage = "";

        /// <summary>
        /// Set by the Started dispatch; the Ended dispatch stops the splash screen only while this
        /// is true, so an Ended with no Started before it does nothing.
        /// </summary>
        private bool _waitCursorOn;

        private IContainer components;

        private Header header;

        private MainContent mainContent;

        private Footer footer;

        /// <summary>
        /// The order matters: controls must exist before a theme is set, and OnStartUp places the
        /// login screen into the mainContent built by InitializeComponent. The default theme set
        /// here stays only if SetTheme finds no theme file.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            ThemeSetter.SetMainTheme(this, new galvotor.Library.UI.Style.Theme.DefaultTheme());
            OnStartUp();
        }

        public IAccountService GetAccountService()
        {
            // The first call resolves and caches the service; later calls return that instance
            // until SetAccountService replaces it.
            return _accountService ?? (_accountService = Resolver.GetService<IAccountService>());
        }

        public void SetAccountService(IAccountService accountService)
        {
            _accountService = accountService;
        }

        /// <summary>
        /// Both FormAppearanceSettings and GetFormAppearanceParameters return the appearance read
        /// when a contract was chosen, and null before that.
        /// </summary>
        public bool ShowConnectionError => _showConnectionError;

        public FormAppearanceParameters FormAppearanceSettings => _formAppearance;

        public FormAppearanceParameters GetFormAppearanceParameters() => _formAppearance;

        /// <summary>
        /// MessageContract messages are accepted and ignored.
        /// </summary>
        public void Dispatch(object sender, MessageContract e)
        {
        }

        /// <summary>
        /// The language is set first so the title and the localized strings below use it. The
        /// handlers are attached before any service call so later failures get logged. An offline
        /// service only triggers a warning; startup goes on with the locally stored theme and the
        /// login screen.
        /// </summary>
        private void OnStartUp()
        {
            SetLanguageCode(OffSiteConfigurationProvider.SelectedLanguage);
            Logger.Instance.Info("MainForm.OnStartUp");

            if (Globals.CurrentUser == null)
            {
                Globals.CurrentUser = new User();
            }

            AppDomain.CurrentDomain.UnhandledException += OnApplicationDomainUnhandledException;
            System.Windows.Forms.Application.ThreadException += OnApplicationThreadException;

            if (!_systemClient.IsServiceOnline(false))
            {
                MessageBox.Show(
                    new LocalizedString<LanguageItems>(l => l.CoreApplicationMainFormInitializeMessageBoxServiceIsOnlineServiceUnavailableText)
                        .GetString(GetLanguageCode()),
                    new LocalizedString<LanguageItems>(l => l.CoreApplicationMainFormInitializeMessageBoxServiceIsOnlineServiceUnavailableCaption)
                        .GetString(GetLanguageCode()));
            }

            SetTheme();
            SetAuthenticationForms();

            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// When online, the stored default theme is synchronised first; it is then read from local
        /// files either way, so an offline start uses whatever an earlier online start saved. With
        /// no theme file the constructor's default theme remains.
        /// </summary>
        private void SetTheme()
        {
            if (_systemClient.IsServiceOnline(false))
            {
                ThemeFileLoader.SynchronizeGalvotorDefaultTheme();
            }

            ThemeSettings galvoTorDefaultTheme = ThemeFileLoader.GetGalvotorDefaultTheme();
            Image galvoTorDefaultThemeSmallLogo = ThemeFileLoader.GetGalvotorDefaultThemeSmallLogo();

            if (galvoTorDefaultTheme != null)
            {
                Library.UI.Style.Theme.ITheme newTheme = ThemeConverter.Convert(galvoTorDefaultTheme, galvoTorDefaultThemeSmallLogo);

                ThemeSetter.SetMainTheme(this, newTheme);

            }
        }

        /// <summary>
        /// Terminating errors are logged as Fatal and the rest as Error; an exception object that
        /// is not an Exception is logged through the format string. The message box shows the
        /// exception message, or ToString of the object otherwise.
        /// </summary>
        private void OnApplicationDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string errorHead = "UNEXPECTED_SYSTEM_ERROR";
            string exceptionFormatError = "Exception On Format: {0}";

            if (e.IsTerminating)
            {
                if (e.ExceptionObject is Exception)
                {
                    Logger.Instance.Fatal(errorHead, (e.ExceptionObject as Exception));
                }
                else
                {
                    Logger.Instance.FatalFormat(exceptionFormatError, e.ExceptionObject);
                }
            }
            else
            {
                if (e.ExceptionObject is Exception)
                {
                    Logger.Instance.Error(errorHead, (e.ExceptionObject as Exception));
                }
                else
                {
                    Logger.Instance.ErrorFormat(exceptionFormatError, e.ExceptionObject);
                }
            }

            var ex = e.ExceptionObject as Exception;
            MessageBox.Show(ex == null ? e.ExceptionObject.ToString() : ex.Message, errorHead);
        }

        /// <summary>
        /// Handles exceptions that reached Application.ThreadException on the UI thread: logged as
        /// fatal and shown with a localized caption taken from the current language field.
        /// </summary>
        private void OnApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string head = "UNEXPECTED_APPLICATION_ERROR";

            Logger.Instance.Fatal(head, e.Exception);

            string message = e.Exception.Message;

            MessageBox.Show(message,
                LanguageManager.GetTranslatedItem<LanguageItems>(l => l.UnexpectedError, _selectedLanguage));
        }

        /// <summary>
        /// With exactly one account in the logged-in user's configuration it is selected directly;
        /// with zero or several the selection screen is shown instead.
        /// </summary>
        private void SelectAccount()
        {
            OfflineUserConfig userConfig = UserConfigFileManager.GetUserConfigById(_authenticationService.UserId);
            if (userConfig.Accounts.Count == 1)
            {
                SelectAccount(userConfig.Accounts[0]);
            }
            else
            {
                SelectUserConfigAccount(userConfig.Accounts);
            }
        }

        /// <summary>
        /// The screen's selection event comes back through
        /// ControlOnOfflineUserConfigAccountSelected into SelectAccount for the chosen account.
        /// </summary>
        private void SelectUserConfigAccount(List<OfflineUserConfigAccount> userConfigAccounts)
        {
            var control = new AccountSelection();

            control.OfflineUserConfigAccounts = userConfigAccounts;
            control.OfflineUserConfigAccountSelected += ControlOnOfflineUserConfigAccountSelected;

            LoadScreen(control);
        }

        /// <summary>
        /// Screens loaded this way always get the version string as title.
        /// </summary>
        private void LoadScreen(Control control)
        {
            // Dock is set after Anchor, so Fill decides the layout.
            control.Anchor = (((System.Windows.Forms.AnchorStyles.Top |
                                System.Windows.Forms.AnchorStyles.Bottom)
                               | System.Windows.Forms.AnchorStyles.Left));

            control.Dock = System.Windows.Forms.DockStyle.Fill;

            LoadScreen(control, _diasicsVersion);
        }

        /// <summary>
        /// CurrentAccountId is set even when the path check fails, while CurrentAccount is set only
        /// after it passes. The selection itself runs on a new thread, so this method returns at
        /// once.
        /// </summary>
        private void SelectAccount(OfflineUserConfigAccount userConfigAccount)
        {
            Globals.CurrentAccountId = userConfigAccount.AccountId;

            if (IsUserNeedingToSelectCorrectDatabasePath(userConfigAccount))
            {
                Globals.CurrentAccount = userConfigAccount;
                // The cursor is released as soon as the thread has started; progress during the
                // selection is shown through ManageProgress events.
                var dw = new DisposableWaitCursor();
                try
                {
                    Thread newThread = new Thread(SelectAccountAndUpdateContracts);
                    newThread.Start();
                }
                finally
                {
                    dw.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns true when the account may be selected. If the path or database id is invalid and
        /// the service is online, a dialog asks for a path: OK saves it and checks again by
        /// recursion, Ignore saves it and returns true without a new check, any other result
        /// returns false. Offline, a message is shown and false returned.
        /// </summary>
        private bool IsUserNeedingToSelectCorrectDatabasePath(OfflineUserConfigAccount userConfigAccount)
        {
            bool isValidAccountPath = GetAccountService()
                .IsValidAccountPath(userConfigAccount.AccountId.ToString(), userConfigAccount.AccountDatabasePath);

            bool isValidDatabaseId = GetAccountService().IsValidDatabaseId(userConfigAccount.DatabaseId,
                userConfigAccount.AccountId.ToString(), userConfigAccount.AccountDatabasePath,
                _authenticationService);

            if (!isValidAccountPath || !isValidDatabaseId)
            {
                if (_systemClient.IsServiceOnline(false))
                {
                    var dialog = new AccountDatabasePathSelector(GetAccountService(), _systemClient,
                            _authenticationService)
                    { OfflineUserConfigAccount = userConfigAccount, Theme = ThemeSetter.GlobalTheme }
                        ;

                    var dialogResult = dialog.ShowDialog();
                    if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Ignore)
                    {
                        userConfigAccount.AccountDatabasePath = dialog.SelectedPath;

                        // The configuration is reread from file so only this account's path
                        // changes and the rest of the stored settings are kept.
                        galvotor.Common.Objects.Account.Collections.OfflineUserConfig cfg =
                            UserConfigFileManager.GetUserConfigById(_authenticationService.UserId);

                        galvotor.Common.Objects.Account.Collections.OfflineUserConfigAccount acc = cfg.Accounts
                            .Where(account => account.AccountId == userConfigAccount.AccountId)
                            .FirstOrDefault();

                        // Reached when the account from the dialog is not in the user's stored
                        // configuration.
                        if (acc == null)
                        {
                            throw new Exception("Problem #000VKS");
                        }

                        acc.AccountDatabasePath = userConfigAccount.AccountDatabasePath;
                        UserConfigFileManager.SaveUserConfig(cfg);

                        if (dialogResult == DialogResult.OK)
                        {
                            // Recursion continues until both checks pass or the user leaves the
                            // dialog with something other than OK.
                            return IsUserNeedingToSelectCorrectDatabasePath(userConfigAccount);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(new LocalizedString<LanguageItems>(l => l.AccountDatabaseIssueNeedsToBeOnline)
                            .GetString(GetLanguageCode()),
                        new LocalizedString<LanguageItems>(l => l.AccountDatabase).GetString(GetLanguageCode()));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs on a worker thread; a second call while one is running returns at once.
        /// errorOccurred is true only around the service call and the session id assignment, so the
        /// contract screen is loaded only after both have completed.
        /// </summary>
        private void SelectAccountAndUpdateContracts()
        {
            if (_isStarting)
            {
                return;
            }
            _isStarting = true;

            var errorOccurred = false;

            try
            {
                ManageProgress.Started += Dispatch;
                ManageProgress.Ended += Dispatch;

                ManageProgress.Start(LanguageManager.GetTranslatedItem<LanguageItems>(
                    l => l.ManageProgressSelectingAndUpdatingAccount, GetLanguageCode()));
                ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(
                    l => l.ManageProgressStarting, GetLanguageCode()));

                errorOccurred = true;

                // The account is selected in online session mode, with CanStart as the start
                // check, which here returns true.
                GetAccountService().SelectAccount(
                    Globals.CurrentAccount.AccountId,
                    Globals.CurrentAccount.AccountDatabasePath,
                    _authenticationService,
                    SessionModeEnum.Online,
                    true,
                    CanStart,
                    false
                );

                // The new session id is kept globally for the rest of the program.
                Globals.CurrentOfflineSessionId = GetAccountService().CurrentSession.Id;

                errorOccurred = false;
            }
            catch (Exception ex)
            {
                Logger.Instance.Error("MainForm.SelectAccount", ex);
            }
            finally
            {
                // Progress is ended and the handlers detached whether or not selection succeeded,
                // and the guard is cleared last.
                ManageProgress.End();
                System.Windows.Forms.Application.DoEvents();
                ManageProgress.Started -= Dispatch;
                ManageProgress.Ended -= Dispatch;

                _isStarting = false;
            }

            if (!errorOccurred)
            {
                // Invoke moves to the UI thread because the contract screen creates controls.
                Invoke(new MethodInvoker(LoadAccountForm));
            }
        }

        private bool CanStart() => true;

        private void LoadAccountForm()
        {
            ShowContractSelector();
        }

        /// <summary>
        /// Runs on the UI thread. It loads the user's account configuration, fetches each
        /// contract's configuration with one service call per contract and keeps only active ones.
        /// The finally block ends progress and detaches handlers, but an exception still leaves
        /// this method.
        /// </summary>
        private void ShowContractSelector()
        {
            try
            {
                ManageProgress.Started += Dispatch;
                ManageProgress.Ended += Dispatch;

                ManageProgress.Start(LanguageManager.GetTranslatedItem<LanguageItems>(
                    l => l.ManageProgressSelectingContract, GetLanguageCode()));
                ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(
                    l => l.ManageProgressStarting, GetLanguageCode()));

                _accountConfig = GetAccountService().GetOfflineAccountConfigByUserId(_authenticationService.UserId);

                List<OfflineContractConfig> configList = new List<OfflineContractConfig>();

                foreach (var offlineContract in _accountConfig.Contracts)
                {
                    configList.Add(GetAccountService().GetOfflineContractConfigByContractId(offlineContract.Id));
                }

                var control = new ContractSelection(GetAccountService())
                {
                    ContractConfigs = configList
                        .Where(c => c.Contract.Status == ContractStatusEnum.Active)
                        .ToList()
                };

                control.ConfigSelected += AccountFormOnContractSelected;

                LoadScreen(control);
            }
            finally
            {
                ManageProgress.End();
                System.Windows.Forms.Application.DoEvents();
                ManageProgress.Started -= Dispatch;
                ManageProgress.Ended -= Dispatch;
            }
        }

        /// <summary>
        /// Every screen change passes here, so the back button state is recomputed each time.
        /// </summary>
        private void LoadScreen(Control control, string title)
        {
            mainContent.Content = control;
            header.Text = title;

            ShowButtons();
        }

        /// <summary>
        /// The back button shows only on the contract screen and only when the user has more than
        /// one account; with one account it stays hidden since that account was chosen
        /// automatically.
        /// </summary>
        private void ShowButtons()
        {
            bool backButtonEnabled = false;

            if (mainContent.Content is ContractSelection)
            {
                backButtonEnabled = UserConfigFileManager.GetUserConfigById(_authenticationService.UserId).Accounts
                                        .Count() > 1;
            }

            header.BackButtonVisible = backButtonEnabled;
        }

        /// <summary>
        /// Events without a contract are ignored. A contract whose end date lies before today's UTC
        /// midnight is rejected by throwing, while one ending today or with no end date is
        /// accepted.
        /// </summary>
        private void AccountFormOnContractSelected(object sender, OfflineConfigSelectedEventArgs e)
        {
            if (e != null && e.ContractConfig != null && e.ContractConfig.Contract != null)
            {
                // UtcNow.Date is converted to a DateTimeOffset at midnight UTC; an end date of
                // 23:00 UTC yesterday fails this test.
                if (e.ContractConfig.Contract.EndDate != null && !(e.ContractConfig.Contract.EndDate >= DateTimeOffset.UtcNow.Date))
                {
                    throw new Exception($"Invalid contract {e.ContractConfig.Contract.ContractNumber}, cannot be started since {e.ContractConfig.Contract.EndDate}.");
                }

                Globals.CurrentContract = e.ContractConfig;
                Globals.CurrentContractId = e.ContractConfig.Contract.Id;

                ManageProgress.Started += Dispatch;
                ManageProgress.Ended += Dispatch;

                // A new starter per contract, with its events attached before the thread starts so
                // none are missed.
                _hostClient = new UpdaterAndStarter(_authenticationService, GetLanguageCode());
                _hostClient.ApplicationStarterClientStarted += HostClientOnAppClientStarts;
                _hostClient.ApplicationStarterClientShow += HandleApplicationGuiShow;
                _hostClient.ApplicationStarterClientClose += HandleApplicationGuiClose;

                Thread newThread = new Thread(() => CheckAndUpdateAndStartApplication(e));
                // Read on the UI thread before the worker starts, and exposed through
                // FormAppearanceSettings.
                _formAppearance = FormAppearance.ReadFormAppearance(this);
                newThread.Start();
            }
        }

        /// <summary>
        /// Runs on its own thread: the host client updates the contract's software and starts its
        /// product. A failure is logged and shown, and the progress handlers are detached as the
        /// started client would have done.
        /// </summary>
        private void CheckAndUpdateAndStartApplication(OfflineConfigSelectedEventArgs e)
        {
            try
            {
                _hostClient.UpdateAndStartProduct(this, e.ContractConfig, GetAccountService());
            }
            catch (Exception ex)
            {
                Logger.Instance.Error("MainForm.CheckAndUpdateAndStartApplication", ex);
                ManageProgress.Started -= Dispatch;
                ManageProgress.Ended -= Dispatch;
                // Invoke shows the error on the UI thread; the worker thread ends afterwards.
                Invoke(new MethodInvoker(() => MessageBox.Show(this, ex.Message,
                    LanguageManager.GetTranslatedItem<LanguageItems>(l => l.UnexpectedError, _selectedLanguage))));
            }
        }

        /// <summary>
        /// A close from the started client ends the process with exit code 0 when no show is
        /// pending, and otherwise consumes one pending show. With two shows, the first two closes
        /// count down to zero and the third one exits.
        /// </summary>
        private void HandleApplicationGuiClose(object sender, MessageClose e)
        {
            System.Windows.Forms.Application.DoEvents();
            if (_numberOfProcessingClientStarts == 0)
            {
                System.Windows.Forms.Application.DoEvents();
                Environment.Exit(0);
            }
            else if (_numberOfProcessingClientStarts > 0)
            {
                _numberOfProcessingClientStarts--;
            }
        }

        /// <summary>
        /// Kept for the configuration dialog in the system menu before the account is selected.
        /// </summary>
        private void ControlOnOfflineUserConfigAccountSelected(object sender,
            OfflineUserConfigAccountSelectedEventArgs e)
        {
            _selectedUserConfigAccount = e.OfflineUserConfigAccount;
            SelectAccount(e.OfflineUserConfigAccount);
        }

        /// <summary>
        /// Shows a localized placeholder while offline and the user name otherwise, as "version -
        /// name". ChangeLanguage calls this too, so it already runs during construction.
        /// </summary>
        private void UpdateTitle()
        {
            string userName = new LocalizedString<LanguageItems>(l => l.CollectorUiMainFormUpdateFormTextLogin)
                .GetString(GetLanguageCode());

            if (_authenticationService.LoggedOnStatus != LoggedOnStatusEnum.OffLine)
            {
                userName = _authenticationService.UserName;
            }

            Text = string.Format("{0} - {1}", _diasicsVersion, userName);
        }

        private void SetAuthenticationForms()
        {
            UpdateTitle();
            LoginAccount();
        }

        /// <summary>
        /// A new Login control is built each time, after a logout too, and its events are attached
        /// to that instance.
        /// </summary>
        private void LoginAccount()
        {
            var loginControl = new Login(_languageClient, _systemClient, _authenticationService);
            loginControl.LoginResult += OnLoginResultUiLoginResult;
            loginControl.LoginData += LoginControlOnLoginDatac;

            LoadScreen(loginControl, _diasicsVersion);
        }

        /// <summary>
        /// Stores the user reported by the login control in Globals.CurrentUser, separately from
        /// the login result.
        /// </summary>
        private void LoginControlOnLoginDatac(object sender, LoginResultEventArgs e)
        {
            Globals.CurrentUser = e.User;
        }

        /// <summary>
        /// After logout the login screen returns and the logout button follows the new logged-on
        /// status.
        /// </summary>
        private void LogoutUser()
        {
            _authenticationService.Logout();
            LoginAccount();
            UpdateLoggedInUserButton();
        }

        /// <summary>
        /// Only a LoggedIn result acts; any other result leaves the login screen in place. The
        /// language is taken from LanguageSetter so a choice made while logging in carries over.
        /// </summary>
        private void OnLoginResultUiLoginResult(object sender, UILoginResultEventArgs e)
        {
            var result = e.LoginResult;

            if (result == LoginResult.LoggedIn)
            {
                SetLanguageCode(LanguageSetter.GlobalLanguageCode);
                UpdateTitle();
                SelectAccount();
                UpdateLoggedInUserButton();
            }
        }

        /// <summary>
        /// The logout button is visible for any status other than OffLine.
        /// </summary>
        private void UpdateLoggedInUserButton()
        {
            if (_authenticationService.LoggedOnStatus != LoggedOnStatusEnum.OffLine)
            {
                header.LogOutButtonVisible = true;
            }
            else
            {
                header.LogOutButtonVisible = false;
            }
        }

        private void MainFormOnLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// GetAccountService resolves a service if none exists yet, and that instance is disposed
        /// when the form closes.
        /// </summary>
        private void MainFormOnClosing(object sender, FormClosingEventArgs e)
        {
            if (GetAccountService() != null)
            {
                GetAccountService().Dispose();
            }
        }

        /// <summary>
        /// The back button shows only with several accounts, so SelectAccount here shows the
        /// account list; the account service is disposed after that screen is loaded.
        /// </summary>
        private void MainContentOnBackButtonClick(object sender, EventArgs e)
        {
            if (mainContent.Content is ContractSelection)
            {
                SelectAccount();

                GetAccountService().Dispose();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }

        private void HeaderOnLogoutButtonClick(object sender, EventArgs e)
        {
            LogoutUser();
        }

        /// <summary>
        /// Falls back to a fixed code when none is set, which through SetLanguageCode also updates
        /// the title and the controls.
        /// </summary>
        public string GetLanguageCode()
        {
            if (string.IsNullOrEmpty(_selectedLanguage))
            {
                SetLanguageCode("ef996e8c-2fbb-4c79-b4b6-d6c7be3303eb");
            }

            return _selectedLanguage;
        }

        /// <summary>
        /// Every language change reapplies the title and the control texts.
        /// </summary>
        public void SetLanguageCode(string language)
        {
            _selectedLanguage = language;
            ChangeLanguage();
        }

        private void ChangeLanguage()
        {
            UpdateTitle();
            LanguageSetter.SetLanguage(this, _selectedLanguage);
        }

        /// <summary>
        /// Win32 imports used to extend the window's system menu.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, int uIDNewItem,
            string lpNewItem);

        [DllImport("user32.dll")]
        private static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);

        /// <summary>
        /// Command ids carried in WParam of system command messages; WndProc compares against
        /// these, so the two must differ.
        /// </summary>
        private int CUSTOM_CONFIG = 1;

        private int CUSTOM_RUCNT = 2;
        
        /// <summary>
        /// A separator (0x800, MF_SEPARATOR) is appended at the bottom of the system menu before
        /// the two entries are inserted at the top.
        /// </summary>
        [DebuggerHidden]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            var systemMenu = GetSystemMenu(Handle, false);
            AppendMenu(systemMenu, 0x800, 0, string.Empty);
            // Both entries are inserted at position 0 (flag 0x400, MF_BYPOSITION), so the one added
            // last ends up at the top of the menu.
            InsertMenu(systemMenu, 0, 0x400, CUSTOM_CONFIG, "Client configuration");
            InsertMenu(systemMenu, 0, 0x400, CUSTOM_RUCNT, "CAT update");
        }

        [DebuggerHidden]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x112 && (int) m.WParam == CUSTOM_CONFIG)
            {
                InfoForm infoForm = new InfoForm(_systemClient, GetAccountService(), _selectedUserConfigAccount,
                    null);
                infoForm.ShowDialog();
            }
            else if (m.Msg == 0x112 && (int) m.WParam == CUSTOM_RUCNT)
            {
                ISLClient.StartIslClient();
            }
        }

        /// <summary>
        /// Ended handler: clears the progress collection and stops the splash screen only when a
        /// Started was seen before.
        /// </summary>
        public void Dispatch(object sender, EventArgs e)
        {
            if (_waitCursorOn)
            {
                ManageProgress.ProgressElementsCollection = null;
                SplashScreen.Stop(this);

                _waitCursorOn = false;
            }
        }

        /// <summary>
        /// Started handler: the flag is set before Invoke, which blocks the calling thread until
        /// the UI thread has run the delegate.
        /// </summary>
        public void Dispatch(object sender, StartedEventArgs e)
        {
            _waitCursorOn = true;
            Invoke(new MethodInvoker(() =>
            {
                // The started process's message is read but not used; only the connection error flag
                // is reset here.
                string minimumWaitTimeMessage = e.StartedProcess;
                _showConnectionError = true;
            }));
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Each show is counted for HandleApplicationGuiClose, and the progress is ended on the UI
        /// thread.
        /// </summary>
        private void HandleApplicationGuiShow(object sender, MessageShow e)
        {
            _numberOfProcessingClientStarts++;
            Invoke(new MethodInvoker(() =>
            {
                ManageProgress.End();
            }));
        }

        /// <summary>
        /// Once the client has started this window is hidden, not closed, and the progress handlers
        /// are detached; a later close with no pending show ends the process.
        /// </summary>
        private void HostClientOnAppClientStarts(object sender, EventArgs e)
        {
            Invoke(new MethodInvoker(() =>
            {
                System.Windows.Forms.Application.DoEvents();
                Visible = false;
            }));

            ManageProgress.Started -= Dispatch;
            ManageProgress.Ended -= Dispatch;
        }

        /// <summary>
        /// Lets other components run a delegate on this form's UI thread; blocks until it has run
        /// and returns its result.
        /// </summary>
        object IEventDispatcher.Dispatch(Delegate method)
        {
            return Invoke(method);
        }

        /// <summary>
        /// Disposes the designer component container, if any, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The filling control is added first so that, during docking, footer and header take their
        /// edges before mainContent fills the remaining area.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MainForm));
            mainContent = new MainContent();
            header = new Header();
            footer = new Footer();
            SuspendLayout();

            mainContent.Dock = DockStyle.Fill;
            mainContent.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 10f);
            mainContent.ForeColor = Color.Black;
            mainContent.Location = new Point(0, 81);
            mainContent.Margin = new Padding(0);
            mainContent.Name = nameof(mainContent);
            mainContent.Size = new Size(1008, 583);
            mainContent.TabIndex = 1;

            header.BackButtonVisible = true;
            header.BackColor = Color.FromArgb(230, 230, 230);
            header.Dock = DockStyle.Top;
            header.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 10f);
            header.ForeColor = Color.Black;
            header.Location = new Point(0, 0);
            header.LogOutButtonVisible = false;
            header.Margin = new Padding(0);
            header.Name = nameof(header);
            header.Size = new Size(1008, 81);
            header.TabIndex = 0;
            header.BackButtonClick += MainContentOnBackButtonClick;
            header.LogoutButtonClick += HeaderOnLogoutButtonClick;

            footer.BackColor = Color.FromArgb(230, 230, 230);
            footer.Dock = DockStyle.Bottom;
            footer.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 10f);
            footer.ForeColor = Color.Black;
            footer.Location = new Point(0, 664);
            footer.Margin = new Padding(0);
            footer.Name = nameof(footer);
            footer.Size = new Size(1008, 66);
            footer.TabIndex = 2;

            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.White;
            ClientSize = new Size(1008, 730);
            Controls.Add(mainContent);
            Controls.Add(header);
            Controls.Add(footer);
            Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 12f);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(640, 480);
            Name = nameof(MainForm);
            FormClosing += MainFormOnClosing;
            Load += MainFormOnLoad;
            ResumeLayout(false);
        }
    }
}
