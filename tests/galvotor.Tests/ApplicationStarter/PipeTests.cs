/*
 * Round-trips messages over the named pipe between ApplicationStarterBaseServer and
 * ApplicationStarterBaseClient. Each test first creates the server, because a client is built from
 * server.ServerProcessId. Each receiving side gets a queue from Collect before anything is sent,
 * and each expected message is awaited with TryTake and a time limit, so a lost message fails an
 * assertion instead of hanging the test. One test sends every MessageTypeEnum value from client to
 * server and echoes it back. The other checks that the server serves a new client after the first
 * one disconnects.
 */
using System;
using System.Collections.Concurrent;
using galvotor.Library.ApplicationStarter.Objects.Messages;
using galvotor.Library.ApplicationStarterBase;
using galvotor.Library.Users;
using Xunit;

namespace galvotor.Tests.ApplicationStarter
{
    /// <summary>
    /// The pipe between the starter (ApplicationStarterBaseServer on the named-pipe channel's PipeServer, named after
    /// this process id) and the product host (ApplicationStarterBaseClient on its PipeClient).
    /// </summary>
    [Collection("Pipe")]
    public class PipeTests
    {
        /// <summary>
        /// This limit applies to each awaited message, not to the whole test. The first test can
        /// therefore wait up to 10 seconds per enum value before it fails.
        /// </summary>
        private const int WaitMilliseconds = 5000;

        [Fact]
        public void EachMessageTypeGoesFromClientToServerAndBack()
        {
            ApplicationStarterBaseServer server = new ApplicationStarterBaseServer();
            // The handlers are attached before any client exists, so a message that arrives right
            // after the connection is made is already queued.
            BlockingCollection<BaseMessage> atServer = Collect(server);
            ApplicationStarterBaseClient client = new ApplicationStarterBaseClient(server.ServerProcessId);
            BlockingCollection<BaseMessage> atClient = Collect(client);
            try
            {
                // Enum.GetValues covers every MessageTypeEnum value. A newly added value falls to
                // the default cases of Create and AssertIsSent, which build and expect a plain
                // BaseMessage.
                foreach (MessageTypeEnum type in Enum.GetValues(typeof(MessageTypeEnum)))
                {
                    client.SendToServer(Create(type));
                    BaseMessage received;
                    // TryTake returns false once the wait runs out, and the type name in the text
                    // shows which message was lost.
                    Assert.True(atServer.TryTake(out received, WaitMilliseconds), type + " did not reach the server");
                    AssertIsSent(type, received);

                    // The server sends back the same object it received, so the return trip also
                    // carries whatever the server rebuilt from the pipe.
                    server.SendToClient(received);
                    BaseMessage back;
                    Assert.True(atClient.TryTake(out back, WaitMilliseconds), type + " did not come back to the client");
                    AssertIsSent(type, back);
                }
            }
            finally
            {
                // This runs even after a failed assertion. The client disconnects before the
                // server stops, which frees the pipe for the next test in the serialized Pipe
                // collection.
                client.Disconnect();
                server.Stop();
            }
        }

