/*
 * Wraps a SignalR connection to a remote "CorporateRating" hub behind one MessageHandler and
 * offers login, a blocking company search and three company identification synchronisation calls.
 * Each public call passes a lambda over a service interface to MessageHandler.Execute, and every
 * call except Login sends the reply through UnwrapResult, which turns an unsuccessful reply or a
 * non-blank FlowId into an exception. The handler holds the token: the token constructor, Login
 * and the Token property all write it there. Dispose releases the handler, and the finalizer also
 * calls Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Communication;
using galvotor.CR.ServiceLayer.Interfaces.CorporateRating;
using galvotor.Library.Communication;
using galvotor.Library.Communication.Interfaces;
using galvotor.Library.Environments;
using galvotor.Library.Identification.CorporateRating.Helpers;
using galvotor.Library.Identification.CorporateRating.Objects;
using galvotor.Library.Identification.Objects;
using galvotor.Library.Interfaces;
using galvotor.Library.Messages;
using galvotor.Library.ResultMessages;
using galvotor.Library.Resolve;
using galvotor.Library.SynchronizationObjects.CompanyIdentification;
using galvotor.Library.SynchronizationObjects.Enums;
using galvotor.Library.Wrappers;
using CompanyIdentificationSearch = galvotor.Library.Identification.Objects.CompanyIdentificationSearch;

namespace galvotor.Library.Identification.CorporateRating
{
    public class CorporateRatingClient : IDisposable
    {
        private MessageHandler messageHandler;

        /// <summary>
        /// Chains to the URL-only constructor first, so the handler exists before the token is
        /// assigned to it.
        /// </summary>
        public CorporateRatingClient(string endpointUrl, string token) : this(endpointUrl)
        {
            messageHandler.Token = token;
        }

        public CorporateRatingClient(string endpointUrl)
        {
            // The two interfaces that the methods below pass to Execute are among the three types
            // registered on this resolver.
            Resolver resolver = new Resolver(null);
            resolver.AddResolveType(typeof(ISystemService), typeof(ISystemService), new object[1]);
            resolver.AddResolveType(typeof(IAuthenticationService), typeof(IAuthenticationService), new object[1]);
            resolver.AddResolveType(typeof(ICorporateRatingExternalService), typeof(ICorporateRatingExternalService), new object[1]);

            SignalRClient client = new SignalRClient(endpointUrl, "CorporateRating", false, 3600);
            // All later calls and the token share this one handler, so one instance keeps one
            // connection and one session.
            messageHandler = new MessageHandler(resolver, client, null, true, null);
        }

        public bool Login(string userName, string password, EnvironmentAndBranchEnum environment)
        {
            MessageHandler handler = messageHandler;
            // Login does not pass through UnwrapResult, so a failed login does not throw here and
            // is reported only through the returned bool.
            ResultMessageWrapper < bool > result = handler.Execute < IAuthenticationService, bool>((t) => t.Login(userName, password, false, environment), null, false, false);
            // The stored token is replaced by whatever the result carries, whether or not the
            // login succeeded.
            messageHandler.Token = result.Token;
            return result.Result;
        }

        public string Token
        {
            get
            {
                return messageHandler.Token;
            }
            set
            {
                messageHandler.Token = value;
            }
        }

        public ResultWrapper < List < dtoCrCompanySearchResult>> CreateSearchAndWaitForResults(CompanyIdentificationSearch searchRequest, Guid userId, Guid customId)
        {
            MessageHandler handler = messageHandler;
            // The search request is converted to the service's form before it is sent. The call
            // waits for the search results and does not return a search handle.
            ResultMessageWrapper<List<dtoCrCompanySearchResult>> response = handler.Execute<ICorporateRatingExternalService, List<dtoCrCompanySearchResult>>((t) => t.CreateSearchAndWaitForResults(Converter.Convert(searchRequest), null, customId), null, false, false);

            // Result is unwrapped first, so a failed reply throws before the message lists are
            // copied. A returned wrapper therefore always comes from a successful reply.
            ResultWrapper<List<dtoCrCompanySearchResult>> result = new ResultWrapper<List<dtoCrCompanySearchResult>>
            {
                Result = UnwrapResult(response),
                InformationList = response.InformationList.Select(element => new InformationMessage(element.Message, element.InformationMessageType)).ToList(),
                ErrorList = response.ErrorList.Select(element => new ErrorMessage(element.Message)).ToList()
            };

            return result;
        }

        public CommunicationSynchronisationResultWrapper<bool> SynchronizeCompanyIdentificationSearchesUpload(List<dtoCompanyIdentificationSearch> searches, ScopeTypeEnum scopeType, Guid? scopeId)
        {
            MessageHandler handler = messageHandler;
            // UnwrapResult throws on failure, so a return value here means the service reported
            // success.
            return UnwrapResult(handler.Execute<ICorporateRatingExternalService, CommunicationSynchronisationResultWrapper<bool>>((t) => t.SynchronizeCompanyIdentificationSearchesUpload(searches, scopeType, scopeId), null, false, false));
        }

        public CommunicationSynchronisationResultWrapper<List<dtoCompanyIdentification>> SynchronizeCompanyIdentificationSearchesDownload(DateTimeOffset? localTimeStamp, ScopeTypeEnum scopeType, Guid? scopeId)
        {
            MessageHandler handler = messageHandler;
            return UnwrapResult(handler.Execute<ICorporateRatingExternalService, CommunicationSynchronisationResultWrapper<List<dtoCompanyIdentification>>>((t) => t.SynchronizeCompanyIdentificationSearchesDownload(localTimeStamp, scopeType, scopeId), null, false, false));
        }

        public CommunicationSynchronisationResultWrapper<List<dtoCompanyIdentificationFull>> SynchronizeCompanyIdentificationSearchesDownloadFull(DateTimeOffset? localTimeStamp, ScopeTypeEnum scopeType, Guid? scopeId)
        {
            MessageHandler handler = messageHandler;
            return UnwrapResult(handler.Execute<ICorporateRatingExternalService, CommunicationSynchronisationResultWrapper<List<dtoCompanyIdentificationFull>>>((t) => t.SynchronizeCompanyIdentificationSearchesDownloadFull(localTimeStamp, scopeType, scopeId), null, false, false));
        }

        /// <summary>
        /// Checks run in order: first success, then FlowId, then the result is returned. For
        /// example, a successful reply whose FlowId is "X.Save" still throws "Failed to call
        /// 'X.Save'". A blank or whitespace FlowId passes this check.
        /// </summary>
        private static T UnwrapResult<T>(ResultMessageWrapper<T> resultWrapper)
        {
            if (!resultWrapper.IsSuccessful)
            {
                throw new Exception(resultWrapper.GetErrorMessages());
            }

            if (!string.IsNullOrWhiteSpace(resultWrapper.FlowId))
            {
                string message = null;

                // The login wording is used only when FlowId equals this class's full name
                // followed by ".Login". Any other FlowId gets the generic message.
                if (resultWrapper.FlowId == typeof(CorporateRatingClient).FullName + ".Login")
                {
                    message = "Failed to login, Check username/password";
                }
                else
                {
                    message = "Failed to call '" + resultWrapper.FlowId + "'";
                }

                throw new Exception(message);
            }

            return resultWrapper.Result;
        }

        /// <summary>
        /// The finalizer calls the same Dispose as callers do, so the handler is also released when
        /// the client is collected without being disposed.
        /// </summary>
        ~CorporateRatingClient()
        {
            Dispose();
        }

        public void Dispose()
        {
            // The null-conditional call lets Dispose run when the handler was never assigned, for
            // example after a constructor threw.
            messageHandler?.Dispose();
        }
    }
}
