/*
 * Declares the external operations for company identification searches, all without implementation
 * here. One call takes a search request and returns company results that may carry a score. Three
 * calls synchronise searches within a scope: one uploads, one downloads changes since an optional
 * local timestamp, and one downloads full records.
 */
using System;
using System.Collections.Generic;
using galvotor.Common.Objects.Communication;
using galvotor.Library.Identification.CorporateRating.Objects;
using galvotor.Library.SynchronizationObjects.CompanyIdentification;
using galvotor.Library.SynchronizationObjects.Enums;

namespace galvotor.CR.ServiceLayer.Interfaces.CorporateRating
{
    public interface ICorporateRatingExternalService
    {
        /// <summary>
        /// Callers may omit clientId and customId; both default to null.
        /// </summary>
        List<dtoCrCompanySearchResult> CreateSearchAndWaitForResults(CompanyIdentificationSearch searchRequest, String clientId = null,
            Guid? customId = null);

        CommunicationSynchronisationResultWrapper<bool> SynchronizeCompanyIdentificationSearchesUpload(List<dtoCompanyIdentificationSearch> searches,
            ScopeTypeEnum scopeType, Guid? scopeId);

        CommunicationSynchronisationResultWrapper<List<dtoCompanyIdentification>> SynchronizeCompanyIdentificationSearchesDownload(DateTimeOffset? localTimeStamp, ScopeTypeEnum scopeType,
            Guid? scopeId);

        /// <summary>
        /// Same inputs as the download above, but the result list holds
        /// dtoCompanyIdentificationFull items instead of dtoCompanyIdentification.
        /// </summary>
        CommunicationSynchronisationResultWrapper<List<dtoCompanyIdentificationFull>> SynchronizeCompanyIdentificationSearchesDownloadFull(DateTimeOffset? localTimeStamp, ScopeTypeEnum scopeType,
            Guid? scopeId);
    }
}
