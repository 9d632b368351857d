/*
 * Brings local storage up to date with an off-site synchronization service and sends local
 * code-list edits back to it. Most methods find the newest stored ServerTimeStamp for a table,
 * converted to UTC where the code does so, and fall back to a fixed early date when no matching
 * rows exist. They pass that value to the synchronization client so the server can return only
 * newer items, then store the reply with SaveResults, SaveEntities or SaveManagedList. Managed
 * lists also keep an overall server timestamp in a key-value entry between runs.
 */
using galvotor.Common.Objects;
using galvotor.Common.Objects.CodeLists;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Objects.ContextInterfaces;
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.ManagedLists;
using galvotor.OffSite.Objects.Mapping;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Library.DateTimes;
using IQToolkit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService
    {
        /// <summary>
        /// Exchanges code lists in both directions, and only when the system client reports the
        /// service online; otherwise nothing is read or sent.
        /// </summary>
        public void UpdateCodeLists()
        {
            if (_ServiceContext.SystemClient.IsServiceOnline(false))
            {
                var query1 = this.storage.Session(null, null).GetTable<OffSiteCodeList>();
                var query2 = query1;
                DateTimeOffset serverSideMaxTimeStamp = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
                // The Any check keeps Max from running over an empty table, so the fallback date
                // stays in place when no code lists are stored.
                if (query2.Any())
                {
                    serverSideMaxTimeStamp = query2.Max(item => item.ServerTimeStamp);
                }

                var query3 = query1;
                // A row counts as locally changed when its LocalTimeStamp is set and differs from
                // its ServerTimeStamp; rows with a null LocalTimeStamp are not sent.
                var findings = query3.Where(item => item.LocalTimeStamp != null
                        && item.LocalTimeStamp != item.ServerTimeStamp)
                    .ToList();

                // The outgoing rows are logged before the server call, so they appear in the log
                // even if the call throws.
                InsertIntoCommunicationLog(findings, true);

                CommunicationSynchronisationResultWrapper<List<OffSiteCodeList>>
                    wrapper =
                    _ServiceContext.OffSiteSynchronizationClient.UpdateCodeLists(Guid.Parse(ContractId),
                        serverSideMaxTimeStamp, findings);

                // The wrapper holds the server's reply to both the timestamp and the uploaded
                // rows, and SaveResults stores it.
                SaveResults(wrapper);
            }
        }

        public void UpdateKeyRegistrations()
        {
            // Removes every key registration row, with no filter by contract.
            var sql = "DELETE FROM OffSiteKeyRegistration";
            this.storage.ExecuteNonQuery(sql);
        }

        private void LoadContractProductItems()
        {
            DateTimeOffset lastUpdate = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);

            var contractProductItems = this.storage.Session(null, null).GetTable<OffSiteContractProductItem>();

            // Only this contract's rows set the starting point, so rows of other contracts cannot
            // move it forward.
            if (contractProductItems.Where(item => item.ContractId == this.ContractId).Count() > 0)
            {
                var allContractProductItems =
                    this.storage.Session(null, null).GetTable<OffSiteContractProductItem>().Where(item => item.ContractId == this.ContractId);
                // ToUniversalTime keeps the instant but sets the offset to zero, for example 10:00
                // at +02:00 becomes 08:00 at +00:00.
                lastUpdate =
                    allContractProductItems.Max(item => item.ServerTimeStamp)
                        .ToUniversalTime();
            }

            CommunicationResultWrapper<List<OffSiteContractProductItem>> listOfContractProductItems =
                        _ServiceContext.OffSiteSynchronizationClient.GetContractProductItemsByContractId(this.ContractId, lastUpdate);

            SaveEntities(listOfContractProductItems.Result);
        }

        private void LoadContractTemplates()
        {
            DateTimeOffset lastUpdate = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);

            var contractTemplates = this.storage.Session(null, null).GetTable<OffSiteContractTemplate>();

            if (contractTemplates.Where(item => item.ContractId == this.ContractId).Count() > 0)
            {
                var allContractTemplates =
                    this.storage.Session(null, null).GetTable<OffSiteContractTemplate>().Where(item => item.ContractId == this.ContractId);
                lastUpdate =
                    allContractTemplates.Max(item => item.ServerTimeStamp)
                        .ToUniversalTime();
            }

            CommunicationResultWrapper<List<OffSiteContractTemplate>> listOfContractTemplates =
                        _ServiceContext.OffSiteSynchronizationClient.GetContractTemplatesByContractId(this.ContractId, lastUpdate);

            SaveEntities(listOfContractTemplates.Result);
        }

        private void LoadContractTemplateStyles()
        {
            var findings = this.storage.Session(null, null).GetTable<OffSiteContractTemplate>();

            // Styles are fetched only if at least one template, of any contract, has IsDeleted
            // other than true; a null IsDeleted also passes.
            if (findings.Any(item => item.IsDeleted != true))
            {
                DateTimeOffset lastUpdate = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);

                var templateStyles = this.storage.Session(null, null).GetTable<OffSiteContractTemplateStyle>();
                // Styles with no ContractId are included with this contract's styles, so shared
                // styles also move the starting timestamp forward.
                if (templateStyles.Count(tt => tt.ContractId == this.ContractId || string.IsNullOrEmpty(tt.ContractId) || tt.ContractId == null) > 0)
                {
                    var contractTemplateStyles = this.storage.Session(null, null).GetTable<OffSiteContractTemplateStyle>().Where(tt => tt.ContractId == this.ContractId || string.IsNullOrEmpty(tt.ContractId));
                    lastUpdate = contractTemplateStyles.Max(item => item.ServerTimeStamp)
                            .ToUniversalTime();
                }

                CommunicationResultWrapper<List<OffSiteContractTemplateStyle>> listOfContractTemplateStyles =
                        _ServiceContext.OffSiteSynchronizationClient.GetContractTemplateStylesByContractId(this.ContractId, lastUpdate);

                SaveEntities(listOfContractTemplateStyles.Result);
            }
        }

        private void SynchronizeManagedLists()
        {
            // Every registered code-list type takes part except OfflineISOCountry, matched by type
            // name.
            var codeListTypes =
                mappingRegistrationService.ListOfCodeListTables.Values
                    .Where(item => item.CodeListObjectTypeDescriptor.TypeHolder.Name != typeof(OfflineISOCountry).Name);

            if (codeListTypes.Any())
            {
                DateTimeOffset serverMaxTimeStamp = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);

                DateTimeOffset? localLastUpdate;

                // A missing key and a stored null both end up as the fallback date.
                if (!this.TryGetKeyValuePairValue(SyncManagedListsServerDateTimeExtra1, out localLastUpdate))
                {
                    localLastUpdate = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
                }

                if (!localLastUpdate.HasValue)
                {
                    localLastUpdate = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
                }

                foreach (CodeListTypeDescriptorHolder codeListType in codeListTypes)
                {
                    // A code-list type is paired with the local ORM table whose name equals its
                    // type name; types without such a table are skipped.
                    var localCodeListTable =
                        this.storage.OrmTypeInfoContainer.OrmTypeInfos.Where(item => item.TableName == codeListType.CodeListObjectTypeDescriptor.TypeHolder.Name)
                            .FirstOrDefault();

                    if (localCodeListTable != null)
                    {
                        var localCachedCodeListTable =
                            this.storage.Session(null, null).GetTable(localCodeListTable.OriginalType)
                                .Cast<IManagedListItem>();

                        var localMaxTimeStamp = localCachedCodeListTable.Max(x => x.ServerTimeStamp);

                        // A default DateTimeOffset from Max is treated as no stored timestamp and
                        // replaced by the fallback date.
                        if (localMaxTimeStamp == default(DateTimeOffset))
                        {
                            localMaxTimeStamp = new DateTimeOffset(2000, 1, 1, 1, 1, 1, TimeSpan.Zero);
                        }
                        else
                        {
                            localMaxTimeStamp = localMaxTimeStamp.ToUniversalTime();
                        }

                        CommunicationSynchronisationResultWrapper<List<OffSiteManagedListItem>> wrapper =
                            _ServiceContext.OffSiteSynchronizationClient.GetManagedListItemsByContractId(ContractId,
                                codeListType.CodeListObjectTypeDescriptor.ObjectId, localMaxTimeStamp, localLastUpdate.Value);

                        List<OffSiteManagedListItem> receivedData = wrapper.Result;
                        // allIsLost is true when the server's reported overall timestamp differs
                        // from the one saved after the last run, including when either side is
                        // null; SaveManagedList receives it with the data.
                        bool allIsLost = (localLastUpdate != wrapper.ServerSideMaxTimeStampExtra1);

                        SaveManagedList(codeListType.CodeListObjectTypeDescriptor.TypeHolder, receivedData, allIsLost);

                        if (wrapper.ServerSideMaxTimeStampExtra1 != null)
                        {
                            // serverMaxTimeStamp keeps the largest value reported across all
                            // types, starting from the fallback date.
                            serverMaxTimeStamp = DateTimeFunctions.Max(serverMaxTimeStamp, wrapper.ServerSideMaxTimeStampExtra1.Value);
                        }
                    }
                }

                // Saved even when no type had a local table, in which case the stored value is the
                // fallback date.
                SaveKeyValuePairValue(SyncManagedListsServerDateTimeExtra1, serverMaxTimeStamp);
            }
        }
    }
}
