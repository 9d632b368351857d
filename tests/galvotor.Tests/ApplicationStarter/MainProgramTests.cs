using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.ApplicationStarterBase;
using galvotor.Library.Users;
using galvotor.OffSite.ApplicationBase.Win;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Tests.Accounts;
using galvotor.Tests.Engine;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.ApplicationStarter
{
    /// <summary>
    /// The product host (ApplicationStarter.exe) as its own process: it loads galvotor.dll and calls
    /// its MainProgram with the pipe id of this process, which serves the pipe as the starter does.
    /// </summary>
    [Collection("Pipe")]
    public class ApplicationStarterProcessTests
    {
        [Fact]
        public void TheStarterLoadsTheProductDllWhoseMainProgramReportsStartedAndEndsOnClose()
        {
            ApplicationStarterBaseServer server = new ApplicationStarterBaseServer();
            BlockingCollection<BaseMessage> atServer = new BlockingCollection<BaseMessage>();
            server.OnControlMessageReceived += (s, m) => atServer.Add(m);
            string product = typeof(MainProgram).Assembly.Location;
            string starter = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(product), "..", "ApplicationStarter.exe"));
            // The arguments as UpdaterAndStarter passes them: pipe id, product file, appearance.
            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" \"{2}\" \"appearance\"", starter, server.ServerProcessId, product)) { UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                try
                {
                    BaseMessage started;
                    Assert.True(atServer.TryTake(out started, 60000), "the product did not report");
                    Assert.Equal(MessageTypeEnum.Started, started.MessageType);

                    server.SendToClient(new MessageClose());

                    Assert.True(process.WaitForExit(30000), "the product did not end on Close");
                    Assert.Equal(0, process.ExitCode);
                }
                finally
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                    server.Stop();
                }
            }
        }
    }

    /// <summary>
    /// MainProgram against the portal stand-in, in this process: the starter's pipe answers Started
    /// with the contract message, as UpdaterAndStarter does, naming the account session that this
    /// test holds open.
    /// </summary>
    [Collection("Portal")]
    public class MainProgramTests
    {
        readonly PortalFixture portal;

        public MainProgramTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// Runs MainProgram with a starter that answers Started with the message, and gives what
        /// the starter received.
        /// </summary>
        static BaseMessage[] Run(MessageContract contractMessage, int expected)
        {
            ApplicationStarterBaseServer server = new ApplicationStarterBaseServer();
            BlockingCollection<BaseMessage> atServer = new BlockingCollection<BaseMessage>();
            server.OnControlMessageReceived += (s, m) =>
            {
                atServer.Add(m);
                if (m.MessageType == MessageTypeEnum.Started)
                {
                    server.SendToClient(contractMessage);
                }
            };
            try
            {
                Task main = Task.Run(() => new MainProgram().Main(server.ServerProcessId.ToString(), null));
                Assert.True(main.Wait(TimeSpan.FromMinutes(3)), "MainProgram did not end");
                var messages = new BaseMessage[expected];
                for (int i = 0; i < expected; i++)
                {
                    Assert.True(atServer.TryTake(out messages[i], 10000), "message " + i + " did not come");
                }
                return messages;
            }
            finally
            {
                server.Stop();
            }
        }

        static MessageContract MessageFor(IAuthenticationService authentication, string accountId, string sessionId, string workflowId)
        {
            return new MessageContract
            {
                AccountId = accountId,
                SessionId = sessionId,
                ContractId = OpenedContract.ContractId,
                WorkflowId = workflowId,
                Token = authentication.CurrentToken,
                User = new User { UserId = authentication.UserId, UserName = authentication.UserName, PasswordHash = authentication.OfflinePasswordHash }
            };
        }

        [Fact]
        public void MainProgramOpensTheContractRunsTheWorkflowAndReportsRunningAndClose()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                PluginsLoadTests.LoadExamplePlugin(contract);
                var workflow = new OffSiteWorkflow { DisplayName = "Collect", AutoExecuteTypes = AutoExecuteTypesEnum.Import | AutoExecuteTypesEnum.Export };
                contract.ContractService.WorkflowService.SaveWorkflow(workflow);
                // The starter holds no contract open: the product opens it.
                contract.ContractService.Dispose();

                BaseMessage[] messages = Run(MessageFor(contract.Authentication, contract.AccountService.GetCurrentAccount().Id, contract.AccountService.CurrentSession.Id, workflow.Id), 3);

                Assert.Equal(new[] { MessageTypeEnum.Started, MessageTypeEnum.Running, MessageTypeEnum.Close }, messages.Select(m => m.MessageType).ToArray());
                MessageClose close = Assert.IsType<MessageClose>(messages[2]);
                Assert.True(close.Result.IsSuccessful, close.Result.GetErrorMessages());
                Assert.Equal(OpenedContract.ContractId, close.ContractId);
            }
        }

        /// <summary>
        /// A named workflow that the contract does not have (a schedule of a removed workflow) is
        /// not a run of nothing: the Close carries the error.
        /// </summary>
        [Fact]
        public void AWorkflowTheContractDoesNotHaveEndsInACloseWithTheError()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                contract.ContractService.Dispose();

                BaseMessage[] messages = Run(MessageFor(contract.Authentication, contract.AccountService.GetCurrentAccount().Id, contract.AccountService.CurrentSession.Id, "no-such-workflow"), 3);

                MessageClose close = Assert.IsType<MessageClose>(messages[2]);
                Assert.False(close.Result.IsSuccessful);
                Assert.Contains("no-such-workflow", close.Result.GetErrorMessages());
            }
        }

        /// <summary>
        /// A start that fails before the contract is open reports no Running, and its Close carries
        /// the failure, so the starter does not wait for it.
        /// </summary>
        [Fact]
        public void AnAccountTheUserDoesNotHaveEndsInACloseWithTheError()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            try
            {
                BaseMessage[] messages = Run(MessageFor(authentication, "no-such-account", null, null), 2);

                Assert.Equal(MessageTypeEnum.Started, messages[0].MessageType);
                MessageClose close = Assert.IsType<MessageClose>(messages[1]);
                Assert.Contains("no-such-account", close.Result.GetErrorMessages());
            }
            finally
            {
                Directory.Delete(accountPath, true);
            }
        }
    }
}
