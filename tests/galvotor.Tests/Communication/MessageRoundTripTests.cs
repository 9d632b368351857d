/*
 * Tests build a call to IMatchService with a caller-side Resolver that maps the interface to
 * itself, serialize the resulting CommunicationMessage to JSON, and hand it to a second Resolver
 * that binds the interface to MatchService. That Resolver's MessageHandler executes the call and
 * returns a JSON answer, which is read back as ResultMessageWrapper. RoundTrip holds this whole
 * path, so the success and exception tests differ only in the lambda they pass. Further tests
 * cover an HTTP client facing an empty 500 reply, TryGetInstance on unregistered types, and the
 * permission check reached through a lambda.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.Attributes.Security;
using galvotor.Library.Communication;
using galvotor.Library.Communication.Interfaces;
using galvotor.Library.Converters;
using galvotor.Library.Helpers;
using galvotor.Library.Interfaces;
using galvotor.Library.Messages;
using galvotor.Library.Resolve;
using galvotor.Library.ResultMessages;
using galvotor.Library.SynchronizationObjects.CompanyIdentification;
using galvotor.Library.SynchronizationObjects.Enums;
using Xunit;

namespace galvotor.Tests.Communication
{
    /// <summary>
    /// A call as the communication clients carry it: the caller's resolver turns the call into a
    /// CommunicationMessage (registered as CorporateRatingClient registers its service
    /// interface), the message travels as JSON, the other side's MessageHandler executes it and
    /// answers with a result wrapper in JSON, and the caller reads that as the typed wrapper.
    /// </summary>
    public class MessageRoundTripTests
    {
        /// <summary>
        /// Both resolvers register this interface: the caller needs only its shape to build a
        /// message, and the executing side binds it to MatchService.
        /// </summary>
        public interface IMatchService
        {
            List<dtoCompanyIdentification> Matches(DateTimeOffset? localTimeStamp, ScopeTypeEnum scopeType, Guid? scopeId);
        }

        public class MatchService : IMatchService
        {
            /// <summary>
            /// Echoes its arguments into a single match so the test can check that each one crossed
            /// the wire: the scope id becomes Code, the scope type its int value, and the timestamp
            /// comes back five minutes later.
            /// </summary>
            public List<dtoCompanyIdentification> Matches(DateTimeOffset? localTimeStamp, ScopeTypeEnum scopeType, Guid? scopeId)
            {
                // A null scope id is the error path used by
                // ExceptionOfTheCalledMethodComesBackAsError, and the caller compares this message
                // text exactly.
                if (scopeId == null)
                {
                    throw new InvalidOperationException("no scope");
                }

                return new List<dtoCompanyIdentification>
                {
                    new dtoCompanyIdentification { Code = scopeId.ToString(), TypeEnum = (int)scopeType, MatchId = "M1", LastModified = localTimeStamp.Value.AddMinutes(5) }
                };
            }
        }

        [Fact]
        public void CallIsExecutedOnTheOtherSideAndItsResultComesBack()
        {
            // DateTimeOffset equality compares instants, so the later check holds as long as the
            // instant survives the JSON trip, whatever offset comes back.
            DateTimeOffset since = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.FromHours(2));
            Guid contractId = Guid.NewGuid();

            CommunicationMessage sent;
            ResultMessageWrapper<List<dtoCompanyIdentification>> answer = RoundTrip(s => s.Matches(since, ScopeTypeEnum.ContractSpecific, contractId), out sent);

            Assert.True(answer.IsSuccessful, answer.GetErrorMessages());
            // RequestId ties the answer to the message that asked for it, on the error path as
            // well as the success path.
            Assert.Equal(sent.Id, answer.RequestId);
            dtoCompanyIdentification match = Assert.Single(answer.Result);
            Assert.Equal(contractId.ToString(), match.Code);
            Assert.Equal((int)ScopeTypeEnum.ContractSpecific, match.TypeEnum);
            Assert.Equal(since.AddMinutes(5), match.LastModified);
        }

        [Fact]
        public void ExceptionOfTheCalledMethodComesBackAsError()
        {
            CommunicationMessage sent;
            ResultMessageWrapper<List<dtoCompanyIdentification>> answer = RoundTrip(s => s.Matches(DateTimeOffset.UtcNow, ScopeTypeEnum.ContractSpecific, null), out sent);

            Assert.False(answer.IsSuccessful);
            Assert.Equal(sent.Id, answer.RequestId);
            Assert.Equal("no scope", answer.GetErrorMessages());
        }

        [Fact]
        public void ServerErrorWithAnEmptyBodyComesBackAsError()
        {
            // Only the caller side is needed here: the message is built and sent, never executed.
            Resolver resolver = new Resolver((IAuthenticationService)null);
            // The same caller-side registration as in RoundTrip, which is enough to build a
            // message.
            resolver.AddResolveType(typeof(IMatchService), typeof(IMatchService), new object[1]);
            CommunicationMessage sent = resolver.BuildMessage<IMatchService, List<dtoCompanyIdentification>>(s => s.Matches(null, ScopeTypeEnum.ContractSpecific, null));
            // The HttpClient is replaced, so the request never leaves the process, and
            // EmptyServerError answers every request with a 500 and an empty body.
            var client = new HttpCommunicationClient("http://127.0.0.1/") { HttpClient = new System.Net.Http.HttpClient(new EmptyServerError()) { BaseAddress = new Uri("http://127.0.0.1/") } };

            // Running Send on a worker task turns a hang into a failed timeout assertion instead
            // of a blocked test run.
            var call = System.Threading.Tasks.Task.Run(() => client.Send<List<dtoCompanyIdentification>>(sent));

            Assert.True(call.Wait(TimeSpan.FromSeconds(30)), "the call never returned");
            // An empty body must yield a failed wrapper; an exception from Send would surface at
            // call.Result as an AggregateException and fail the test.
            Assert.False(call.Result.IsSuccessful);
        }

        private class EmptyServerError : System.Net.Http.HttpMessageHandler
        {
            protected override System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
            {
                return System.Threading.Tasks.Task.FromResult(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.InternalServerError) { Content = new System.Net.Http.StringContent("") });
            }
        }

        [Fact]
        public void TryGetInstanceCreatesAnUnregisteredClassAndGivesNullForAnUnregisteredInterface()
        {
            Resolver resolver = new Resolver((IAuthenticationService)null);

            // A concrete class with a parameterless constructor is created without any
            // registration, while an unregistered interface gives null.
            Assert.IsType<MatchService>(resolver.TryGetInstance<MatchService>());
            Assert.Null(resolver.TryGetInstance<IMatchService>());
        }

        public class GuardedService
        {
            /// <summary>
            /// CallSecurityHelper reads this role demand from the method the lambda calls, not from
            /// the lambda itself.
            /// </summary>
            [CustomPrincipalPermission(Role = "Admin")]
            public int Guarded()
            {
                return 1;
            }
        }

        [Fact]
        public void LambdaCallingAGuardedMethodIsCheckedByThatMethodsAttributes()
        {
            GuardedService service = new GuardedService();

            // With no authentication passed, the role check fails. Assert.Throws<Exception>
            // requires exactly System.Exception, not a subclass, carrying this marker message.
            Exception denied = Assert.Throws<Exception>(() => CallSecurityHelper.CallMethodWithAuthentication(() => service.Guarded(), null));
            Assert.Equal("$$$ACCESS_DENIED", denied.Message);
        }

        private static ResultMessageWrapper<List<dtoCompanyIdentification>> RoundTrip(System.Linq.Expressions.Expression<Func<IMatchService, List<dtoCompanyIdentification>>> call, out CommunicationMessage sent)
        {
            Resolver callerResolver = new Resolver((IAuthenticationService)null);
            callerResolver.AddResolveType(typeof(IMatchService), typeof(IMatchService), new object[1]);
            sent = callerResolver.BuildMessage(call);
            // The message crosses as a string, as on a real transport, so anything that does not
            // serialize fails here.
            string wire = JsonConverter.SerializeObject(sent);

            Resolver otherResolver = new Resolver((IAuthenticationService)null);
            otherResolver.AddResolveType<IMatchService, MatchService>();
            // Any send the handler tries on its own through NoTransport throws, so the answer can
            // arrive only as the string that ExecuteMessage returns.
            using (MessageHandler otherSide = new MessageHandler(otherResolver, new NoTransport(), null, false, null))
            {
                // The receiving resolver parses the JSON with its own registration, which is where
                // MatchService is bound.
                CommunicationMessage received = otherResolver.ResolveStringToMessage(wire);
                string answer = otherSide.ExecuteMessage(received, null);

                // The answer is deserialized into the wrapper type of the called method's return
                // type, as the caller would read it.
                return (ResultMessageWrapper<List<dtoCompanyIdentification>>)MessageBaseSerializer.DeserializeObject(
                    answer, typeof(ResultMessageWrapper<List<dtoCompanyIdentification>>), null);
            }
        }

        /// <summary>
        /// The executing side here sends nothing itself.
        /// </summary>
        private class NoTransport : ICommunicationClientBase
        {
            public IMessageHandler MessageHandler { get; set; }

            public ResultMessageWrapper<T> Send<T>(CommunicationMessage messageBase, bool doNotRelay = false)
            {
                // Throwing makes any unexpected outgoing send fail the test at once.
                throw new NotSupportedException();
            }

            public void Dispose()
            {
            }
        }
    }
}
