/*
 * Part of the contract service: it points the shared data-provider context at this instance's
 * OAuth callbacks, checks whether the contract's SQLite storage holds any schema objects, and
 * upgrades that schema. It also offers thread-safe Reloaded and status-update events and returns
 * the held contract configuration. The schema upgrade reads a version row keyed "OffSite" and runs
 * the bootstrap statement once if that read throws. It then runs numbered steps inside one session
 * transaction until the version has no matching case, and commits only if the version moved. The
 * storage field is the state every database method here shares, so it has to be set through
 * ContractDatabase before those methods run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Library.Assemblies;
using galvotor.Library.DataProviders;
using galvotor.Library.Events.EventArguments;
using galvotor.Library.Logging;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.TaskQueue;
using galvotor.Library.UI.DataProviders;
using galvotor.Library.Users;
using galvotor.OffSite.Objects.CollectorConfiguration;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.DocumentManager;
using galvotor.OffSite.ServiceLayer.Interfaces.LicenseManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Interfaces.Workflow;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.Storage;
using IQToolkit;

namespace galvotor.OffSite.ServiceLayer.Contract
{
    public partial class ContractService : BaseService, IContractService, IIoC, IDisposable, ISettingsLockService
    {
        #region constants

        public const String DatabaseIdIdentifier = "DatabaseId";
        public const string SyncManagedListsServerDateTimeExtra1 = "SyncManagedListsServerDateTimeExtra1";
        public const string SyncUploadTableHighestDateTime = "SyncUploadTableHighestDateTime";
        #endregion

        #region private members

        private IStorage storage;
        private String privateKeyFilePath;
        private String sessionKey = String.Empty;
        /// <summary>
        /// String.Format gets a text with no placeholders (a GUID has no braces), so the "OffSite"
        /// argument is never used and the text passes through unchanged. The temp table name is a
        /// new GUID for each instance of this service, quoted because of its hyphens.
        /// </summary>
        private String bootstrapScript = String.Format(String.Concat("create temp table \"", Guid.NewGuid().ToString(), "\"(answerkey)"), "OffSite");
        /// <summary>
        /// Backing delegates for the Reloaded and OnUpdateStatus events below; the add and remove
        /// accessors change them with compare-and-swap loops rather than a lock.
        /// </summary>
        private EventHandler reloadedHandler;
        private StatusUpdateHandler statusUpdateHandler;
        private FileStream lockFileStream;
        private String lockFilePath = String.Empty;
        private IEnumerable<Assembly> entityAssemblies;
        private string applicationProductId;
        private OfflineContractConfig offlineContractConfig;
        private bool hasNoUi;

        private OffSiteSession offSiteSession;
        private IDatabaseSession databaseSession;
        private IAccountService accountService;
        private long contractVersion;
        private IMappingRegistrationService mappingRegistrationService;
        private IPluginManager pluginManager;
        private IPluginSettingsManager pluginSettingsManager;
        private string contractId;
        private Dictionary<String, IPlugin> pluginCache = new Dictionary<String, IPlugin>();
        private OffSiteSettings offSiteSettings;
        private OrmTypeInfoContainer ormTypeInfoContainer;
        private galvotor.OffSite.ServiceLayer.Interfaces.Contract.ICodeMappingService codeMappingService;
        private TaskQueue taskQueue;

        private IProfileService profileService;
        private IWorkflowService workflowService;
        private OffSiteContractConfigCollection contractConfigs;
        private IAuthenticationService authenticationService;
        #endregion

        private OffSiteTheme contractTheme;
        private DateTimeOffset? lastRefreshTime;
        private bool isSyncRunning;
        private EventHandler configChangedHandlers;
        private ILicenseService licenseService;
        private IDocumentService documentService;
        private bool contractPartnerLoaded;
        private OfflineCompany contractPartnerCache;
        private bool contractOwnerLoaded;
        private OfflineCompany contractOwnerCache;
        private List<IEnrichmentActionWithGetFiles> enrichmentActions;
        private bool isPluginsLoaded;
        private Dictionary<FileInfo, AssemblyName> assemblyDescriptors;
        private bool isAssemblyScanRunning;
        private List<string> currentUserRoles;
        private User currentUser;
        private string selectedLanguage;
        private bool isDatabaseSessionLookedUp;
        private string defaultTokenKey = "DefaultTokenKey";
        private string authTokenName = "AuthTokenName";
        private string refreshTokenName = "RefreshTokenName";

        /// <summary>
        /// Static, so this flag is shared by every ContractService instance in the process rather
        /// than held per instance.
        /// </summary>
        private static bool assemblyResolverRegistered = false;
        private static string crMatchesWatermarkKey = "SchemaTableName";

        /// <summary>
        /// Sets callbacks on the process-wide DataProviderContext singleton. The lambdas and method
        /// groups capture this object, so constructing another ContractService replaces them with
        /// callbacks bound to the newer instance. The hooks cover showing an authorization dialog,
        /// reading the current token, storing an updated token and resetting one.
        /// </summary>
        public ContractService()
        {
            DataProviderContext.Instance.HasNoUI = IsHeadless;
            // Passes the request URL, target and purpose through unchanged and returns whatever
            // the dialog returns.
            DataProviderContext.Instance.OAuthShowAuthorizationDialog = delegate (String requestUrl, String target, String purpose)
            {
                return GetAuthorizationCodeDialogBox.ShowGetAuthorizationCodeDialog(requestUrl, target, purpose);
            };
            DataProviderContext.Instance.OAuthCurrentToken = ReadEncryptedValue;
            DataProviderContext.Instance.OAuthTokenUpdated = (x, y) => StoreEncryptedToken(x, y);
            DataProviderContext.Instance.OAuthResetToken = x => ResetEncryptedToken(x);
        }

        /// <summary>
        /// Backing store for every database method in this file. DatabaseHasAnyTable swallows the
        /// error when it is null and reports false. UpgradeDatabaseSchema and RunBootstrapScript
        /// fail on a null value instead.
        /// </summary>
        public IStorage ContractDatabase
        {
            get { return storage; }
            set { storage = value; }
        }

        /// <summary>
        /// Returns true when SQLite's schema catalog yields at least one row, and false both for an
        /// empty catalog and for any exception while reading it.
        /// </summary>
        private bool DatabaseHasAnyTable()
        {
            try
            {
                // sqlite_master lists tables and also indexes, views and triggers, so any schema
                // object makes this true; one successful Read is enough, and no row is inspected.
                using (var dataTable = storage.ReadTable("sqlite_master",1,0))
                {
                    return dataTable.Read();
                };
            }
            catch (Exception)
            {
                // ignored
            }
            // Reached on an empty catalog or after any exception, such as storage being unset, so
            // callers cannot tell a read failure from an empty database.
            return false;
        }

        /// <summary>
        /// Executes the per-instance temp-table statement held in bootstrapScript;
        /// UpgradeDatabaseSchema calls it after the first version lookup throws.
        /// </summary>
        private void RunBootstrapScript()
        {
            try
            {
                storage.ExecuteNonQuery(bootstrapScript);
            }
            catch (Exception exp)
            {
                Logger.Instance.Debug("CreateDBVersionTable", exp);
                // Rethrows after logging, so the failure reaches UpgradeDatabaseSchema and the
                // version lookup is not retried.
                throw;
            }
        }

        /// <summary>
        /// Brings the storage schema up to the latest step. It reads the stored version, applies
        /// each numbered step from there in order inside one session transaction, then writes the
        /// new version and commits. If no step ran it rolls back instead, and on any failure it
        /// rolls back and rethrows.
        /// </summary>
        private void UpgradeDatabaseSchema()
        {
            int ver;
            OffSiteDBVersion storedDbVersion = null;
            try
            {
                // If this query throws, the assignment never happens and storedDbVersion is still
                // null, so the null check in the catch block passes and the bootstrap path runs.
                storedDbVersion = storage.Session().GetTable<OffSiteDBVersion>().Where(x => x.Id == "OffSite")
                    .FirstOrDefault();
            }
            catch
            {
                if (storedDbVersion == null)
                {
                    RunBootstrapScript();
                    // This second lookup is outside any try, so if it throws as well the exception
                    // leaves the method before a transaction is begun.
                    storedDbVersion = storage.Session().GetTable<OffSiteDBVersion>().Where(x => x.Id == "OffSite")
                        .FirstOrDefault();
                }
            }
            // A missing row counts as version 0, so a store without a version row runs every step
            // starting at case 0.
            if (storedDbVersion == null)
            {
                storedDbVersion = new OffSiteDBVersion();
                storedDbVersion.Id = "OffSite";
                storedDbVersion.Version = 0;
            }
            // The starting version is kept so that, after the loop, the method can tell whether
            // any step ran and choose between commit and rollback.
            int dbVersionIdentification = storedDbVersion.Version;
            Logger.Instance.Debug(String.Format("Current suffix version {0}", dbVersionIdentification));
            try
            {
                // Begun inside the try, so a failure here also reaches the catch block and its
                // rollback.
                storage.Session().BeginTransaction();
                bool breakLoop = false;
                // Each pass reads the current version, runs that one case, and loops again. For
                // example, a stored version of 71 runs case 71, then case 72, and reaches 73. With
                // no case 73, the default ends the loop, and 73 is written because it differs from
                // 71. A fresh store runs all 73 cases, 0 through 72.
                while (!breakLoop)
                {
                    ver = storedDbVersion.Version;
                    switch (ver)
                    {
                        // Every case runs its script first and only then adds one to the version,
                        // so steps run in ascending order and none is skipped. Any new step must
                        // keep that shape and become the next case number before the default.
                        case 0:
                            storage.ExecuteNonQuery(Sql0);
                            storedDbVersion.Version++;
                            break;
                        case 1:
                            storage.ExecuteNonQuery(Sql1);
                            storedDbVersion.Version++;
                            break;
                        case 2:
                            storage.ExecuteNonQuery(Sql2);
                            storedDbVersion.Version++;
                            break;
                        case 3:
                            storage.ExecuteNonQuery(Sql3);
                            storedDbVersion.Version++;
                            break;
                        case 4:
                            storage.ExecuteNonQuery(Sql4);
                            storedDbVersion.Version++;
                            break;
                        case 5:
                            storage.ExecuteNonQuery(Sql5);
                            storedDbVersion.Version++;
                            break;
                        case 6:
                            storage.ExecuteNonQuery(Sql6);
                            storedDbVersion.Version++;
                            break;
                        case 7:
                            storage.ExecuteNonQuery(Sql7);
                            storedDbVersion.Version++;
                            break;
                        case 8:
                            storage.ExecuteNonQuery(Sql8);
                            storedDbVersion.Version++;
                            break;
                        case 9:
                            storage.ExecuteNonQuery(Sql9);
                            storedDbVersion.Version++;
                            break;
                        case 10:
                            storage.ExecuteNonQuery(Sql10);
                            storedDbVersion.Version++;
                            break;
                        case 11:
                            storage.ExecuteNonQuery(Sql11);
                            storedDbVersion.Version++;
                            break;
                        case 12:
                            storage.ExecuteNonQuery(Sql12);
                            storedDbVersion.Version++;
                            break;
                        case 13:
                            storage.ExecuteNonQuery(Sql13);
                            storedDbVersion.Version++;
                            break;
                        case 14:
                            storage.ExecuteNonQuery(Sql14);
                            storedDbVersion.Version++;
                            break;
                        case 15:
                            storage.ExecuteNonQuery(Sql15);
                            storedDbVersion.Version++;
                            break;
                        case 16:
                            storage.ExecuteNonQuery(Sql16);
                            storedDbVersion.Version++;
                            break;
                        case 17:
                            storage.ExecuteNonQuery(Sql17);
                            storedDbVersion.Version++;
                            break;
                        case 18:
                            storage.ExecuteNonQuery(Sql18);
                            storedDbVersion.Version++;
                            break;
                        case 19:
                            storage.ExecuteNonQuery(Sql19);
                            storedDbVersion.Version++;
                            break;
                        case 20:
                            storage.ExecuteNonQuery(Sql20);
                            storedDbVersion.Version++;
                            break;
                        case 21:
                            storage.ExecuteNonQuery(Sql21);
                            storedDbVersion.Version++;
                            break;
                        case 22:
                            storage.ExecuteNonQuery(Sql22);
                            storedDbVersion.Version++;
                            break;
                        case 23:
                            storage.ExecuteNonQuery(Sql23);
                            storedDbVersion.Version++;
                            break;
                        case 24:
                            storage.ExecuteNonQuery(Sql24);
                            storedDbVersion.Version++;
                            break;
                        case 25:
                            storage.ExecuteNonQuery(Sql25);
                            storedDbVersion.Version++;
                            break;
                        case 26:
                            storage.ExecuteNonQuery(Sql26);
                            storedDbVersion.Version++;
                            break;
                        case 27:
                            storage.ExecuteNonQuery(Sql27);
                            storedDbVersion.Version++;
                            break;
                        case 28:
                            storage.ExecuteNonQuery(Sql28);
                            storedDbVersion.Version++;
                            break;
                        case 29:
                            storage.ExecuteNonQuery(Sql29);
                            storedDbVersion.Version++;
                            break;
                        case 30:
                            storage.ExecuteNonQuery(Sql30);
                            storedDbVersion.Version++;
                            break;
                        case 31:
                            storage.ExecuteNonQuery(Sql31);
                            storedDbVersion.Version++;
                            break;
                        case 32:
                            storage.ExecuteNonQuery(Sql32);
                            storedDbVersion.Version++;
                            break;
                        case 33:
                            storage.ExecuteNonQuery(Sql33);
                            storedDbVersion.Version++;
                            break;
                        case 34:
                            storage.ExecuteNonQuery(Sql34);
                            storedDbVersion.Version++;
                            break;
                        case 35:
                            storage.ExecuteNonQuery(Sql35);
                            storedDbVersion.Version++;
                            break;
                        case 36:
                            storage.ExecuteNonQuery(Sql36);
                            storedDbVersion.Version++;
                            break;
                        case 37:
                            storage.ExecuteNonQuery(Sql37);
                            storedDbVersion.Version++;
                            break;
                        case 38:
                            storage.ExecuteNonQuery(Sql38);
                            storedDbVersion.Version++;
                            break;
                        case 39:
                            storage.ExecuteNonQuery(Sql39);
                            storedDbVersion.Version++;
                            break;
                        case 40:
                            storage.ExecuteNonQuery(Sql40);
                            storedDbVersion.Version++;
                            break;
                        case 41:
                            {
                                // Deletes disclosures rows that none of the four subqueries
                                // reference, which covers appendix pages, standard disclosures,
                                // library pages and process-report disclosures. Everything after
                                // "-- " is an SQL line comment, so the appended fresh GUID changes
                                // only the command text and not what it deletes.
                                string sqlCommand = String.Concat("delete from disclosures where disclosures.id not in (select dp.DisclosureID from disclosurepage dp join disclosureappendices da on dp.ID = da.DisclosurePageID) and disclosures.id not in (select standarddisclosures.disclosureid from standarddisclosures) and disclosures.id not in (select dp.DisclosureID from DisclosurePage dp join disclosurelibrary l on l.pageid = dp.id) and disclosures.id not in (select distinct pr.disclosureid from processreportdisclosures pr join processreportdb db on db.siteid = pr.reportid); -- ", Guid.NewGuid().ToString(), "");
                                storage.ExecuteNonQuery(sqlCommand);
                                storedDbVersion.Version++;
                            }
                            break;
                        case 42:
                            storage.ExecuteNonQuery(Sql42);
                            storedDbVersion.Version++;
                            break;
                        case 43:
                            storage.ExecuteNonQuery(Sql43);
                            storedDbVersion.Version++;
                            break;
                        case 44:
                            storage.ExecuteNonQuery(Sql44);
                            storedDbVersion.Version++;
                            break;
                        case 45:
                            storage.ExecuteNonQuery(Sql45);
                            storedDbVersion.Version++;
                            break;
                        case 46:
                            storage.ExecuteNonQuery(Sql46);
                            storedDbVersion.Version++;
                            break;
                        case 47:
                            storage.ExecuteNonQuery(Sql47);
                            storedDbVersion.Version++;
                            break;
                        case 48:
                            storage.ExecuteNonQuery(Sql48);
                            storedDbVersion.Version++;
                            break;
                        case 49:
                            storage.ExecuteNonQuery(Sql49);
                            storedDbVersion.Version++;
                            break;
                        case 50:
                            storage.ExecuteNonQuery(Sql50);
                            storedDbVersion.Version++;
                            break;
                        case 51:
                            storage.ExecuteNonQuery(Sql51);
                            storedDbVersion.Version++;
                            break;
                        case 52:
                            storage.ExecuteNonQuery(Sql52);
                            storedDbVersion.Version++;
                            break;
                        case 53:
                            storage.ExecuteNonQuery(Sql53);
                            storedDbVersion.Version++;
                            break;
                        case 54:
                            storage.ExecuteNonQuery(Sql54);
                            storedDbVersion.Version++;
                            break;
                        case 55:
                            storage.ExecuteNonQuery(Sql55);
                            storedDbVersion.Version++;
                            break;
                        case 56:
                            storage.ExecuteNonQuery(Sql56);
                            storedDbVersion.Version++;
                            break;
                        case 57:
                            storage.ExecuteNonQuery(Sql57);
                            storedDbVersion.Version++;
                            break;
                        case 58:
                            storage.ExecuteNonQuery(Sql58);
                            storedDbVersion.Version++;
                            break;
                        case 59:
                            storage.ExecuteNonQuery(Sql59);
                            storedDbVersion.Version++;
                            break;
                        case 60:
                            storage.ExecuteNonQuery(Sql60);
                            storedDbVersion.Version++;
                            break;
                        case 61:
                            storage.ExecuteNonQuery(Sql61);
                            storedDbVersion.Version++;
                            break;
                        case 62:
                            {
                                // Joins two fragments into a single command. Each pair drops its
                                // from-table and then runs "alter table" on its to-table, first
                                // for code-object properties and then for code-object links.
                                string sqlCommand = BuildSqlFragment(
                                    SqlUpdateCommandsByFromToId.CodeObjectProperty.Table.Table.FromTable,
                                    SqlUpdateCommandsByFromToId.CodeObjectProperty.Table.Table.ToTable);
                                sqlCommand += BuildSqlFragment(
                                    SqlUpdateCommandsByFromToId.CodeObjectLink.Table.Table.FromTable,
                                    SqlUpdateCommandsByFromToId.CodeObjectLink.Table.Table.ToTable);
                                storage.ExecuteNonQuery(sqlCommand);
                                storedDbVersion.Version++;
                            }
                            break;
                        case 63:
                            storage.ExecuteNonQuery(Sql62);
                            storedDbVersion.Version++;
                            break;
                        case 64:
                            storage.ExecuteNonQuery(Sql63);
                            storedDbVersion.Version++;
                            break;
                        case 65:
                            storage.ExecuteNonQuery(Sql64);
                            storedDbVersion.Version++;
                            break;
                        case 66:
                            storage.ExecuteNonQuery(Sql65);
                            storedDbVersion.Version++;
                            break;
                        case 67:
                            storage.ExecuteNonQuery(Sql65);
                            storedDbVersion.Version++;
                            break;
                        case 68:
                            storage.ExecuteNonQuery(Sql66);
                            storedDbVersion.Version++;
                            break;
                        case 69:
                            storage.ExecuteNonQuery(Sql67);
                            storedDbVersion.Version++;
                            break;
                        case 70:
                            storage.ExecuteNonQuery(Sql68);
                            storedDbVersion.Version++;
                            break;
                        case 71:
                            storage.ExecuteNonQuery(Sql69);
                            storedDbVersion.Version++;
                            break;
                        case 72:
                            storage.ExecuteNonQuery(Sql70);
                            storedDbVersion.Version++;
                            break;
                        // Any version without a case ends the loop, including versions already at
                        // 73 or above and negative ones. The version is left as it was.
                        default:
                            breakLoop = true;
                            break;
                    }
                }
                // A differing version means at least one step ran; only then is the row inserted
                // or updated and the transaction committed.
                if (storedDbVersion.Version != dbVersionIdentification)
                {
                    storage.Session().GetTable<OffSiteDBVersion>().InsertOrUpdate(storedDbVersion);
                    storage.Session().CommitTransaction();
                    Logger.Instance.Debug(String.Format("Upgraded Suffix version to:{0}", storedDbVersion.Version));
                }
                else
                {
                    // No step ran, so the transaction begun above is rolled back and the version
                    // row is not rewritten.
                    storage.Session().RollBackTransaction();
                }
            }
            catch (Exception exp)
            {
                // Rolls back the session transaction begun above, then rethrows so callers see the
                // failure after it is logged.
                storage.Session().RollBackTransaction();
                // storedDbVersion is non-null here. Because the increment follows each script, the
                // logged number is the step whose script threw. If the final InsertOrUpdate or
                // commit threw instead, it is the version reached.
                Logger.Instance.Error(String.Format("Failed to convert Suffix version to:{0}", storedDbVersion.Version), exp);
                throw;
            }
        }

        /// <summary>
        /// Plain concatenation with no quoting. For example, ("A", "B") gives "drop table A; alter
        /// table B; ". The trailing space lets a second fragment be appended directly, as case 62
        /// does.
        /// </summary>
        private string BuildSqlFragment(string fromtable, string totable)
        {
            return "drop table " + fromtable + "; alter table " + totable + "; ";
        }

        #region event declarations
        /// <summary>
        /// Add and remove without a lock. Each pass takes a snapshot of the delegate, builds the
        /// combined or reduced one, and swaps it in only if the field still holds the snapshot. If
        /// another thread changed it in between, CompareExchange returns that newer value and the
        /// loop retries with it, so concurrent subscriptions are not lost.
        /// </summary>
        public event EventHandler Reloaded
        {
            add
            {
                EventHandler handler2;
                EventHandler reloadedEventHandler = reloadedHandler;
                do
                {
                    handler2 = reloadedEventHandler;
                    // Delegate.Combine with a null snapshot returns value itself, so the first
                    // subscriber needs no special case.
                    EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
                    reloadedEventHandler = Interlocked.CompareExchange<EventHandler>(ref reloadedHandler, handler3, handler2);
                }
                while (reloadedEventHandler != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler reloadedEventHandler = reloadedHandler;
                do
                {
                    handler2 = reloadedEventHandler;
                    // Delegate.Remove returns null once the last handler is gone, and returns the
                    // snapshot unchanged if value was never subscribed.
                    EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
                    reloadedEventHandler = Interlocked.CompareExchange<EventHandler>(ref reloadedHandler, handler3, handler2);
                }
                while (reloadedEventHandler != handler2);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop as Reloaded, applied to statusUpdateHandler.
        /// </summary>
        public event StatusUpdateHandler OnUpdateStatus
        {
            add
            {
                StatusUpdateHandler handler2;
                StatusUpdateHandler updateHandler = statusUpdateHandler;
                do
                {
                    handler2 = updateHandler;
                    StatusUpdateHandler handler3 = (StatusUpdateHandler)Delegate.Combine(handler2, value);
                    updateHandler = Interlocked.CompareExchange<StatusUpdateHandler>(ref statusUpdateHandler, handler3, handler2);
                }
                while (updateHandler != handler2);
            }
            remove
            {
                StatusUpdateHandler handler2;
                StatusUpdateHandler updateHandler = statusUpdateHandler;
                do
                {
                    handler2 = updateHandler;
                    StatusUpdateHandler handler3 = (StatusUpdateHandler)Delegate.Remove(handler2, value);
                    updateHandler = Interlocked.CompareExchange<StatusUpdateHandler>(ref statusUpdateHandler, handler3, handler2);
                }
                while (updateHandler != handler2);
            }
        }
        #endregion

        #region public event handling

        /// <summary>
        /// Returns the offlineContractConfig field as it stands, with no loading or copying; it is
        /// null until something assigns it.
        /// </summary>
        public OfflineContractConfig GetContractConfig()
        {
            return offlineContractConfig;
        }

        #endregion
    }
}
