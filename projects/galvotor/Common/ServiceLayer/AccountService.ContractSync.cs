/*
 * Brings the local offline tables for contract products, product versions with their content,
 * contracts and companies up to date with the server through the synchronization client. Product
 * data is applied inside one transaction on the storage session. Contracts and companies are
 * passed to the shared SynchOfflineTable helper. Companies sync incrementally: the last server
 * timestamp is kept in an OfflineKeyValuePair row, sent with the request, and replaced afterwards
 * by the one the server returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Base;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Storage;
using IQToolkit;
using galvotor.Common.Objects.Communication;
using galvotor.Common.WCFClients;
using galvotor.Library.Converters;
using galvotor.Library.Orm;
using Newtonsoft.Json;

namespace galvotor.Common.ServiceLayer
{
    public partial class AccountService : BaseService, IIoC, IAccountService, IDisposable, ISettingsLockService
    {
        /// <summary>
        /// Returns false without touching storage when the service is offline. Otherwise it sends
        /// the server the newest local contract-product timestamp and the product versions held for
        /// the contract's version. It then applies the returned contract products and product
        /// versions inside a storage transaction.
        /// </summary>
        public bool SynchOfflineContractProductTables(string contractId)
        {
            var synchSuccessful = false;
            if (_ServiceContext.SystemClient.IsServiceOnline(false))
            {
                try
                {
                    storage.Session().BeginTransaction();
                    //die vorhandenen lokalen Productversions holen
                    var offlineContractProducts = AccountDatabase.Session().GetTable<OfflineContractProduct>()
                        .Where(p => p.ContractId == contractId);
                    // The newest ServerTimeStamp among this contract's local products, sent with
                    // the request so the server sees how current the local copy is.
                    var maxTimeStampContractProducts = offlineContractProducts.Max(p => p.ServerTimeStamp);
                    // First throws if the contract has no local row, so the sync needs the
                    // contract to be stored already.
                    var offlineContract = AccountDatabase.Session().GetTable<OfflineContract>()
                        .First(c => c.Id == contractId);
                    // Only versions matching the contract's version are listed, projected to Id
                    // and ProductId, so the request carries identifiers rather than full rows.
                    var offlineProductVersions = AccountDatabase.Session().GetTable<OfflineProductVersion>()
                        .Where(pv => pv.Version == offlineContract.Version)
                        .Select(pv => new OfflineProductVersion{
                            Id = pv.Id,
                            ProductId = pv.ProductId
                        });
                    //verfügbare Productversions für den Contract beim Server holen
                    var communicationResult = _ServiceContext.SynchronizationClient.UpdateContractProducts(contractId, maxTimeStampContractProducts, offlineProductVersions.ToList());
                    //die produkte updaten
                    synchSuccessful = SynchOfflineTable(communicationResult.Result.OfflineContractProducts, false);
                    
                    // Each returned version is either a deletion marker or a row to upsert.
                    // synchSuccessful becomes true as soon as any entry is handled, whatever
                    // SynchOfflineTable returned.
                    foreach (var offlineProductVersion in communicationResult.Result.OfflineProductVersion)
                    {
                        if (offlineProductVersion.IsDeleted)
                        {
                            // Matches on ProductId plus Version rather than Id, so every local row
                            // for that product version is removed, even under a different Id.
                            var oldOfflineProductVersions = storage.Session().GetTable<OfflineProductVersion>().Where(
                                o =>
                                    o.ProductId == offlineProductVersion.ProductId && o.Version == offlineProductVersion.Version)
                                .ToList();
                            foreach (var oldOfflineProductVersion in oldOfflineProductVersions)
                            {
                                storage.Session().GetTable<OfflineProductVersion>().Delete(oldOfflineProductVersion);
                                //zugehörige product content löschen
                                var productContents =
                                    storage.Session().GetTable<OfflineProductVersionContent>()
                                        .Where(pc => pc.Id == oldOfflineProductVersion.Id);
                                // Content rows share the version's Id (see the upsert branch), so
                                // this finds the content stored for the deleted version.
                                foreach (var productContent in productContents.ToList())
                                {
                                    //alles von offline Productversion und Offlineproductversion Content was zu markieren Produkt gehört löschen
                                    storage.Session()
                                        .GetTable<OfflineProductVersionContent>()
                                        .Delete(productContent);
                                }
                            }
                            synchSuccessful = true;
                        }                            
                        else
                        {
                            OfflineProductVersion offlineProductVersionAlt = null;
                            OfflineProductVersionContent offlineProductVersionContent = null;
                            offlineProductVersionAlt = new OfflineProductVersion();
                            offlineProductVersionContent = new OfflineProductVersionContent();
                            // Ids are stored as strings locally, so the server's values are
                            // converted with ToString.
                            offlineProductVersionAlt.Id = offlineProductVersion.Id.ToString();
                            offlineProductVersionAlt.ProductId = offlineProductVersion.ProductId.ToString();
                            offlineProductVersionAlt.Name = offlineProductVersion.Name;
                            offlineProductVersionAlt.AssemblyFile = offlineProductVersion.AssemblyFile;
                            offlineProductVersionAlt.AssemblyName = offlineProductVersion.AssemblyName;
                            offlineProductVersionAlt.ClassName = offlineProductVersion.ClassName;
                            offlineProductVersionAlt.ProductScope = offlineProductVersion.ProductScope;
                            offlineProductVersionAlt.ProductType = offlineProductVersion.ProductType;
                            offlineProductVersionAlt.Version = offlineProductVersion.Version;
                            offlineProductVersionAlt.Files = offlineProductVersion.Files;
                            offlineProductVersionAlt.ServerTimeStamp = offlineProductVersion.ServerTimeStamp;
                            // Keying the content by the version's Id ties the two rows together;
                            // the deletion branch relies on this link.
                            offlineProductVersionContent.Id = offlineProductVersionAlt.Id;
                            // The file list is stored twice: on the version row and as serialized
                            // JSON in the content row.
                            offlineProductVersionContent.ContentJson = JsonConvert.SerializeObject(offlineProductVersion.Files);
                            // InsertOrUpdate lets a version that is already stored be overwritten
                            // by the server's copy instead of failing as a duplicate.
                            storage.Session().GetTable<OfflineProductVersion>().InsertOrUpdate(offlineProductVersionAlt);
                            storage.Session().GetTable<OfflineProductVersionContent>().InsertOrUpdate(offlineProductVersionContent);
                            synchSuccessful = true;
                        }                        
                    }
                    storage.Session().CommitTransaction();
                }
                catch
                {
                    // Any failure undoes the partial inserts and deletes, then rethrows so the
                    // caller sees the original exception.
                    storage.Session().RollBackTransaction();
                    throw;
                }
                finally
                {
                    storage.Session().RollBackTransaction();
                }
            }
            return synchSuccessful;
        }

        /// <summary>
        /// Fetches the account's contracts with no timestamp, so the full list comes back each
        /// time. HasOfflineWrite reports whether the contract table has local writes.
        /// </summary>
        private void SynchOfflineContracts()
        {
            var communicationResult = _ServiceContext.SynchronizationClient.GetContractsByAccountId(AccountId, HasOfflineWrite<OfflineContract>());
            var contracts = communicationResult.Result;
            SynchOfflineTable(contracts, false);
        }

        /// <summary>
        /// Example: with no stored key the request sends null, and the server returns T. Null
        /// differs from T, so the flag passed to SynchOfflineTable is true and a key holding T is
        /// inserted. On the next run T is sent; if T comes back, the flag is false and the key is
        /// updated to the same value.
        /// </summary>
        private void SynchOfflineCompanies()
        {
            //was ist das neueste TimeStamp für OfflineCompany
            OfflineKeyValuePair kvp = storage.Session().GetTable<OfflineKeyValuePair>()
                .Where(p => p.Id == companiesSyncKey).FirstOrDefault();
            DateTimeOffset? maxTimeStampServerSide = null;
            // A missing row or an empty value leaves the timestamp null, which is sent as-is on
            // the first sync.
            if (kvp?.Value != null)
                maxTimeStampServerSide = galvotor.Library.Converters.JsonConverter.DeserializeObject<DateTimeOffset?>(kvp.Value);
            CommunicationSynchronisationResultWrapper<List<OfflineCompany>> communicationResult =
                _ServiceContext.SynchronizationClient.GetCompaniesByAccountId(AccountId, HasOfflineWrite<OfflineCompany>(), maxTimeStampServerSide);
            List<OfflineCompany> updatedOfflineCompanies = communicationResult.Result;
            // The second argument is true only when the server's max timestamp differs from the
            // stored one.
            SynchOfflineTable(updatedOfflineCompanies, maxTimeStampServerSide != communicationResult.ServerSideMaxTimeStampExtra1);
            // The key row is created the first time and updated afterwards, so there is one row
            // per companiesSyncKey.
            if (kvp == null)
            {
                kvp = new OfflineKeyValuePair();
                kvp.Id = companiesSyncKey;
                kvp.Value = galvotor.Library.Converters.JsonConverter.SerializeObject(communicationResult.ServerSideMaxTimeStampExtra1);
                storage.Session().GetTable<OfflineKeyValuePair>().Insert(kvp);
            }
            else
            {
                kvp.Value = galvotor.Library.Converters.JsonConverter.SerializeObject(communicationResult.ServerSideMaxTimeStampExtra1);
                storage.Session().GetTable<OfflineKeyValuePair>().Update(kvp);
            }
        }        
    }
}
