/*
 * Extends IEnrichmentAction with file retrieval whose signature matches IContractService.GetFiles,
 * including the actionId, whereas IPlugin.GetFiles has no actionId.
 */
using System.Linq;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.Objects.DataTransfer;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    public interface IEnrichmentActionWithGetFiles : IEnrichmentAction
    {
        IQueryable<dtoOffSiteDocumentWithDataAsStream> GetFiles<T>(T item, string actionId, params OffSiteDocumentTypeEnum[] documentTypes) where T : Common.Objects.IContainsCreatedByContextId;
    }
}
