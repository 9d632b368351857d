/*
 * Pushes locally changed database sessions and their actions to the server, stores entities
 * received from synchronization in local storage, and releases the open contract's session and
 * lock file. SynchronizeSessions keeps its whole exchange inside one transaction on the contract
 * database. It commits when nothing differs or after the client call returns, and rolls back when
 * an exception is thrown. SaveEntities logs communication types, then either removes deleted
 * synchronized rows by Id or inserts or updates each entity. Dispose and CleanUp both close the
 * session through SessionHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IQToolkit;

using galvotor.Common.ServiceLayer;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.Objects.Communication;
using galvotor.Common.Tools;

using galvotor.Library.ConfigItems;
using galvotor.Library.Converters;
using galvotor.Library.DataProviders;
using galvotor.Library.Language.Serialization;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Reporting;
using galvotor.Library.SynchronizationObjects;
using galvotor.Library.TabularData;
using galvotor.Library.WCFClients;

using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects;
using galvotor.OffSite.WCFClients;
using galvotor.OffSite.ServiceLayer.Helpers;

using galvotor.Storage;
using galvotor.Storage.Sqlite;
using galvotor.Storage.Ef;

using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;

using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.Objects.Collections;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, Interfaces.Contract.IContractService
    {
        #region IDisposable
        /// <summary>
        /// A session counts as pending while its LocalTimeStamp differs from its ServerTimeStamp.
        /// Exceptions are swallowed after rollback, and a false client result leaves the timestamps
        /// unchanged, so those sessions are selected again on the next call.
        /// </summary>
        private void SynchronizeSessions()
        {
            try
            {
                ContractDatabase.Session().BeginTransaction();

                OrmTypeEntityPolicy otep = new OrmTypeEntityPolicy(OrmTypeInfoContainer);
                // Loads CreatedBySession with each session, so the client receives the sessions
                // with that reference filled.
                otep.IncludeWith<OffSiteDatabaseSession>(s => s.CreatedBySession);

                // The query is deferred and runs again at each use: Any, the client call, and
                // ToList. For example, Local 10:05 and Server 10:00 is selected; after a
                // successful sync both are 10:05 and the session drops out.
                IQueryable<OffSiteDatabaseSession> dbsessionsnotdownloaded = from s in ContractDatabase.Session(null, otep).GetTable<OffSiteDatabaseSession>()
                                                                             where s.LocalTimeStamp != s.ServerTimeStamp
                                                                             select s;

                if (dbsessionsnotdownloaded.Any())
                {
                    try
                    {
                        var otep1 = new OrmTypeEntityPolicy(OrmTypeInfoContainer);
                        otep1.IncludeWith<OffSiteSessionAction>(a => a.Session);
                        // The whole actions table is handed over, with each action's Session
                        // included; it is not narrowed to the pending sessions here.
                        var actionsTable = ContractDatabase.Session(null, otep1).GetTable<OffSiteSessionAction>();

                        CommunicationResultWrapper<bool> result = _ServiceContext.OffSiteSynchronizationClient.SynchronizeDatabaseSessions(ContractId, dbsessionsnotdownloaded,
                            actionsTable);
                        if (result.Result)
                        {
                            // Materialized once, so the same objects whose timestamps are changed
                            // are the ones passed to UpdateEntities.
                            List<OffSiteDatabaseSession> offSiteDbSessions = dbsessionsnotdownloaded.ToList();
                            foreach (OffSiteDatabaseSession offSiteDatabaseSession in offSiteDbSessions)
                            {
                                offSiteDatabaseSession.ServerTimeStamp = offSiteDatabaseSession.LocalTimeStamp;
                            }

                            // Update times
                            ContractDatabase.Session().UpdateEntities(offSiteDbSessions);
                        }

                        // Also reached when the client reports false, committing without any
                        // timestamp change.
                        ContractDatabase.Session().CommitTransaction();
                    }
                    catch (Exception)
                    {
                        ContractDatabase.Session().RollBackTransaction();
                    }

                }
                else
                {
                    ContractDatabase.Session().CommitTransaction();
                }
            }
            catch
            {
                // Covers failures before the inner try, such as starting the transaction or
                // running Any, and a failing commit in the else branch.
                ContractDatabase.Session().RollBackTransaction();
            }
        }

        /// <summary>
        /// The result is built from the offlineContractConfig field.
        /// </summary>
        public OffSiteContractConfigCollection GetOffSiteContractConfigCollectionByContractId(string contractId)
        {
            OffSiteContractConfigCollection configCollection = new OffSiteContractConfigCollection();

            configCollection.Contract = offlineContractConfig.Contract;

            foreach (var productConfig in offlineContractConfig.ContractProductConfigs)
            {
                OffSiteContractProductConfigCollection conf = new OffSiteContractProductConfigCollection();
                // The JSON round trip deep-copies each product config into the OffSite type,
                // matching members by their JSON names.
                conf = JsonConverter.DeserializeObject<OffSiteContractProductConfigCollection>(JsonConverter.SerializeObject(productConfig));
                configCollection.ContractProductConfigs.Add(conf);
            }

            return configCollection;
        }

        public void Dispose()
        {
            // The fields are passed by ref, so SessionHelper can change the fields themselves and
            // not just local copies.
            SessionHelper.CloseSession(storage, ref offSiteSession, ref lockFileStream, ref lockFilePath, ref sessionKey);
        }

        /// <summary>
        /// Releases what the open contract holds, as Dispose does: the session and its lock file.
        /// </summary>
        public void CleanUp()
        {
            Dispose();
        }
        #endregion IDisposable

        #region Private Methods
        /// <summary>
        /// Returns the newest ServerTimeStamp of table T in UTC, or null when the table is empty.
        /// For example, 12:00+02:00 becomes 10:00+00:00.
        /// </summary>
        private DateTimeOffset? GetLastServerTimeStamp<T>() where T : IOfflineBaseSynchronizedTable
        {
            // Checks the synchornization for the type T
            int correspondingCount = storage.Session().GetTable<T>().Count();

            // Data is present.
            if (correspondingCount > 0)
            {
                // Reached only after the count shows rows, so Max never runs over an empty table.
                IEntityTable<T> correspondingTable = storage.Session().GetTable<T>();
                DateTimeOffset newestCorrespondingServerTimestamp = correspondingTable.Max(s => s.ServerTimeStamp);

                return newestCorrespondingServerTimestamp.ToUniversalTime();
            }

            return null;
        }

        /// <summary>
        /// Stores the list carried by a synchronization result through SaveEntities.
        /// </summary>
        private bool SaveResults<T>(CommunicationSynchronisationResultWrapper<List<T>> syncResult) where T : IOfflineBaseClass
        {
            bool containedData = false;

            SaveEntities(syncResult.Result);

            return containedData;
        }

        /// <summary>
        /// Returns true when the list has at least one entity. The interface checks use the type
        /// parameter T, not each element's runtime type.
        /// </summary>
        private bool SaveEntities<T>(List<T> entities) where T : IOfflineBaseClass
        {
            bool containedData = false;

            Type entityType = typeof(T);

            // Lists whose type maps to a communication type are logged before storage is touched.
            if (CommunicationTypeHelper.TryGetCommunicationTypeFromType(entityType) != null)
            {
                InsertIntoCommunicationLog(entities, false);
            }

            foreach (var offlineBaseClass in entities)
            {
                containedData = true;

                if (typeof(IOfflineBaseSynchronizedTable).IsAssignableFrom(entityType))
                {
                    // Copying the server stamp into the local one makes the stored row match the
                    // server's version.
                    if (typeof(IOfflineBaseChangeableSynchronizedTable).IsAssignableFrom(entityType))
                    {
                        ((IOfflineBaseChangeableSynchronizedTable)offlineBaseClass).LocalTimeStamp =
                            ((IOfflineBaseSynchronizedTable)offlineBaseClass).ServerTimeStamp;
                    }

                    // A deleted entity is removed by Id wherever it is already stored and is never
                    // inserted; if no row matches, nothing changes.
                    if (((IOfflineBaseSynchronizedTable)offlineBaseClass).IsDeleted)
                    {
                        // Remove the entity from the context, if it is already present there...
                        foreach (var synchronizedTable in storage.Session().GetTable<T>()
                            .Where(f => f.Id == ((IOfflineBaseSynchronizedTable)offlineBaseClass).Id))
                        {
                            storage.Session().GetTable<T>().Delete(synchronizedTable);
                        }

                        continue;
                    }

                    storage.Session().GetTable<T>().InsertOrUpdate(offlineBaseClass);
                }
                else
                {
                    // Types without synchronization metadata are upserted as received.
                    storage.Session().GetTable<T>().InsertOrUpdate(offlineBaseClass);
                }
            }

            return containedData;
        }
        #endregion Private Methods




        /// <summary>
        /// True when any registered usage names this container together with an action id in the
        /// list; an empty list gives false.
        /// </summary>
        public bool IsMappingContainerUsedInActions(List<string> listOfActions, string mappingcontainerName)
        {
            return MappingRegistrationService.MappingContainerUsages.Any(x => x.MappingContainerName == mappingcontainerName &&
                                                                              listOfActions.Contains(x.ActionId));
        }

        /// <summary>
        /// Delegates to the plugin manager.
        /// </summary>
        public List<string> GetAllActiveActionIds()
        {
            return pluginManager.GetAllActiveActionIds();
        }
    }

}
