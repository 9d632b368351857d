/*
 * Pushes locally changed rows of three synchronized tables to the server for the current contract,
 * then stores what comes back. Each Sync method follows the same steps. It does nothing unless the
 * system client reports the service online. Otherwise it reads the newest ServerTimeStamp held in
 * its table, selects the rows edited locally and writes them to the communication log. It then
 * passes the contract id, that timestamp and the rows to the matching OffSiteSynchronizationClient
 * call and hands the reply to SaveResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using galvotor.Library.Orm;
using galvotor.OffSite.Objects.ContextInterfaces;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.TabularData;
using galvotor.OffSite.Tools;
using galvotor.Storage;
using Type = System.Type;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService
    {

        private void SyncDbDataQueries()
        {
            // When the service is reported offline, the method returns without reading, logging or
            // sending anything, so pending rows wait for a later call.
            bool isServerOnline = _ServiceContext.SystemClient.IsServiceOnline(false);
            if (isServerOnline)
            {
                // The newest server timestamp held locally is sent with the upload, or the
                // minimum value when no rows are held locally yet.
                DateTimeOffset serverTimestamp =
                    this.storage.Session().GetTable<OffSiteDbDataQuery>().Max(dataQuery => 
                        (DateTimeOffset?)dataQuery.ServerTimeStamp) ?? DateTimeOffset.MinValue;

                // A row is pending when LocalTimeStamp is set and differs from ServerTimeStamp: a
                // local T2 with a server T1 is sent, while equal stamps or a null local stamp are
                // skipped.
                List<OffSiteDbDataQuery> data =
                    this.storage.Session().GetTable<OffSiteDbDataQuery>().Where(dataQuery =>
                        dataQuery.LocalTimeStamp != (DateTimeOffset?)null &&
                        dataQuery.LocalTimeStamp != dataQuery.ServerTimeStamp).ToList();
                // Rows are logged before the upload, so they are in the log even if the call below
                // throws.
                this.InsertIntoCommunicationLog(data, true);

                // ContractId must be a valid Guid string, because Guid.Parse throws otherwise.
                this.SaveResults(
                    _ServiceContext.OffSiteSynchronizationClient.UpdateDbDataQueries(Guid.Parse(this.ContractId), serverTimestamp, data));

            }
  
        }

        /// <summary>
        /// Runs the same online check, pending-row filter, logging and upload for the tabular data
        /// query table.
        /// </summary>
        private void SyncTabularDataQueries()
        {
            bool isServerOnline = _ServiceContext.SystemClient.IsServiceOnline(false);

            if (isServerOnline)
            {
                DateTimeOffset serverTimestamp =
                    this.storage.Session().GetTable<OffSiteTabularDataQuery>().Max(dataQuery =>
                        dataQuery.ServerTimeStamp);

                List<OffSiteTabularDataQuery> data =
                    this.storage.Session().GetTable<OffSiteTabularDataQuery>().Where(dataQuery =>
                        dataQuery.LocalTimeStamp != (DateTimeOffset?)null &&
                        dataQuery.LocalTimeStamp != dataQuery.ServerTimeStamp).ToList();
                this.InsertIntoCommunicationLog(data, true);

                this.SaveResults(
                    _ServiceContext.OffSiteSynchronizationClient.UpdateTabularDataQueries(Guid.Parse(this.ContractId), serverTimestamp, data));

            }

        }

        /// <summary>
        /// Runs the same online check, pending-row filter, logging and upload for the action
        /// dependency table.
        /// </summary>
        private void SyncActionDependencies()
        {
            bool isServerOnline = _ServiceContext.SystemClient.IsServiceOnline(false);

            if (isServerOnline)
            {
                DateTimeOffset serverTimestamp =
                    this.storage.Session().GetTable<OffSiteActionDependency>().Max(dataQuery => 
                        dataQuery.ServerTimeStamp);

                List<OffSiteActionDependency> data =
                    this.storage.Session().GetTable<OffSiteActionDependency>().Where(dataQuery =>
                        dataQuery.LocalTimeStamp != (DateTimeOffset?)null &&
                        dataQuery.LocalTimeStamp != dataQuery.ServerTimeStamp).ToList();
                this.InsertIntoCommunicationLog(data, true);

                this.SaveResults(
                    _ServiceContext.OffSiteSynchronizationClient.UpdateActionDependencies(Guid.Parse(this.ContractId), serverTimestamp, data));

            }

        }
    }
}
