/*
 * Keeps the off-site starter and the contract's product software current, then launches the
 * product as a separate process and serves it over a starter server. UpdateSelf stages a
 * downloaded starter update, hands a command list to a relayer program and kills the running
 * process so the relayer can replace the files. UpdateAndStartProduct syncs and checks the
 * contract's software, sets shared Globals, builds the product path and command line, and starts
 * the host executable. The fields it fills (dispatcher, schedule task, workflow id, start
 * parameters, server) are read later by the message handlers. When the product reports Started,
 * they answer with the contract message; Running ends the progress display; Close is forwarded,
 * and process exit stops the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.ApplicationStarterBase;
using galvotor.Library.BaseObjects;
using galvotor.Library.Language;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.UI.Style;
using galvotor.Library.Users;
using galvotor.Library.Wrappers;
using galvotor.OffSite.ApplicationBase.Win;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.Interfaces;
using galvotor.Library.Logging;
using galvotor.CommandRelayer.Objects;
using galvotor.Common.Objects;
using galvotor.OffSite.ApplicationBase.Win.Helpers;
using galvotor.Library.ProductUpdater;
using IQToolkit;

namespace galvotor.OffSite.Application
{
    using OfflineAccount = galvotor.Common.Objects.Account.OfflineAccount;
    using IAuthenticationService = galvotor.Common.ServiceLayer.Interfaces.IAuthenticationService;

    public partial class UpdaterAndStarter
    {
        #region ClassVariables
        /// <summary>
        /// Read once per instance; it decides, together with the contract platform, whether the
        /// 64-bit host executable is launched.
        /// </summary>
        private readonly bool _is64BitOperatingSystem = CheckEnvironment.Is64BitOperatingSystem;
        /// <summary>
        /// Passed to the software update and read again when the Started message arrives, for the
        /// token and user details in the contract message.
        /// </summary>
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Raised when the product reports Running, after the progress display has been ended.
        /// </summary>
        public event EventHandler ApplicationStarterClientStarted;
        /// <summary>
        /// Raised when the product reports Started, before the contract message is sent back to it.
        /// </summary>
        public event EventHandler ApplicationStarterClientStart;
        /// <summary>
        /// Raised only for Show messages from the product.
        /// </summary>
        public event MessageShowHandler ApplicationStarterClientShow;
        /// <summary>
        /// Raised for Close messages, after the current contract id has been stamped on the
        /// message.
        /// </summary>
        public event MessageCloseHandler ApplicationStarterClientClose;
        /// <summary>
        /// The launched product; its Exited event stops the starter server.
        /// </summary>
        private Process _process;
        /// <summary>
        /// A new server is created on each UpdateAndStartProduct call, and its ServerProcessId
        /// becomes the first argument of the product's command line.
        /// </summary>
        private ApplicationStarterBaseServer _applicationStarterServer;
        private IEventDispatcher _eventDispatcher;
        /// <summary>
        /// Starts with the dispatcher's appearance parameters and may be replaced by
        /// _getCurrentFormLocation; it travels to the product inside the contract message.
        /// </summary>
        private ApplicationStarterParameters _applicationStarterParameters;
        private readonly string _languageCode;
        /// <summary>
        /// Optional; when null the contract message carries a null TaskId.
        /// </summary>
        private OfflineScheduleTask _offlineScheduleTask;
        /// <summary>
        /// Copied unchanged into the contract message.
        /// </summary>
        private string _workflowId;
        private ResultWrapper<string> _result;
        #endregion ClassVariables

        #region Properties
        /// <summary>
        /// Holds whatever SetResult last stored, and null until it is called.
        /// </summary>
        public ResultWrapper<string> Result
        {
            get
            {
                return _result;
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// The language code is used for progress texts; the missing-product message uses
        /// Globals.CurrentLanguageCode instead.
        /// </summary>
        public UpdaterAndStarter(IAuthenticationService authenticationService, string languageCode)
        {
            _authenticationService = authenticationService;
            _languageCode = languageCode;
        }
        #endregion Constructors

        #region Methods

        internal void SetResult(ResultWrapper<string> result)
        {
            _result = result;
        }

        /// <summary>
        /// Does nothing in debug mode. It refreshes the starter folder and, when an update archive
        /// has arrived there, stages it in a temp folder, starts the relayer and kills this
        /// process, so the call never returns in that case. Without an archive it returns and the
        /// caller carries on. Unless updateOnly is true, the relayer restarts this executable with
        /// the same parameters.
        /// </summary>
        public static void UpdateSelf(string parameters, bool updateOnly = false)
        {
            if (!GalvotorSettings.IsDebug)
            {
                // First try to delete the currently existing update folder...
                try
                {
                    // Clearing earlier leftovers matters because File.Copy without an overwrite
                    // flag throws when the target file already exists.
                    if (GalvotorFolders.UpdateStarterTempFolder.Exists)
                    {
                        GalvotorFolders.UpdateStarterTempFolder.Delete(true);
                    }
                }
                catch (Exception ex)
                {
                    // A failed delete is only logged and the update goes on.
                    Logger.Instance.Debug("Unable to delete the folder, while updating our litle starter?", ex);
                }

                // Now update our little starter folder...
                ProductUpdater.UpdateProductMandatoryBasedOnDirectory(GalvotorFolders.OffSiteStarterFolder, null, null, true);

                // The archive's presence in the starter folder is what signals that a new starter
                // version has been downloaded.
                if (File.Exists(Path.Combine(GalvotorFolders.OffSiteStarterFolder.FullName, GalvotorFolders.UpdateFileName)))
                {
                    // The relayer and its objects library are copied too, so it runs from the temp
                    // folder and not from the folder it is about to overwrite.
                    GalvotorFolders.UpdateStarterTempFolder.Create();
                    File.Copy(Path.Combine(GalvotorFolders.OffSiteStarterFolder.FullName, GalvotorFolders.UpdateFileName), Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, GalvotorFolders.UpdateFileName));
                    File.Copy(Path.Combine(GalvotorFolders.OffSiteStarterFolder.FullName, CommandManager.RelayerFileName), Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, CommandManager.RelayerFileName));
                    File.Copy(Path.Combine(GalvotorFolders.OffSiteStarterFolder.FullName, CommandManager.RelayerObjectsFileName), Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, CommandManager.RelayerObjectsFileName));
                    // Removing the archive from the starter folder keeps the next run from seeing
                    // the same update; the copy in the temp folder is the one extracted.
                    File.Delete(Path.Combine(GalvotorFolders.OffSiteStarterFolder.FullName, GalvotorFolders.UpdateFileName));
                    // The relayer runs these commands in order: wait until this process, by id,
                    // has ended, copy into the starter folder, extract the archive there, then
                    // delete the staged archive. The delete step carries the file path in its
                    // DestinationFolder property.
                    CommandListHolder commands = new CommandListHolder();
                    commands.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.WaitForProcessEndById, ProcessId = Process.GetCurrentProcess().Id });
                    commands.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.CopyDirectory, DestinationFolder = GalvotorFolders.OffSiteStarterFolder.FullName });
                    commands.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.ExtractZipFileToDirectory, Archive = Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, GalvotorFolders.UpdateFileName), DestinationFolder = GalvotorFolders.OffSiteStarterFolder.FullName });
                    commands.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.DeleteFile, DestinationFolder = Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, GalvotorFolders.UpdateFileName) });
                    if (!updateOnly)
                    {
                        // Restarts the current executable with the original parameters once the
                        // files are replaced.
                        commands.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.Literal, LiteralCommandFile = System.Reflection.Assembly.GetExecutingAssembly().Location, LiteralCommandArguments = parameters });
                    }
                    // The command list is saved next to the relayer so it can be passed by full
                    // path.
                    string commandFile = Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, "update.commands.xml");
                    CommandManager.SaveCommandsToFile(commands, commandFile);
                    Process processToRun = new Process();

                    // The relayer runs with no window, no shell and redirected streams, so the
                    // user sees nothing while it waits.
                    ProcessStartInfo processStartInfo = new ProcessStartInfo();
                    processStartInfo.RedirectStandardError = true;
                    processStartInfo.RedirectStandardInput = true;
                    processStartInfo.RedirectStandardOutput = true;
                    processStartInfo.CreateNoWindow = true;
                    processStartInfo.ErrorDialog = false;
                    processStartInfo.UseShellExecute = false;
                    processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // Two quoted arguments, the command file and the log folder, so paths with
                    // spaces stay whole.
                    processStartInfo.Arguments = string.Format("\"{0}\" \"{1}\"", commandFile, GalvotorFolders.LogFolder);
                    processStartInfo.FileName = Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, CommandManager.RelayerFileName);
                    processToRun.StartInfo = processStartInfo;
                    processToRun.Start();
                    // Killing, instead of a normal exit, ends the process at once; the relayer's
                    // first command waits for exactly that, and the starter files are then free to
                    // be replaced.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
        }

        /// <summary>
        /// Syncs the offline contract-product tables first, then updates the contract's software,
        /// with a translated progress text before, between and after the two calls.
        /// </summary>
        private void _updateContractApplicationSoftware(string contractId, IAccountService accountService)
        {
            ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressCheckingOnlineSoftwareVersion, _languageCode));
            accountService.SynchOfflineContractProductTables(contractId);
            ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressCheckingAndUpdatingClientSoftware, _languageCode));
            accountService.UpdateSoftwareForContract(contractId, _authenticationService);
            ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressDoneCheckingAndUpdatingClientSoftware, _languageCode));
        }

        /// <summary>
        /// Exceptions from the software update and the availability check come before the try block
        /// and reach the caller as they are; only failures from the start steps are logged below.
        /// </summary>
        public void UpdateAndStartProduct(
            IEventDispatcher eventDispatcher,
            OfflineContractConfig currentContract,
            IAccountService accountService,
            OfflineScheduleTask offlineScheduleTask = null,
            string workflowId = null)
        {
            // Kept in fields because the message handlers need them long after this method has
            // returned.
            _eventDispatcher = eventDispatcher;
            _offlineScheduleTask = offlineScheduleTask;
            _workflowId = workflowId;

            _applicationStarterParameters = new ApplicationStarterParameters();
            // First value of the start parameters; _getCurrentFormLocation may replace it once
            // dispatched.
            _applicationStarterParameters.FormAppearanceParameters = _eventDispatcher.GetFormAppearanceParameters();

            ManageProgress.Start(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressStartingAapplication, _languageCode));
            ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressCheckingAndSynchronizingSoftware, _languageCode));

            // First check for any newer versions, and update our offline software accordingly...
            _updateContractApplicationSoftware(currentContract.Contract.Id, accountService);
            // Now get the software config again, because it may have been updated...
            currentContract = accountService.GetOfflineContractConfigByContractId(currentContract.Contract.Id);
            // Throws when a product of the contract has no executable on disk for the contract
            // version.
            _assertProductsAvailableForCurrentContractVersion(accountService, currentContract);

            ManageProgress.SetCurrentAction(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ManageProgressStartingAapplication, _languageCode));
            try
            {
                // Globals are set before the process starts because the Started handler reads them
                // to build the contract message.
                Globals.ContractProductId = currentContract.Contract.ProductId;

                // Picks the version row whose product id and version match the contract;
                // FirstOrDefault takes the first match.
                IEntityTable<OfflineProductVersion> productVersions = accountService.AccountDatabase.Session(null, null).GetTable<OfflineProductVersion>();
                var productVersion = (from pv in productVersions
                                      where pv.ProductId == currentContract.Contract.ProductId && pv.Version == currentContract.Contract.Version
                                      select pv).FirstOrDefault();
                string assemblyFile = productVersion.AssemblyFile;
                string productFilePath = null;
                // A missing or empty assembly file name aborts the start through the catch below.
                if (string.IsNullOrEmpty(assemblyFile))
                {
                    throw new Exception("The assemblyFile parameter is null?");
                }

                OfflineAccount account = accountService.GetCurrentAccount();


                Globals.CurrentContractId = currentContract.Contract.Id;
                Globals.CurrentAccountId = account.Id;

                Logger.Instance.Info(string.Format("Trying to start version '{0}' of product '{1}'...", currentContract.Contract.Version.ToString(), assemblyFile));

                // The installed layout is root, then version, then assembly name, then file: with
                // root C:\Root, version 5, assembly name Prod and file Prod.dll the path is
                // C:\Root\5\Prod\Prod.dll.
                DirectoryInfo frameworkDirectory = new DirectoryInfo(Path.Combine(GalvotorFolders.LocalRootFolder.FullName, currentContract.Contract.Version.ToString()));
                DirectoryInfo assemblyDirectory = new DirectoryInfo(Path.Combine(frameworkDirectory.FullName, productVersion.AssemblyName));
                productFilePath = Path.Combine(assemblyDirectory.FullName, assemblyFile);

                // Check if we are using the solution folder as the loading directory (This should moslty happen while developing...
                if (GalvotorSettings.LoadApplicationsFromSolutionFolder)
                {
                    // Load up from the solution folder.
                    frameworkDirectory = new DirectoryInfo(Assembly.GetExecutingAssembly().Location);
                    // DirectoryInfo was built from the assembly's file path, so the first Parent
                    // is its folder: from Sol\App\bin\Debug\App.exe the four Parents give Debug,
                    // bin, App and finally Sol.
                    frameworkDirectory = frameworkDirectory.Parent.Parent.Parent.Parent;
                    // Below that folder the path goes through a folder named after the assembly,
                    // then para, then galvotor.OffSite.Application.
                    frameworkDirectory = frameworkDirectory.GetDirectories(productVersion.AssemblyName).FirstOrDefault();
                    if (frameworkDirectory != null)
                    {
                        frameworkDirectory = frameworkDirectory.GetDirectories("para").FirstOrDefault();
                        frameworkDirectory = frameworkDirectory.GetDirectories("galvotor.OffSite.Application").FirstOrDefault();
                    }
                    assemblyDirectory = frameworkDirectory;
                    productFilePath =  Path.Combine(assemblyDirectory.FullName, assemblyFile);
                }

                _process = new Process();
                // Runs through the dispatcher so the window's current place and state can be read
                // into the start parameters.
                _eventDispatcher.Dispatch(new MethodInvoker(_getCurrentFormLocation));

                // The pipe the started product connects to, named after this process's id.
                _applicationStarterServer = new ApplicationStarterBaseServer();
                // Handlers are attached before the product starts so its first messages are not
                // missed.
                _applicationStarterServer.OnContractMessageReceived += _applicationServerMessageContractReceived;
                _applicationStarterServer.OnShowMessageReceived += _applicationServerMessageShowReceived;
                _applicationStarterServer.OnControlMessageReceived += _applicationServerMessageControlReceived;
                ProcessStartInfo info = new ProcessStartInfo();
                // Three quoted arguments: the server process id the product reports to, the
                // product file path and the appearance parameters as text.
                info.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\"", _applicationStarterServer.ServerProcessId, productFilePath, _eventDispatcher.GetFormAppearanceParameters());
                Logger.Instance.Debug(string.Format($"The platform helper is asking for the application host assembly name for platform {currentContract.Contract.Platform.ToString()}"));
                // The 64-bit host is used only on a 64-bit OS with a Windows64Bits or All
                // contract; a 64-bit OS with any other platform gets the default executable.
                if (this._is64BitOperatingSystem && (currentContract.Contract.Platform == PlatformEnum.Windows64Bits || currentContract.Contract.Platform == PlatformEnum.All))
                {
                    info.FileName = Path.Combine(assemblyDirectory.FullName, galvotor.OffSite.ApplicationBase.Win.Constants.ExecutablePath64Bits);
                }
                else
                {
                    info.FileName = $"{assemblyDirectory.FullName}{galvotor.OffSite.ApplicationBase.Win.Constants.ExecutableFile}";
                }

                // The product runs with its own folder as working directory, so its relative paths
                // resolve there.
                info.WorkingDirectory = assemblyDirectory.FullName;
                _process.StartInfo = info;
                // Exited is only raised when EnableRaisingEvents is true.
                _process.EnableRaisingEvents = true;
                _process.Exited += new EventHandler(_process_Exited);
                Logger.Instance.Info(string.Format("Running program '{0}' with arguments '{1}'", info.FileName, info.Arguments));
                if (GalvotorSettings.CallOffSiteProgramsOutOfProcess)
                {
                    // Copying the starter's priority class can throw, for instance once the
                    // product has already exited; that error is ignored so a started product is
                    // not reported as failed.
                    _process.Start();
                    try
                    {
                        Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                        _process.PriorityClass = currentProcess.PriorityClass;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    _eventDispatcher.Dispatch(new MethodInvoker(() =>
                    {
                    }));
                }
            }
            catch (Exception ex)
            {
                // Out of process the error is rethrown to the caller; otherwise it is only logged
                // and the progress display is ended.
                Logger.Instance.Error("Unable to start the product?", ex);
                ManageProgress.End();
                if (GalvotorSettings.CallOffSiteProgramsOutOfProcess)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Skipped when plugins load from the solution folder. Otherwise it compares the contract's
        /// product ids with those that have a version row for the contract version and an
        /// executable on disk. Example: contract products A and B, rows for both, but only A's
        /// executable present, so B is missing and an exception is thrown.
        /// </summary>
        private void _assertProductsAvailableForCurrentContractVersion(IAccountService accountService, OfflineContractConfig contractConfig)
        {
            if (GalvotorSettings.LoadPluginsFromSolutionFolder)
            {
                return;
            }

            var installedPrograms = contractConfig.ContractProductConfigs.Select(c => c.ProductId).ToList();

            // Only rows whose version equals the contract version count as available.
            IEntityTable<OfflineProductVersion> productVersions = accountService.AccountDatabase.Session(null, null).GetTable<OfflineProductVersion>();
            var availableProductVersions = (from pv in productVersions
                                            where pv.Version == contractConfig.Contract.Version
                                            select pv.ProductId).ToList();

            // The path template, 64-bit or not by the OS, is filled with product id and version
            // and checked under the local data folder.
            availableProductVersions = availableProductVersions.Where(apv => CheckEnvironment.Is64BitOperatingSystem ? ApplicationHelper.FileExists(GalvotorFolders.LocalDataFolder.FullName, string.Format(ApplicationHelper.AssemblyExecutableLocationTemplate64Bit, apv, contractConfig.Contract.Version)) : ApplicationHelper.FileExists(GalvotorFolders.LocalDataFolder.FullName, string.Format(ApplicationHelper.AssemblyExecutableLocationTemplate, apv, contractConfig.Contract.Version))).ToList();

            // Except yields each contract product id not found on disk, without duplicates.
            var notInstalledProgramsOnOurDisk = installedPrograms.Except(availableProductVersions);

            if (notInstalledProgramsOnOurDisk.Any())
            {
                // The message lists every product of the contract, not only the missing ones; on a
                // 64-bit OS, products whose platform is not compatible are left out.
                var contractProductConfigsString = contractConfig.ContractProductConfigs
                    .Where(desiredProductId => !CheckEnvironment.Is64BitOperatingSystem || ApplicationHelper.IsProductCompatibleWithOS(ApplicationHelper.GetPlatformByProduct(desiredProductId)))
                    .Select(pc => pc.ProductId);
                string assertMessage;
                // The online or offline wording depends on whether the system service answers.
                if (new SystemClient().IsServiceOnline(false))
                {
                    assertMessage = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.AssertProductsAvailableForContractVersionMessageOnline, Globals.CurrentLanguageCode);
                }
                else
                {
                    assertMessage = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.AssertProductsAvailableForContractVersionMessageOffline, Globals.CurrentLanguageCode);
                }

                // The message gets the contract version and the product ids, joined with no
                // separator.
                throw new Exception(string.Format(assertMessage, contractConfig.Contract.Version, string.Concat(contractProductConfigsString)));
            }
        }

        /// <summary>
        /// Takes the place and state of the dispatcher's window, when it is a form, into the start
        /// parameters that the contract message hands to the product.
        /// </summary>
        private void _getCurrentFormLocation()
        {
            // Any dispatcher that is not a Form leaves the start parameters as they were.
            Form form = _eventDispatcher as Form;
            if (form != null)
            {
                _applicationStarterParameters.FormAppearanceParameters = galvotor.Library.UI.Style.FormAppearance.FormAppearance.ReadFormAppearance(form);
            }
        }

        /// <summary>
        /// Only Show messages are forwarded; other types are ignored.
        /// </summary>
        private void _applicationServerMessageShowReceived(object sender, MessageShow e)
        {
            MessageTypeEnum commandType = e.MessageType;

            switch (commandType)
            {
                case MessageTypeEnum.Show:
                    if (ApplicationStarterClientShow != null)
                    {
                        this.ApplicationStarterClientShow(this, e);
                    }
                    break;
            }
        }

        /*
         * This function is called when a message from an applicationStarter is received. It will handle every message to make it pass throug the staterserver.
         */
        void _applicationServerMessageControlReceived(object sender, BaseMessage m)
        {
            // Handles the product's life cycle messages: Started is answered with the contract,
            // Running ends the progress, Close is forwarded, and any other type throws.
            MessageTypeEnum commandType = m.MessageType;
            switch (commandType)
            {
                case MessageTypeEnum.Started:
                    // The client is ready to receive contract message
                    if (ApplicationStarterClientStart != null) // Propagate the event
                    {
                        this.ApplicationStarterClientStart(this, EventArgs.Empty);
                    }

                    // The contract is built when Started arrives, so it carries the Globals and
                    // authentication values of that moment.
                    MessageContract contract = new MessageContract
                    {
                        AccountId = Globals.CurrentAccountId,
                        SessionId = Globals.CurrentOfflineSessionId,
                        ContractId = Globals.CurrentContractId,
                        TaskId = _offlineScheduleTask?.TaskId,
                        WorkflowId = _workflowId,
                        Token = _authenticationService.CurrentToken,
                        User = new User { UserId = _authenticationService.UserId.ToString(), UserName = _authenticationService.UserName, PasswordHash = _authenticationService.OfflinePasswordHash},
                        ContractProductId = Globals.ContractProductId,
                        ApplicationStarterParameters = _applicationStarterParameters
                    };
                    // The product waits for this message before it can work, so Started has to be
                    // answered every time.
                    _applicationStarterServer.SendToClient(contract);
                    break;
                case MessageTypeEnum.Running:
                    // The progress started in UpdateAndStartProduct ends here when launch
                    // succeeds.
                    ManageProgress.End();

                    if (ApplicationStarterClientStarted != null) // Propagate the event
                    {
                        this.ApplicationStarterClientStarted(this, EventArgs.Empty);
                    }
                    break;
                case MessageTypeEnum.Close:
                    // A Close message of another class is replaced by a new MessageClose, so
                    // handlers always receive one with the contract id set.
                    MessageClose clo = m as MessageClose;
                    if (clo == null)
                    {
                        clo = new MessageClose();
                    }
                    clo.ContractId = Globals.CurrentContractId;
                    if (this.ApplicationStarterClientClose != null)
                    {
                        this.ApplicationStarterClientClose(this, clo);
                    }
                    break;
                default:
                    // Any message type not handled above ends in this exception.
                    throw new Exception("A command was recieved that I don't know how to handle, of type " + m.MessageType.ToString());
            }
        }

        /// <summary>
        /// Contract messages only go from starter to product, so received ones are ignored.
        /// </summary>
        private void _applicationServerMessageContractReceived(object sender, MessageContract m)
        {
            // We do not expect to receive any messages of type message contract, as they are a sent message...
        }

        /// <summary>
        /// Ends the progress display, detaches the contract and control handlers and stops the
        /// starter server once the product process has exited.
        /// </summary>
        public void _process_Exited(object sender, EventArgs e)
        {
            ManageProgress.End();
            if (this._applicationStarterServer != null)
            {
                this._applicationStarterServer.OnContractMessageReceived -= _applicationServerMessageContractReceived;
                this._applicationStarterServer.OnControlMessageReceived -= _applicationServerMessageControlReceived;
                this._applicationStarterServer.Stop();
            }
        }

        #endregion Methods
    }
}
