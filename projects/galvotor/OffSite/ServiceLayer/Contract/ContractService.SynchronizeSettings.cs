/*
 * Runs a contract's settings synchronization with the off-site service and supplies the local
 * persistence and logging helpers it relies on. SynchronizeSettings is the entry point: when the
 * app is closing with a migration still pending, it first uploads a migration backup. When forced
 * and the service is online, it runs a fixed sequence of download and upload steps, updating the
 * progress text before each one. It then always syncs managed lists and workflow tasks, syncs
 * sessions when online, and finally writes the newest database session to a status file. The other
 * members stamp entities with a UTC local timestamp before storing them, or serialize items to
 * JSON as communication log rows.
 */
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.ContextInterfaces;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.CompanyData.Model;
using galvotor.Library.BaseObjects;
using galvotor.Library.Converters;
using galvotor.Library.Extensions;
using galvotor.Library.FileHandlers;
using galvotor.Library.Identification.CorporateRating;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.SynchronizationObjects.CompanyIdentification;
using galvotor.Library.Users;
using galvotor.OffSite.Objects.ActionDataClasses;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.DataTransfer;
using galvotor.OffSite.Objects.ContextInterfaces;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.OffSite.TabularData;
using galvotor.OffSite.Objects.Views;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.OffSite.Tools;
using galvotor.Storage.Sqlite;
using IQToolkit;
using IQToolkit.Data.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.Library.Language.Serialization;
using galvotor.Library.UI.DataProviders;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using System.Security.Principal;
using galvotor.Library.UI.Style;
using galvotor.Library.WebEnvironment;
using System.Collections.Concurrent;
using galvotor.Common.ServiceLayer;
using galvotor.Common.Tools;
using galvotor.Library.Expressions;
using galvotor.Library.Identification;
using galvotor.Library.WcfClientManager;
using galvotor.Storage;
using galvotor.Storage.Ef;
using IQToolkit.Data;
namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        private void CollectContractProductConfigs()
        {
            List<OffSiteContractProductConfigCollection> configCollection = new List<OffSiteContractProductConfigCollection>();
            foreach (IPlugin plugin in PluginManager.Plugins)
            {
                OffSiteContractProductConfigCollection offSiteContractProductConfigCollection = plugin.ContractProductConfig;
                configCollection.Add(offSiteContractProductConfigCollection);
            }
        }
        /// <inheritdoc />
        public void UpdateCustomFields(List<OffSiteCustomFieldDefinition> customFields)
        {
            // A null list throws at the foreach. UtcNow is read on each pass, so definitions in a
            // large list may carry slightly different stamps. All of them are set before the
            // single StoreEntities call writes the batch.
            foreach (var offSiteCustomFieldDefinition in customFields)
            {
                offSiteCustomFieldDefinition.LocalTimeStamp = DateTime.UtcNow;
            }
            ContractDatabase.Session(null, null).StoreEntities(customFields);
        }

        /// <inheritdoc />
        public void SaveOffSiteDbDataQuery(OffSiteDbDataQuery offSiteDbDataQuery)
        {
            // The stamp must be set before StoreEntity so that the stored row carries the save
            // time.
            offSiteDbDataQuery.LocalTimeStamp = DateTimeOffset.UtcNow;
            ContractDatabase.Session(null, null).StoreEntity(offSiteDbDataQuery);
        }

        /// <inheritdoc />
        public void SaveOffSiteTabularDataQuery(OffSiteTabularDataQuery offSiteTabularDataQuery)
        {
            offSiteTabularDataQuery.LocalTimeStamp = DateTimeOffset.UtcNow;
            ContractDatabase.Session(null, null).StoreEntity(offSiteTabularDataQuery);
        }

        /// <inheritdoc />
        public void UpdatePluginConfiguration()
        {
#pragma warning disable CS0618 // Type or member is obsolete
            PluginSettingsManager.Save();
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <inheritdoc />
        public void InsertItemIntoCommunicationLog<T>(T item, bool upload = false)
        {
            // A null item is skipped silently. Passing a null communication type makes
            // CreateCommunicationLog resolve the type from T.
            if (item != null)
            {
                ContractDatabase.Session(null, null).InsertEntity(CreateCommunicationLog(item, null, upload));
            }
        }

        /// <inheritdoc />
        public void InsertIntoCommunicationLog<T>(IEnumerable<T> items, bool upload = false)
        {
            // The Any guard avoids resolving a type and opening a session for null or empty input.
            // The sequence is enumerated once by Any and again when InsertEntities consumes the
            // projection.
            if (items != null && items.Any())
            {
                // The type is resolved once from the static type T, not from each item's runtime
                // type, and shared by every row.
                var communicationTypeEnum = CommunicationTypeHelper.GetCommunicationTypeFromType(typeof(T));
                var entityTypes = items.Select(i => CreateCommunicationLog(i, communicationTypeEnum, upload));
                ContractDatabase.Session(null, null).InsertEntities(entityTypes);
            }
        }

        /// <summary>
        /// A null item yields an empty log with the default CommunicationType and
        /// CommunicationDirection and no Content. Otherwise the explicit type wins over the one
        /// derived from T. For example, upload=false with no type gives a download row typed from
        /// T.
        /// </summary>
        private OffSiteCommunicationLog CreateCommunicationLog<T>(T item, CommunicationTypeEnum? communicationType = null, bool upload = false)
        {
            var offsiteCommunicationLog = new OffSiteCommunicationLog();
            if (item != null)
            {
                if (communicationType == null)
                {
                    offsiteCommunicationLog.CommunicationType = CommunicationTypeHelper.GetCommunicationTypeFromType(typeof(T));
                }
                else
                {
                    offsiteCommunicationLog.CommunicationType = communicationType.Value;
                }
                if (upload)
                {
                    offsiteCommunicationLog.CommunicationDirection = CommunicationDirectionEnum.upload;
                }
                else
                {
                    offsiteCommunicationLog.CommunicationDirection = CommunicationDirectionEnum.download;
                }
                offsiteCommunicationLog.Content = JsonConverter.SerializeObject(item);
            }

            return offsiteCommunicationLog;
        }

        /// <summary>
        /// Builds two JSON payloads and uploads them in one call. The contract holder maps each
        /// migrated entity type's full name to its whole table as JSON. The schedules holder maps
        /// schedule ids to their JSON. Any exception is swallowed, so a failed backup never stops
        /// SynchronizeSettings.
        /// </summary>
        private void UploadMigrationBackup()
        {
            try
            {
                // If OrmTypeInfoContainer is null, ormTypeInfos is null and the next line throws,
                // which the catch absorbs.
                var ormTypeInfos = OrmTypeInfoContainer?.OrmTypeInfos
                    .ToList().Where(op => op.IsEntity).ToList();
                // Takes the entity types whose rows are stored in the contract database.
                var ormTypeInfosToMigrate = ormTypeInfos.ToList().Where(op => op.IsPersistent).ToList();
                // These two types are appended to the persistent entity types. If either were
                // already in the list, pluginData.Add would throw on the duplicate type name, and
                // the catch would drop the whole upload.
                ormTypeInfosToMigrate.Add(OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(OffSiteKeyValuePair)));
                ormTypeInfosToMigrate.Add(OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(OffSiteKeyRegistration)));
                var contractMigrationHolder = new dtoMigrationHolderContract();
                contractMigrationHolder.ContractHash = this.GetPrivateKey();
                contractMigrationHolder.ContractId = Guid.Parse(contractId);
                // All tables go into one dictionary under the empty key. An existing entry is
                // reused; otherwise a new entry is created and registered in the holder.
                if (!contractMigrationHolder.PluginTypeAndDataHolders.TryGetValue(string.Empty, out Dictionary<string, string> pluginData))
                {
                    pluginData = new Dictionary<string, string>();
                    contractMigrationHolder.PluginTypeAndDataHolders.Add(string.Empty, pluginData);
                }

                foreach (var ormTypeInfo in ormTypeInfosToMigrate)
                {
                    // Reads the complete table through storage, not ContractDatabase, so the
                    // payload grows with the row count.
                    var allData = JsonConverter.SerializeObject(storage.Session(null, null).GetTable(ormTypeInfo.ActualType));
                    pluginData.Add(ormTypeInfo.ActualType.FullName, allData);
                }

                var offlineSchedulesMigrationHolder = new dtoMigrationHolderSchedules();
                offlineSchedulesMigrationHolder.ContractHash = this.GetPrivateKey();
                offlineSchedulesMigrationHolder.ContractId = Guid.Parse(contractId);
                // Schedules are scoped to the account, the current user (null when there is no
                // user) and the current Windows identity name.
                var schedules = accountService.GetScheduleConfigsForAccountAndUser(
                    accountService.AccountId, currentUser?.UserId, WindowsIdentity.GetCurrent().Name);
                foreach (var offlineSchedule in schedules)
                {
                    // Keyed by schedule Id, so two schedules with the same Id make Add throw and
                    // abort the upload.
                    offlineSchedulesMigrationHolder.Schedules.Add(offlineSchedule.Id.ToString(), JsonConverter.SerializeObject(offlineSchedule));
                }

                // Stays null when there are no schedules, so the service receives null instead of
                // an empty holder.
                string schedulesToMigrate = null;
                if (offlineSchedulesMigrationHolder.Schedules.Any())
                {
                    schedulesToMigrate = JsonConverter.SerializeObject(offlineSchedulesMigrationHolder);
                }

                // A null currentUser makes Guid.Parse throw here, which the catch absorbs, so
                // nothing is uploaded.
                _ServiceContext.OffSiteSynchronizationClient.UploadMigrationBackup(System.Guid.Parse(currentUser?.UserId), Guid.Parse(contractId), JsonConverter.SerializeObject(contractMigrationHolder), schedulesToMigrate);
            }
            catch
            {
                // ignored
            }
        }

        /// <inheritdoc />
        public void SynchronizeSettings(bool force = false, bool onClosing = false)
        {
            // All five conditions must hold: closing, a migration value set and not None,
            // MigratedOn still null, and the service online. For example, ToMigrate == None skips
            // the backup even when closing.
            if (onClosing && offlineContractConfig?.Contract?.ToMigrate != null && offlineContractConfig?.Contract?.ToMigrate != MigrationEnum.None && offlineContractConfig?.Contract?.MigratedOn == null && _ServiceContext.SystemClient.IsServiceOnline(false))
            {
                UploadMigrationBackup();
            }

            // The non-short-circuit & calls IsServiceOnline even when force is false. The block
            // runs only when both are true.
            if (_ServiceContext.SystemClient.IsServiceOnline(false) & force)
            {
                // The steps run strictly in this order. Each SetCurrentAction call precedes its
                // step, so the progress shows the action being started.
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.StartSynchronisation);
                SynchronizeThemes(ContractId);
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.StartSynchronisationGetVersions);
                LoadContractProductItems();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.StartSynchronisationGetAutoExecutions);
                SynchronizeCustomTypeAndFieldDefinitions();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.StartSynchronisationGetActionKinds);
                SynchroniseConfiguration();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.StartSynchronisationGetVersions);
                SynchroniseWorkflows();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetMappings);
                UpdateMappings();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetValueExpressions);
                UpdateValueExpressions();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetCodeMappings);
                UpdateCodeMappings();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetCodeLists);
                UpdateCodeLists();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetDashboards);
                SyncDbDataQueries();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetPackages);
                SyncTabularDataQueries();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetReports);
                SyncActionDependencies();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetCustomFields);
                LoadContractTemplates();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetCustomFieldsAssignments);
                LoadContractTemplateStyles();
                // News sync can be turned off by setting; every other forced step always runs.
                if (!GalvotorSettings.DoNotSynchronizeNews)
                {
                    ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetNews);
                    SynchronizeNewsItems();
                }
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetThemes);
                UploadCollectorTables();
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetKeys);
                UpdateKeyRegistrations();
            }
            // These two steps run on every call, whether or not the service is online or the sync
            // was forced.
            ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationSendCommunicationLog);
            SynchronizeManagedLists();
            ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationGetExecutionState);
            SyncWorkflowTasks();
            // Online state is checked again here, so sessions are synced only if the service is
            // reachable at this point.
            if (_ServiceContext.SystemClient.IsServiceOnline(false))
            {
                ManageProgress.SetCurrentAction(Resources.Locale.Texts.Instance.SynchronisationSendExecutionState);
                SynchronizeSessions();
            }

            // Always runs last, so the status file reflects the session state left by the steps
            // above.
            SaveDatabaseSessionToFile();
        }

        /// <inheritdoc />
        public void SaveDatabaseSessionToFile()
        {
            try
            {
                // Picks the session row with the largest LocalTimeStamp.
                var offSiteDatabaseSessionTable = storage.Session(null, null).GetTable<OffSiteDatabaseSession>();
                var session = offSiteDatabaseSessionTable?.OrderByDescending(kp => kp.LocalTimeStamp)?.FirstOrDefault();
                // The write is gated on the databaseSession field, while the values written come
                // from the queried row. Failures are swallowed by the catch below.
                if (databaseSession != null)
                {
                    // Duration is floored to whole seconds; for example, 12.7 s of ticks becomes
                    // 12 s. The JSON goes to the account's status file for this contract.
                    JsonObjectHandler.SerializeToJson((new ContractExecutionState()
                    {
                        AutoExecuteTypes = session?.AutoExecuteTypes,
                        Duration = TimeSpan.FromSeconds(Math.Floor(TimeSpan.FromTicks(session.DurationInTicks).TotalSeconds)),
                        IsActive = session?.IsActive,
                        LastActiveTime = session?.LastActiveTime,
                        StartTime = session?.StartTime,
                        Status = session?.Status,
                        WorkflowName = session?.WorkflowName
                    }), accountService.GetContractStatusFile(contractId));
                }
            }
            catch
            {
                // ignored
            }
        }

        private void SynchronizeThemes(string contractId)
        {
            // A fixed early baseline, so dt is never null and is sent as is when there are no
            // local themes.
            DateTimeOffset? dt = new DateTimeOffset(2000, 1, 1, 1, 0, 0, TimeSpan.Zero);

            // Loads the three logo files along with each theme, so their timestamps are available
            // for the maximum below.
            var schemaEntityPolicy = new OrmTypeEntityPolicy(OrmTypeInfoContainer);
            schemaEntityPolicy.IncludeWith<OfflineTheme>(th => th.LargeLogoFile);
            schemaEntityPolicy.IncludeWith<OfflineTheme>(th => th.PrintLogoFile);
            schemaEntityPolicy.IncludeWith<OfflineTheme>(th => th.SmallLogoFile);

            // Only themes that are not deleted count toward the timestamp and the id list.
            var offSiteContractThemesTable = storage.Session(null, schemaEntityPolicy).GetTable<OffSiteTheme>().Where(th => th.IsDeleted == false).ToList();
            foreach (var offSiteContractTheme in offSiteContractThemesTable)
            {
                // Max over nullable values ignores nulls, so dt becomes the latest of the running
                // value, the theme stamp and its three logo stamps. For example, a logo stamp
                // newer than its theme's stamp wins.
                dt = new DateTimeOffset?[]
                {
                    dt,
                    offSiteContractTheme?.ServerTimeStamp,
                    offSiteContractTheme?.LargeLogoFile?.ServerTimeStamp,
                    offSiteContractTheme?.PrintLogoFile?.ServerTimeStamp,
                    offSiteContractTheme?.SmallLogoFile?.ServerTimeStamp
                }.Max();
            }

            // Sends the local theme ids with the latest server stamp. An id that is not a valid
            // GUID makes Guid.Parse throw. SyncContractThemes receives the call's Result.
            var clientThemes = _ServiceContext.OffSiteSynchronizationClient.GetClientThemesByContractId(Guid.Parse(contractId), offSiteContractThemesTable.Select(kp => Guid.Parse(kp.Id)).ToList(), dt);
            SyncContractThemes(clientThemes.Result);
        }
    }
}