        [Fact]
        public void AfterAClientDisconnectsTheServerTakesTheNextOne()
        {
            ApplicationStarterBaseServer server = new ApplicationStarterBaseServer();
            BlockingCollection<BaseMessage> atServer = Collect(server);
            try
            {
                // The first client only sends, so no queue is attached to it.
                ApplicationStarterBaseClient first = new ApplicationStarterBaseClient(server.ServerProcessId);
                first.SendToServer(new BaseMessage(MessageTypeEnum.Started));
                BaseMessage received;
                Assert.True(atServer.TryTake(out received, WaitMilliseconds));
                Assert.Equal(MessageTypeEnum.Started, received.MessageType);
                // The first client is gone before the second is created, so the next message can
                // only reach the server on a fresh connection.
                first.Disconnect();

                ApplicationStarterBaseClient second = new ApplicationStarterBaseClient(server.ServerProcessId);
                BlockingCollection<BaseMessage> atSecond = Collect(second);
                try
                {
                    second.SendToServer(new BaseMessage(MessageTypeEnum.Running));
                    // atServer is shared by both clients, so a message only appears here if the
                    // server accepted the second connection.
                    Assert.True(atServer.TryTake(out received, WaitMilliseconds), "the server did not take the second client");
                    Assert.Equal(MessageTypeEnum.Running, received.MessageType);

                    // The reply must reach the client that is connected now, which is the second
                    // one.
                    server.SendToClient(new MessageClose { ContractId = "c-2" });
                    BaseMessage back;
                    Assert.True(atSecond.TryTake(out back, WaitMilliseconds));
                    Assert.Equal("c-2", Assert.IsType<MessageClose>(back).ContractId);
                }
                finally
                {
                    second.Disconnect();
                }
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// The three server events all feed one BlockingCollection, whose Add is thread-safe. The
        /// tests tell messages apart by MessageType and runtime type, not by which event fired.
        /// </summary>
        private static BlockingCollection<BaseMessage> Collect(ApplicationStarterBaseServer server)
        {
            BlockingCollection<BaseMessage> messages = new BlockingCollection<BaseMessage>();
            server.OnContractMessageReceived += (s, m) => messages.Add(m);
            server.OnShowMessageReceived += (s, m) => messages.Add(m);
            server.OnControlMessageReceived += (s, m) => messages.Add(m);
            return messages;
        }

        /// <summary>
        /// This mirrors the server version for the client's three received events, all feeding one
        /// queue.
        /// </summary>
        private static BlockingCollection<BaseMessage> Collect(ApplicationStarterBaseClient client)
        {
            BlockingCollection<BaseMessage> messages = new BlockingCollection<BaseMessage>();
            client.OnContractMessageReceived += (s, m) => messages.Add(m);
            client.OnShowMessageReceived += (s, m) => messages.Add(m);
            client.OnControlMessageReceived += (s, m) => messages.Add(m);
            return messages;
        }

        /// <summary>
        /// The contract message is longer than one pipe read (255 bytes) and holds non-ASCII text,
        /// so it arrives in pieces that the channel must join.
        /// </summary>
        private static BaseMessage Create(MessageTypeEnum type)
        {
            // ContractData, Close and Show get their own subclasses with fields set. Every other
            // type becomes a BaseMessage that carries only its type.
            switch (type)
            {
                case MessageTypeEnum.ContractData:
                    // The 300-character Token alone is longer than the 255-byte read. The user
                    // name adds characters outside ASCII to the pieces that must be joined.
                    return new MessageContract
                    {
                        AccountId = "account-1",
                        ContractId = "contract-1",
                        SessionId = "session-1",
                        TaskId = "task-1",
                        WorkflowId = "workflow-1",
                        Token = new string('t', 300),
                        User = new User { UserId = "user-1", UserName = "Jürgen Müßig", PasswordHash = "hash" },
                        ContractProductId = "product-1"
                    };
                case MessageTypeEnum.Close:
                    return new MessageClose { ContractId = "contract-1" };
                case MessageTypeEnum.Show:
                    // Nothing is set here, yet AssertIsSent expects FormAppearanceParameters to be
                    // non-null after the trip.
                    return new MessageShow();
                default:
                    return new BaseMessage(type);
            }
        }

        /// <summary>
        /// Checks the type first, then only a few of the fields Create sets, for example AccountId,
        /// WorkflowId, the long Token and the non-ASCII user name for a contract.
        /// </summary>
        private static void AssertIsSent(MessageTypeEnum type, BaseMessage message)
        {
            Assert.Equal(type, message.MessageType);
            switch (type)
            {
                case MessageTypeEnum.ContractData:
                    MessageContract contract = Assert.IsType<MessageContract>(message);
                    Assert.Equal("account-1", contract.AccountId);
                    Assert.Equal("workflow-1", contract.WorkflowId);
                    Assert.Equal(new string('t', 300), contract.Token);
                    Assert.Equal("Jürgen Müßig", contract.User.UserName);
                    break;
                case MessageTypeEnum.Close:
                    Assert.Equal("contract-1", Assert.IsType<MessageClose>(message).ContractId);
                    break;
                case MessageTypeEnum.Show:
                    Assert.NotNull(Assert.IsType<MessageShow>(message).FormAppearanceParameters);
                    break;
                default:
                    // Assert.IsType needs the exact type, so a subclass arriving for a plain
                    // message type fails here.
                    Assert.IsType<BaseMessage>(message);
                    break;
            }
        }
    }

    /// <summary>
    /// The pipe tests run alone, after the others: the pipe's connect and read callbacks run on
    /// thread-pool workers, which the other collections' blocking database, web service and
    /// compiler calls can all hold for longer than the tests wait.
    /// </summary>
    [CollectionDefinition("Pipe", DisableParallelization = true)]
    public class PipeCollection
    {
    }
}
