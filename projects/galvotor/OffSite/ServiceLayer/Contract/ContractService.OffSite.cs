using System;
using System.Linq;
using galvotor.Common.Objects.Communication;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Storage;
using galvotor.OffSite.Objects;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Common.Objects;
using galvotor.OffSite.Objects.Collections;
using galvotor.Library.WCFClients;
using galvotor.Library.Reporting;
using IQToolkit;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService
    {
        /// <summary>
        /// Uploads the contract's locally changed trees and items and saves what the server
        /// returns. Nothing is saved when the server reports failure.
        /// </summary>
        private void SynchroniseConfiguration() {
            ConfigurationWrapper wrapper = new ConfigurationWrapper();

            // Floor timestamp used when no stored tree or item exists, so a contract with no
            // stored entries still sends a valid lower bound.
            var maxTimestamp = new DateTimeOffset(2000, 1, 1, 1, 1, 1, new TimeSpan());

            //Get all OffSiteTree entries
            var query = ContractDatabase.Session().GetTable<OffSiteConfigTree>();

            //Check if OffSiteTree entries exist
            if (query.Where(a => a.ContractId == ContractId).Count() > 0)
            {
                //Get biggest timestamp
                query = ContractDatabase.Session().GetTable<OffSiteConfigTree>();
                // Max runs only after the Count check because Max over an empty set has no value
                // to return.
                var queryMax = query.Where(a => a.ContractId == ContractId).Max(a => a.ServerTimeStamp);

                //Set if timestamp is bigger then the current biggest timestamp
                if (queryMax > maxTimestamp)
                    maxTimestamp = queryMax;
            }

            //Check if OffSiteItem entries exist
            if (ContractDatabase.Session().GetTable<OffSiteConfigItem>().Where(a => a.ContractId == ContractId).Count() > 0)
            {
                //Get biggest timestamp
                var queryMax = ContractDatabase.Session().GetTable<OffSiteConfigItem>().Where(a => a.ContractId == ContractId).Max(a => a.ServerTimeStamp);

                //Set if timestamp is bigger then the current biggest timestamp
                if (queryMax > maxTimestamp)
                    maxTimestamp = queryMax;
            }

            //Set all trees which exist in database and were never sync to database
            wrapper.ConfigTrees = ContractDatabase.Session().GetTable<OffSiteConfigTree>().Where(a => a.ContractId == ContractId && a.LocalTimeStamp != a.ServerTimeStamp).ToList();
            //Set all items which exist in database and were never sync to database
            wrapper.ConfigItems = ContractDatabase.Session().GetTable<OffSiteConfigItem>().Where(a => a.ContractId == ContractId && a.LocalTimeStamp != a.ServerTimeStamp).ToList();

            // Outgoing entries are logged before the upload, so they are recorded even if the call
            // fails.
            InsertIntoCommunicationLog(wrapper.ConfigTrees, true);
            InsertIntoCommunicationLog(wrapper.ConfigItems, true);

            // ContractId is parsed as a Guid here, so a value that is not a Guid throws before
            // anything is sent. maxTimestamp is the newest ServerTimeStamp held locally across
            // both tables.
            CommunicationSynchronisationResultWrapper<ConfigurationWrapper> wrapperTemp = _ServiceContext.OffSiteSynchronizationClient.UploadAndRetrieveConfiguration(Guid.Parse(ContractId), maxTimestamp, wrapper);

            if (wrapperTemp.IsSuccessful) {
                //Merge offsitetree and offsiteitem into database
                SaveEntities(wrapperTemp.Result.ConfigTrees);
                // Trees are saved before items, following the order used throughout this method.
                SaveEntities(wrapperTemp.Result.ConfigItems);
            }
        }
    }
}
