using System;
using System.Linq;
using System.Threading;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.Managers;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.ApplicationStarterBase;
using galvotor.Library.Logging;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Wrappers;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.Tools;
using galvotor.OffSite.UI.Popup;

namespace galvotor.OffSite.ApplicationBase.Win {
    /// <summary>
    /// The contract's product, started by the product host (ApplicationStarterProgram), which
    /// creates it (the resolver is filled here) and calls Main with the pipe id of the starter. It
    /// reports Started, takes the contract message, opens that contract as the user and in the
    /// account session it names, runs the named workflow (the default one when none is named),
    /// reports Running once the contract is open and Close with the workflow's errors when done.
    /// The key dialog gives the contract's private key when this computer holds none.
    /// </summary>
    public class MainProgram : ApplicationBase<ResolverClass> {
        private readonly ManualResetEvent _contractReceived = new ManualResetEvent(false);
        private readonly ManualResetEvent _closeReceived = new ManualResetEvent(false);
        private MessageContract _contract;

        public MainProgram() {
        }

        /// <summary>
        /// Returns once the contract's workflow has run and Close was sent, or when the starter
        /// sends Close first. The symbol is not used.
        /// </summary>
        public void Main(string pipeId, string symbol) {
            ApplicationStarterBaseClient client = new ApplicationStarterBaseClient(int.Parse(pipeId));
            client.OnContractMessageReceived += OnContractMessageReceived;
            client.OnShowMessageReceived += OnShowMessageReceived;
            client.OnControlMessageReceived += OnControlMessageReceived;
            try {
                // The starter answers Started with the contract message.
                client.SendToServer(new BaseMessage(MessageTypeEnum.Started));

                if (WaitHandle.WaitAny(new WaitHandle[] { _contractReceived, _closeReceived }) == 0) {
                    ResultWrapper<string> result = RunContract(_contract, client);
                    client.SendToServer(new MessageClose(result) { ContractId = _contract.ContractId });
                }
            }
            finally {
                client.Disconnect();
            }
        }

        /// <summary>
        /// Logs the message's user on by id, selects the account in the starter's session, opens
        /// the contract and runs the workflow. A failure ends up in the result's errors.
        /// </summary>
        private ResultWrapper<string> RunContract(MessageContract contract, ApplicationStarterBaseClient client) {
            ResultWrapper<string> result = new ResultWrapper<string>();
            string language = OffSiteConfigurationProvider.SelectedLanguage;
            IAccountService accountService = null;
            IContractService contractService = null;
            try {
                IAuthenticationService authenticationService = Resolver.GetService<IAuthenticationService>();
                LoginResultEventArgs loginResult = authenticationService.LoginByUserId(contract.User.UserId, true, false);
                if (loginResult.Result != LoginResultEnum.Successful) {
                    throw new Exception("Login by user id " + contract.User.UserId + " failed.");
                }
                authenticationService.CurrentToken = contract.Token;
                Globals.CurrentUser = loginResult.User;

                OfflineUserConfigAccount configAccount = UserConfigFileManager.GetUserConfigById(authenticationService.UserId).Accounts
                    .Where(a => a.AccountId == contract.AccountId).FirstOrDefault();
                if (configAccount == null) {
                    throw new Exception("The account " + contract.AccountId + " is not configured for this user.");
                }

                accountService = Resolver.GetService<IAccountService>();
                if (!accountService.SelectAccount(contract.AccountId, configAccount.AccountDatabasePath, authenticationService, contract.SessionId)) {
                    throw new Exception("Selecting account " + contract.AccountId + " failed.");
                }

                contractService = Resolver.GetService<IContractService>();
                OffSiteSettings settings = new OffSiteSettings();
                contractService.Initialize(contract.ContractId, null, new OrmTypeInfoContainer(), new[] { typeof(IContractService).Assembly },
                    accountService, new MappingRegistrationService(new MappingContainerContext()), authenticationService, language, configAccount,
                    loginResult.User, contract.ContractProductId, ref settings, new ContractKeySelector());
                client.SendToServer(new BaseMessage(MessageTypeEnum.Running));

                // The named workflow, or the contract's default one when none is named.
                OffSiteWorkflow workflow = string.IsNullOrEmpty(contract.WorkflowId) ? contractService.WorkflowService.GetDefaultWorkflow()
                    : contractService.WorkflowService.GetWorkflows().Where(w => w.Id == contract.WorkflowId).FirstOrDefault();
                if (workflow == null && !string.IsNullOrEmpty(contract.WorkflowId)) {
                    throw new Exception("The workflow " + contract.WorkflowId + " is not a workflow of the contract.");
                }
                contractService.LoadPlugins(workflow);
                contractService.CreateOrUpdateDatabaseSessionForWorkflow(workflow?.Id);
                ActionExecutionResultWrapper executionResult = contractService.AutoExecuteDatabaseSession();
                if (!executionResult.IsSuccessful) {
                    result.AddErrorMessage(executionResult.GetErrorMessages().GetString(language));
                }
            }
            catch (Exception ex) {
                Logger.Instance.Error("MainProgram: running contract " + contract.ContractId + " failed.", ex);
                result.AddErrorMessage(ex.Message);
            }
            finally {
                if (contractService != null) {
                    contractService.Dispose();
                }
                if (accountService != null) {
                    accountService.Dispose();
                }
            }
            return result;
        }

        private void OnContractMessageReceived(object sender, MessageContract message) {
            _contract = message;
            _contractReceived.Set();
        }

        /// <summary>
        /// The product shows no window of its own, so there is nothing to bring up.
        /// </summary>
        private void OnShowMessageReceived(object sender, MessageShow message) {
            Logger.Instance.Debug("MainProgram: show received, no window to show.");
        }

        private void OnControlMessageReceived(object sender, BaseMessage message) {
            if (message.MessageType == MessageTypeEnum.Close) {
                _closeReceived.Set();
            }
        }
    }
}
