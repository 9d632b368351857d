/*
 * Shows one read-only snapshot of the running OffSite client. The constructor stores the injected
 * services, creates the designer controls, applies the global theme, fills the module grid and
 * then calls UpdateInfo once. UpdateInfo reads the current account, its database path, the
 * contract, the installed version and one reachability check, and writes each into its own label.
 * Nothing in this class reloads these values after construction. A later UpdateLanguage call
 * rewrites only the caption and link texts.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;
using galvotor.Library.UI.Style.ThemeableControls;
using Newtonsoft.Json;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// Information page showing the account, contract, versions, server reachability and the loaded
    /// OffSite modules. It also has links to the log folder and the account database.
    /// </summary>
    public class Info : ThemeableUserControlBase, IThemeable
    {
        /// <summary>
        /// Column keys used both when the columns are created and when the cells are addressed.
        /// Both places must use the same value.
        /// </summary>
        private const string mColumnAssemblyName = "AssemblyName";
        private const string mColumnVersion = "Version";

        /// <summary>
        /// The service references below are read only while the constructor's UpdateInfo runs.
        /// Assigning other instances later would not change what the page shows.
        /// </summary>
        private SystemClient _systemClient;
        private IAccountService _accountService;
        private OfflineUserConfigAccount _offlineUserConfigAccount;
        private OfflineContractConfig _currentContract;

        /// <summary>
        /// Builds the info page. The fields are assigned first because UpdateInfo reads them.
        /// InitializeComponent must run before the grid setup and UpdateInfo, since both write into
        /// the designer controls.
        /// </summary>
        public Info(SystemClient systemClient, IAccountService accountService,
            OfflineUserConfigAccount offlineUserConfigAccount, OfflineContractConfig currentContract)
        {
            _currentContract = currentContract;
            _systemClient = systemClient;
            _accountService = accountService;
            _offlineUserConfigAccount = offlineUserConfigAccount;
            InitializeComponent();

            //initailisieren
            SetTheme(ThemeSetter.GlobalTheme);
            // Lists only the assemblies loaded when the page is built. Assemblies loaded later do
            // not appear until a new Info is created.
            InitPluginsDataGridView();
            // UpdateInfo ends with UpdateLanguage, which sets the caption labels but not the grid
            // headers. InitPluginsDataGridView has already localized those headers for
            // SelectedLanguage.
            UpdateInfo();
        }

        /// <summary>
        /// Chooses the localized online or offline text for the connection label.
        /// </summary>
        private void UpdateInfo(bool onlineMode)
        {
            // Both texts are resolved for SelectedLanguage when this runs. UpdateLanguage never
            // touches this label, so it keeps the language that was active at construction.
            lblInfoUpdateConnectionLabel.Text = onlineMode
                ? new LocalizedString<LanguageItems>(x => x.InfoUpdateConnectionLabelOnlineModeValueTextOnline).GetString(SelectedLanguage)
                : new LocalizedString<LanguageItems>(x => x.InfoUpdateConnectionLabelOnlineModeValueTextOffline).GetString(SelectedLanguage);
        }

        /// <summary>
        /// The background is always white, whatever the theme. A null theme keeps the designer font
        /// and colour.
        /// </summary>
        protected override void SetTheme(ITheme theme)
        {
            BackColor = Color.White;
            if (theme != null)
            {
                Font = theme.Normal;
                ForeColor = theme.ForeColor;
            }
        }

        /// <summary>
        /// Fills every section once from the injected services. A null service or value leaves a
        /// "-" placeholder, except in two cases. Without an account, rtbInfo keeps its previous
        /// text. Without a SystemClient, the connection label keeps its designer text.
        /// </summary>
        private void UpdateInfo()
        {
            // GetCurrentAccount is called only once here. The same instance feeds the JSON dump
            // and the account labels, so they cannot disagree.
            var currentAccount = _accountService?.GetCurrentAccount();

            if (currentAccount != null)
            {
                // Newtonsoft writes the object's serialized properties with indentation, one
                // property per line.
                rtbInfo.Text = JsonConvert.SerializeObject(currentAccount, Formatting.Indented);
            }

            if (_systemClient != null)
            {
                // The label shows only the reachability found by this one call. It is not
                // refreshed afterwards.
                UpdateInfo(_systemClient.IsServiceOnline(false));
            }

            // currentAccount can only be non-null when _accountService is non-null, because it
            // comes from _accountService?.GetCurrentAccount().
            if (currentAccount != null) //Account
            {
                // The ID shown comes from the service's AccountId property, not from
                // currentAccount, while the name below comes from currentAccount.
                if (_accountService != null)
                    lblInfoAccountTextAccountId.Text = _accountService.AccountId.ToString();
                // A null Name is not replaced by "-": WinForms turns a null Text into an empty
                // string, so the label ends up blank.
                lblInfoAccountTextAccountName.Text = currentAccount.Name;
                if (_accountService != null)
                {
                    string dbPath = _accountService.AccountDatabasePath;
                    // The link is hidden when the path is null or empty. As a result,
                    // AccountDatabase_Click, which reads the path back from Tag, is only reachable
                    // with a non-empty path.
                    linkInfoAccountDatabase.Visible = !string.IsNullOrEmpty(dbPath);
                    linkInfoAccountDatabase.Tag = dbPath;
                }
            }
            else
            {
                lblInfoAccountTextAccountId.Text = @"-";
                lblInfoAccountTextAccountName.Text = @"-";
                linkInfoAccountDatabase.Visible = false;
            }

            // Both the config and its Contract must be present. Id and Description are then shown
            // unchanged, so a null Id or Description gives an empty label rather than "-".
            if (_currentContract?.Contract != null)
            {
                lblInfoAccountTextContractId.Text = _currentContract.Contract.Id;
                lblInfoAccountTextContractDescription.Text = _currentContract.Contract.Description;
            }
            else
            {
                lblInfoAccountTextContractId.Text = @"-";
                lblInfoAccountTextContractDescription.Text = @"-";
            }

            //Anwendung
            var versionInfo = VersionFile.GetVersionInfoFromDirectory(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory);
            // The lookup uses the folder that holds the assembly containing this control. It
            // describes that installation, not each module listed in the grid.
            if (versionInfo != null)
            {
                lblInfoVersionTextVersionNumber.Text = versionInfo.FileVersion;
                // AssemblyVersion may be null, in which case "-" is shown instead.
                lblInfoVersionTextAssemblyVersionNumber.Text = versionInfo.AssemblyVersion?.ToString() ?? @"-";
            }
            else
            {
                lblInfoVersionTextVersionNumber.Text = @"-";
                lblInfoVersionTextAssemblyVersionNumber.Text = @"-";
            }

            // Runs last so the caption labels get their translated text after the designer
            // placeholders.
            UpdateLanguage();
        }

        /// <summary>
        /// Builds the module grid once, with two columns keyed by the constants and headers
        /// translated for the language current at this moment. It then adds a row for each matching
        /// assembly.
        /// </summary>
        private void InitPluginsDataGridView()
        {
            dgvInfoInitPlugins.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvInfoInitPlugins.AddColumn(mColumnAssemblyName, new LocalizedString<LanguageItems>(x => x.InfoInitPluginsDataGridViewBase1ColumnAssemblyHeaderText).GetString(SelectedLanguage), 30, true);
            dgvInfoInitPlugins.AddColumn(mColumnVersion, new LocalizedString<LanguageItems>(x => x.InfoInitPluginsDataGridViewBase1ColumnVersionHeaderText).GetString(SelectedLanguage), 10, true);

            // GetAssemblies returns a snapshot array, and rows appear in the array's order.
            // AddAssemblyToOverview decides which entries become rows.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AddAssemblyToOverview(assembly);
            }
        }

        /// <summary>
        /// Only assemblies whose full name starts with "galvotor.OffSite." are listed. The full name
        /// begins with the simple name, so this is a prefix match on that name. The cell keys must
        /// match the column names given to AddColumn in InitPluginsDataGridView.
        /// </summary>
        private void AddAssemblyToOverview(Assembly assembly)
        {
            // The check is case-sensitive and requires the trailing dot. "galvotor.OffSite.Export,
            // Version=..." is listed. "galvotor.OffSite, Version=..." and
            // "galvotor.offsite.Export" are not.
            if (assembly.FullName.StartsWith("galvotor.OffSite."))
            {
                // Rows.Add() appends an empty row and returns its index. The row is then fetched
                // by that index and filled cell by cell through the column keys.
                int index = dgvInfoInitPlugins.Rows.Add();
                DataGridViewRow row = dgvInfoInitPlugins.Rows[index];
                // GetName().Name gives the simple name without the version, culture and key parts
                // that FullName carries.
                row.Cells[mColumnAssemblyName].Value = assembly.GetName().Name;
                // The shown version comes from the file's version resource, which can differ from
                // the assembly version.
                row.Cells[mColumnVersion].Value = FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
            }
        }

        /// <summary>
        /// Decodes a build number of the form YYDDD: the thousands give the year after 2000 and the
        /// remainder the day of that year. For example, Build 19045 gives year 19 and day 45, which
        /// is 2019-02-14. It returns null when either part is zero, including any Build below 1000.
        /// </summary>
        private DateTime? GetVersionDate(Version version)
        {
            int year = version.Build / 1000;
            int numberOfDays = version.Build % 1000;

            if (year > 0 && numberOfDays > 0)
                return new DateTime(year + 2000, 1, 1).AddDays(numberOfDays - 1);

            return null;
        }

        /// <summary>
        /// Opens the log folder with the shell. The cast requires Logger.Instance to be the Log4Net
        /// Logger; any other implementation throws InvalidCastException here.
        /// </summary>
        private void openLogDir(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(((galvotor.Library.Logging.Log4Net.Logger)galvotor.Library.Logging.Logger.Instance).LogDir);
        }

        /// <summary>
        /// Opens the account database path stored in Tag by UpdateInfo, using its default shell
        /// association.
        /// </summary>
        void AccountDatabase_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start((string)((LinkLabel)sender).Tag);
        }

        /// <summary>
        /// Calls the base first, then overwrites the designer texts of the eight caption labels and
        /// both link labels. The value labels, the connection label and the grid headers are not
        /// changed here.
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            LabelInfoFormLabelInfoCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelInfoCaption, SelectedLanguage);
            LabelInfoFormLabelVersionCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelVersionCaption, SelectedLanguage);
            LabelInfoFormLabelAccountCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelAccountCaption, SelectedLanguage);
            LabelInfoFormLabelContractCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelContractCaption, SelectedLanguage);
            LabelInfoFormLabelBuildDateCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelBuildDateCaption, SelectedLanguage);
            LabelInfoFormLabelOnlineModeCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelOnlineModeCaption, SelectedLanguage);
            linkInfoAccountDatabase.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLinkLabelAccountDatabase, SelectedLanguage);
            LabelInfoFormLabelAssembliesCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelAssembliesCaption, SelectedLanguage);
            LabelInfoFormLabelAccountConfigCaption.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLabelAccountConfigCaption, SelectedLanguage);
            linkInfoFormLink1labelLogFiles.Text = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.InfoFormLinkLabelLogFiles, SelectedLanguage);
        }

        /// <summary>
        /// Disposes the designer container when one exists. The base UserControl disposal then
        /// disposes the child controls added in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkInfoFormLink1labelLogFiles;
        private System.Windows.Forms.LinkLabel linkInfoAccountDatabase;
        /// <summary>
        /// Receives the indented account JSON. Word wrap is off and both scroll bars are on, so
        /// long JSON lines scroll sideways instead of breaking.
        /// </summary>
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox rtbInfo;
        /// <summary>
        /// Read-only grid with user row adding, deleting and selection turned off. Its columns are
        /// added in code by InitPluginsDataGridView, not in the designer.
        /// </summary>
        private galvotor.Library.UI.Style.ThemeableControls.DataGridViewBase dgvInfoInitPlugins;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel lblInfoVersionTextAssemblyVersionNumber;
        /// <summary>
        /// Its designer text "..." is what remains visible when no SystemClient was passed in.
        /// </summary>
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel lblInfoUpdateConnectionLabel;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel lblInfoVersionTextVersionNumber;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelBuildDateCaption;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelOnlineModeCaption;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelAccountConfigCaption;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelAssembliesCaption;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelVersionCaption;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelInfoCaption;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelAccountCaption;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel lblInfoAccountTextAccountName;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel lblInfoAccountTextAccountId;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel lblInfoAccountTextContractDescription;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel lblInfoAccountTextContractId;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel LabelInfoFormLabelContractCaption;

        /// <summary>
        /// Creates the controls and places them at fixed positions in an 867 by 663 area, with
        /// autoscaling based on the font. BeginInit/EndInit on the grid and
        /// SuspendLayout/ResumeLayout defer initialization and layout until every property is set.
        /// Only the two LinkClicked handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.linkInfoFormLink1labelLogFiles = new System.Windows.Forms.LinkLabel();
            this.linkInfoAccountDatabase = new System.Windows.Forms.LinkLabel();
            this.rtbInfo = new galvotor.Library.UI.Style.ThemeableControls.ThemeableTextBox();
            this.dgvInfoInitPlugins = new galvotor.Library.UI.Style.ThemeableControls.DataGridViewBase();
            this.lblInfoVersionTextAssemblyVersionNumber = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.lblInfoUpdateConnectionLabel = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.lblInfoVersionTextVersionNumber = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelBuildDateCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelOnlineModeCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelAccountConfigCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelAssembliesCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelVersionCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelInfoCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelAccountCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.lblInfoAccountTextAccountName = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.lblInfoAccountTextAccountId = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.lblInfoAccountTextContractDescription = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.lblInfoAccountTextContractId = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.LabelInfoFormLabelContractCaption = new galvotor.Library.UI.Style.ThemeableControls.ThemeableLabel();

            ((System.ComponentModel.ISupportInitialize)(this.dgvInfoInitPlugins)).BeginInit();
            this.SuspendLayout();
            // 
            // linkInfoFormLink1labelLogFiles
            // 
            this.linkInfoFormLink1labelLogFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkInfoFormLink1labelLogFiles.AutoSize = true;
            this.linkInfoFormLink1labelLogFiles.Location = new System.Drawing.Point(20, 627);
            this.linkInfoFormLink1labelLogFiles.Name = "linkInfoFormLink1labelLogFiles";
            this.linkInfoFormLink1labelLogFiles.Size = new System.Drawing.Size(59, 19);
            this.linkInfoFormLink1labelLogFiles.TabIndex = 14;
            this.linkInfoFormLink1labelLogFiles.TabStop = true;
            this.linkInfoFormLink1labelLogFiles.Text = "Log Files";
            this.linkInfoFormLink1labelLogFiles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openLogDir);
            // 
            // linkInfoAccountDatabase
            // 
            this.linkInfoAccountDatabase.AutoSize = true;
            this.linkInfoAccountDatabase.Location = new System.Drawing.Point(378, 120);
            this.linkInfoAccountDatabase.Name = "linkInfoAccountDatabase";
            this.linkInfoAccountDatabase.Size = new System.Drawing.Size(82, 19);
            this.linkInfoAccountDatabase.TabIndex = 15;
            this.linkInfoAccountDatabase.TabStop = true;
            this.linkInfoAccountDatabase.Text = "Account DB";
            this.linkInfoAccountDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AccountDatabase_Click);
            // 
            // rtbInfo
            // 
            this.rtbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.rtbInfo.ForeColor = System.Drawing.Color.Black;
            this.rtbInfo.Location = new System.Drawing.Point(188, 412);
            this.rtbInfo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rtbInfo.Multiline = true;
            this.rtbInfo.Name = "rtbInfo";
            this.rtbInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.rtbInfo.Size = new System.Drawing.Size(660, 234);
            this.rtbInfo.TabIndex = 13;
            this.rtbInfo.WordWrap = false;
            // 
            // dgvInfoInitPlugins
            // 
            this.dgvInfoInitPlugins.AllowSelection = false;
            this.dgvInfoInitPlugins.AllowUserToAddRows = false;
            this.dgvInfoInitPlugins.AllowUserToDeleteRows = false;
            this.dgvInfoInitPlugins.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.dgvInfoInitPlugins.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvInfoInitPlugins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvInfoInitPlugins.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvInfoInitPlugins.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInfoInitPlugins.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.dgvInfoInitPlugins.Location = new System.Drawing.Point(188, 150);
            this.dgvInfoInitPlugins.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.dgvInfoInitPlugins.Name = "dgvInfoInitPlugins";
            this.dgvInfoInitPlugins.ReadOnly = true;
            this.dgvInfoInitPlugins.Size = new System.Drawing.Size(660, 251);
            this.dgvInfoInitPlugins.TabIndex = 12;
            // 
            // lblInfoVersionTextAssemblyVersionNumber
            // 
            this.lblInfoVersionTextAssemblyVersionNumber.AutoSize = true;
            this.lblInfoVersionTextAssemblyVersionNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoVersionTextAssemblyVersionNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfoVersionTextAssemblyVersionNumber.FontStyle = FontStyleEnum.Normal;
            this.lblInfoVersionTextAssemblyVersionNumber.ForeColor = System.Drawing.Color.Black;
            this.lblInfoVersionTextAssemblyVersionNumber.Location = new System.Drawing.Point(184, 90);
            this.lblInfoVersionTextAssemblyVersionNumber.Name = "lblInfoVersionTextAssemblyVersionNumber";
            this.lblInfoVersionTextAssemblyVersionNumber.Size = new System.Drawing.Size(15, 19);
            this.lblInfoVersionTextAssemblyVersionNumber.TabIndex = 4;
            this.lblInfoVersionTextAssemblyVersionNumber.Text = "...";
            // 
            // lblInfoUpdateConnectionLabel
            // 
            this.lblInfoUpdateConnectionLabel.AutoSize = true;
            this.lblInfoUpdateConnectionLabel.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoUpdateConnectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfoUpdateConnectionLabel.FontStyle = FontStyleEnum.Normal;
            this.lblInfoUpdateConnectionLabel.ForeColor = System.Drawing.Color.Black;
            this.lblInfoUpdateConnectionLabel.Location = new System.Drawing.Point(184, 120);
            this.lblInfoUpdateConnectionLabel.Name = "lblInfoUpdateConnectionLabel";
            this.lblInfoUpdateConnectionLabel.Size = new System.Drawing.Size(15, 19);
            this.lblInfoUpdateConnectionLabel.TabIndex = 5;
            this.lblInfoUpdateConnectionLabel.Text = "...";
            // 
            // lblInfoVersionTextVersionNumber
            // 
            this.lblInfoVersionTextVersionNumber.AutoSize = true;
            this.lblInfoVersionTextVersionNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoVersionTextVersionNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfoVersionTextVersionNumber.FontStyle = FontStyleEnum.Normal;
            this.lblInfoVersionTextVersionNumber.ForeColor = System.Drawing.Color.Black;
            this.lblInfoVersionTextVersionNumber.Location = new System.Drawing.Point(184, 60);
            this.lblInfoVersionTextVersionNumber.Name = "lblInfoVersionTextVersionNumber";
            this.lblInfoVersionTextVersionNumber.Size = new System.Drawing.Size(50, 19);
            this.lblInfoVersionTextVersionNumber.TabIndex = 6;
            this.lblInfoVersionTextVersionNumber.Text = "BuildDate";
            // 
            // LabelInfoFormLabelBuildDateCaption
            // 
            this.LabelInfoFormLabelBuildDateCaption.AutoSize = true;
            this.LabelInfoFormLabelBuildDateCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelBuildDateCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LabelInfoFormLabelBuildDateCaption.FontStyle = FontStyleEnum.Normal;
            this.LabelInfoFormLabelBuildDateCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelBuildDateCaption.Location = new System.Drawing.Point(20, 90);
            this.LabelInfoFormLabelBuildDateCaption.Name = "LabelInfoFormLabelBuildDateCaption";
            this.LabelInfoFormLabelBuildDateCaption.Size = new System.Drawing.Size(70, 19);
            this.LabelInfoFormLabelBuildDateCaption.TabIndex = 7;
            this.LabelInfoFormLabelBuildDateCaption.Text = "AccountID";
            // 
            // LabelInfoFormLabelOnlineModeCaption
            // 
            this.LabelInfoFormLabelOnlineModeCaption.AutoSize = true;
            this.LabelInfoFormLabelOnlineModeCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelOnlineModeCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LabelInfoFormLabelOnlineModeCaption.FontStyle = FontStyleEnum.Normal;
            this.LabelInfoFormLabelOnlineModeCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelOnlineModeCaption.Location = new System.Drawing.Point(20, 120);
            this.LabelInfoFormLabelOnlineModeCaption.Name = "LabelInfoFormLabelOnlineModeCaption";
            this.LabelInfoFormLabelOnlineModeCaption.Size = new System.Drawing.Size(88, 19);
            this.LabelInfoFormLabelOnlineModeCaption.TabIndex = 8;
            this.LabelInfoFormLabelOnlineModeCaption.Text = "AccountName";
            // 
            // LabelInfoFormLabelAccountConfigCaption
            // 
            this.LabelInfoFormLabelAccountConfigCaption.AutoSize = true;
            this.LabelInfoFormLabelAccountConfigCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelAccountConfigCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LabelInfoFormLabelAccountConfigCaption.FontStyle = FontStyleEnum.Normal;
            this.LabelInfoFormLabelAccountConfigCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelAccountConfigCaption.Location = new System.Drawing.Point(20, 412);
            this.LabelInfoFormLabelAccountConfigCaption.Name = "LabelInfoFormLabelAccountConfigCaption";
            this.LabelInfoFormLabelAccountConfigCaption.Size = new System.Drawing.Size(100, 19);
            this.LabelInfoFormLabelAccountConfigCaption.TabIndex = 9;
            this.LabelInfoFormLabelAccountConfigCaption.Text = "Description";
            // 
            // LabelInfoFormLabelAssembliesCaption
            // 
            this.LabelInfoFormLabelAssembliesCaption.AutoSize = true;
            this.LabelInfoFormLabelAssembliesCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelAssembliesCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LabelInfoFormLabelAssembliesCaption.FontStyle = FontStyleEnum.Normal;
            this.LabelInfoFormLabelAssembliesCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelAssembliesCaption.Location = new System.Drawing.Point(20, 150);
            this.LabelInfoFormLabelAssembliesCaption.Name = "LabelInfoFormLabelAssembliesCaption";
            this.LabelInfoFormLabelAssembliesCaption.Size = new System.Drawing.Size(76, 19);
            this.LabelInfoFormLabelAssembliesCaption.TabIndex = 10;
            this.LabelInfoFormLabelAssembliesCaption.Text = "Assemblies";
            // 
            // LabelInfoFormLabelVersionCaption
            // 
            this.LabelInfoFormLabelVersionCaption.AutoSize = true;
            this.LabelInfoFormLabelVersionCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelVersionCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LabelInfoFormLabelVersionCaption.FontStyle = FontStyleEnum.Normal;
            this.LabelInfoFormLabelVersionCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelVersionCaption.Location = new System.Drawing.Point(20, 60);
            this.LabelInfoFormLabelVersionCaption.Name = "LabelInfoFormLabelVersionCaption";
            this.LabelInfoFormLabelVersionCaption.Size = new System.Drawing.Size(55, 19);
            this.LabelInfoFormLabelVersionCaption.TabIndex = 11;
            this.LabelInfoFormLabelVersionCaption.Text = "Version";
            // 
            // LabelInfoFormLabelInfoCaption
            // 
            this.LabelInfoFormLabelInfoCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelInfoFormLabelInfoCaption.AutoSize = true;
            this.LabelInfoFormLabelInfoCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelInfoCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.LabelInfoFormLabelInfoCaption.FontStyle = FontStyleEnum.Bold;
            this.LabelInfoFormLabelInfoCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelInfoCaption.Location = new System.Drawing.Point(20, 20);
            this.LabelInfoFormLabelInfoCaption.Margin = new System.Windows.Forms.Padding(0);
            this.LabelInfoFormLabelInfoCaption.Name = "LabelInfoFormLabelInfoCaption";
            this.LabelInfoFormLabelInfoCaption.Size = new System.Drawing.Size(37, 21);
            this.LabelInfoFormLabelInfoCaption.TabIndex = 16;
            this.LabelInfoFormLabelInfoCaption.Text = "Info";
            // 
            // LabelInfoFormLabelAccountCaption
            // 
            this.LabelInfoFormLabelAccountCaption.AutoSize = true;
            this.LabelInfoFormLabelAccountCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelAccountCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LabelInfoFormLabelAccountCaption.FontStyle = FontStyleEnum.Normal;
            this.LabelInfoFormLabelAccountCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelAccountCaption.Location = new System.Drawing.Point(313, 60);
            this.LabelInfoFormLabelAccountCaption.Name = "LabelInfoFormLabelAccountCaption";
            this.LabelInfoFormLabelAccountCaption.Size = new System.Drawing.Size(62, 19);
            this.LabelInfoFormLabelAccountCaption.TabIndex = 11;
            this.LabelInfoFormLabelAccountCaption.Text = "Build Date";
            // 
            // lblInfoAccountTextAccountName
            // 
            this.lblInfoAccountTextAccountName.AutoSize = true;
            this.lblInfoAccountTextAccountName.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoAccountTextAccountName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfoAccountTextAccountName.FontStyle = FontStyleEnum.Normal;
            this.lblInfoAccountTextAccountName.ForeColor = System.Drawing.Color.Black;
            this.lblInfoAccountTextAccountName.Location = new System.Drawing.Point(378, 60);
            this.lblInfoAccountTextAccountName.Name = "lblInfoAccountTextAccountName";
            this.lblInfoAccountTextAccountName.Size = new System.Drawing.Size(51, 19);
            this.lblInfoAccountTextAccountName.TabIndex = 11;
            this.lblInfoAccountTextAccountName.Text = "Contract";
            // 
            // lblInfoAccountTextAccountId
            // 
            this.lblInfoAccountTextAccountId.AutoSize = true;
            this.lblInfoAccountTextAccountId.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoAccountTextAccountId.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfoAccountTextAccountId.FontStyle = FontStyleEnum.Normal;
            this.lblInfoAccountTextAccountId.ForeColor = System.Drawing.Color.Black;
            this.lblInfoAccountTextAccountId.Location = new System.Drawing.Point(378, 90);
            this.lblInfoAccountTextAccountId.Name = "lblInfoAccountTextAccountId";
            this.lblInfoAccountTextAccountId.Size = new System.Drawing.Size(27, 19);
            this.lblInfoAccountTextAccountId.TabIndex = 11;
            this.lblInfoAccountTextAccountId.Text = "ID...";
            // 
            // lblInfoAccountTextContractDescription
            // 
            this.lblInfoAccountTextContractDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfoAccountTextContractDescription.AutoSize = true;
            this.lblInfoAccountTextContractDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoAccountTextContractDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfoAccountTextContractDescription.FontStyle = FontStyleEnum.Normal;
            this.lblInfoAccountTextContractDescription.ForeColor = System.Drawing.Color.Black;
            this.lblInfoAccountTextContractDescription.Location = new System.Drawing.Point(571, 60);
            this.lblInfoAccountTextContractDescription.Name = "lblInfoAccountTextContractDescription";
            this.lblInfoAccountTextContractDescription.Size = new System.Drawing.Size(51, 19);
            this.lblInfoAccountTextContractDescription.TabIndex = 11;
            this.lblInfoAccountTextContractDescription.Text = "Contract";
            // 
            // lblInfoAccountTextContractId
            // 
            this.lblInfoAccountTextContractId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfoAccountTextContractId.AutoSize = true;
            this.lblInfoAccountTextContractId.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoAccountTextContractId.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInfoAccountTextContractId.FontStyle = FontStyleEnum.Normal;
            this.lblInfoAccountTextContractId.ForeColor = System.Drawing.Color.Black;
            this.lblInfoAccountTextContractId.Location = new System.Drawing.Point(571, 90);
            this.lblInfoAccountTextContractId.Name = "lblInfoAccountTextContractId";
            this.lblInfoAccountTextContractId.Size = new System.Drawing.Size(27, 19);
            this.lblInfoAccountTextContractId.TabIndex = 11;
            this.lblInfoAccountTextContractId.Text = "ID...";
            // 
            // LabelInfoFormLabelContractCaption
            // 
            this.LabelInfoFormLabelContractCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelInfoFormLabelContractCaption.AutoSize = true;
            this.LabelInfoFormLabelContractCaption.BackColor = System.Drawing.Color.Transparent;
            this.LabelInfoFormLabelContractCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LabelInfoFormLabelContractCaption.FontStyle = FontStyleEnum.Normal;
            this.LabelInfoFormLabelContractCaption.ForeColor = System.Drawing.Color.Black;
            this.LabelInfoFormLabelContractCaption.Location = new System.Drawing.Point(506, 60);
            this.LabelInfoFormLabelContractCaption.Name = "LabelInfoFormLabelContractCaption";
            this.LabelInfoFormLabelContractCaption.Size = new System.Drawing.Size(65, 19);
            this.LabelInfoFormLabelContractCaption.TabIndex = 11;
            this.LabelInfoFormLabelContractCaption.Text = "Connect";
            // 
            // Info
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelInfoFormLabelInfoCaption);
            this.Controls.Add(this.linkInfoFormLink1labelLogFiles);
            this.Controls.Add(this.linkInfoAccountDatabase);
            this.Controls.Add(this.rtbInfo);
            this.Controls.Add(this.dgvInfoInitPlugins);
            this.Controls.Add(this.lblInfoVersionTextAssemblyVersionNumber);
            this.Controls.Add(this.lblInfoUpdateConnectionLabel);
            this.Controls.Add(this.lblInfoVersionTextVersionNumber);
            this.Controls.Add(this.LabelInfoFormLabelBuildDateCaption);
            this.Controls.Add(this.LabelInfoFormLabelOnlineModeCaption);
            this.Controls.Add(this.LabelInfoFormLabelAccountConfigCaption);
            this.Controls.Add(this.LabelInfoFormLabelAssembliesCaption);
            this.Controls.Add(this.LabelInfoFormLabelContractCaption);
            this.Controls.Add(this.LabelInfoFormLabelAccountCaption);
            this.Controls.Add(this.lblInfoAccountTextContractId);
            this.Controls.Add(this.lblInfoAccountTextAccountId);
            this.Controls.Add(this.lblInfoAccountTextContractDescription);
            this.Controls.Add(this.lblInfoAccountTextAccountName);
            this.Controls.Add(this.LabelInfoFormLabelVersionCaption);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Info";
            this.Size = new System.Drawing.Size(867, 663);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInfoInitPlugins)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
