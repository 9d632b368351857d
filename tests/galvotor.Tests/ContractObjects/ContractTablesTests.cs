/*
 * Tests the contract database on a SQLite file. Every OffSite entity type gets a table, an
 * OffSiteDatabaseSession written with a link to its OffSiteSession reads back with that session
 * attached, and the status filter used for the history list picks the expected sessions.
 * CreateContractDatabase registers the entity types in an OrmTypeInfoContainer first and then
 * creates one table per registered type, so each test starts from an empty schema in a new file.
 */
using System;
using System.Linq;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.Storage;
using galvotor.Storage.Sqlite;
using galvotor.Tests.Storage;
using Xunit;

namespace galvotor.Tests.ContractObjects
{
    /// <summary>
    /// The contract database (the OffSite objects' entities) on a SQLite file: its tables are created from the
    /// entity classes (those that declare [Entity]).
    /// </summary>
    [Collection(StorageTests.Collection)]
    public class ContractTablesTests
    {
        /// <summary>
        /// Returns a new SQLite-backed storage in which every OffSite entity class already has its
        /// table.
        /// </summary>
        private static IStorage CreateContractDatabase()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = new Database(container, StorageTests.NewDatabaseFile(), false);
            // Only types that carry [Entity] themselves count, since inherit is false. They must
            // also lie in a galvotor.Offsite.Objects namespace of the assembly that holds
            // OffSiteCodeMapping.
            foreach (Type type in typeof(OffSiteCodeMapping).Assembly.GetTypes().Where(t => Attribute.GetCustomAttribute(t, typeof(EntityAttribute), false) != null
                && t.Namespace != null && t.Namespace.StartsWith("galvotor.OffSite.Objects")))
            {
                container.ForceRegisterOrmType(type);
            }
            foreach (OrmTypeInfo ormTypeInfo in container.OrmTypeInfos.ToList())
            {
                storage.CreateTable(ormTypeInfo);
            }
            return storage;
        }

        [Fact]
        public void CreatesTheContractTablesAndStoresADatabaseSessionWithItsSession()
        {
            IStorage storage = CreateContractDatabase();
            // AllTableNames is a member of Database, not of IStorage, hence the cast.
            var tables = ((Database)storage).AllTableNames.ToList();
            foreach (string table in new[] { "OffSiteSession", "OffSiteDatabaseSession", "OffSiteSessionAction", "OffSiteActionData", "OffSiteMapping", "OffSiteValueExpression", "OffSiteConfigTree", "OffSiteConfigItem", "OffSiteWorkflow", "OffSiteTheme", "CollectorUploadTable" })
            {
                Assert.Contains(table, tables);
            }

            // The +2 hour offset is set on purpose, so the read-back check further down also
            // covers the offset and not just the clock time.
            var started = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.FromHours(2));
            var session = new OffSiteSession { WindowsUser = "anna", ComputerName = "pc1", StartTime = started };
            var databaseSession = new OffSiteDatabaseSession
            {
                WorkflowName = "Monthly",
                AutoExecuteTypes = AutoExecuteTypesEnum.ExecuteImport | AutoExecuteTypesEnum.ExecuteValidate,
                Status = OffSiteDatabaseSessionStatusEnum.Ok_BeingValidated,
                StartTime = started,
                CreatedBySessionId = session.Id,
            };
            // The session is inserted first, so the database session's CreatedBySessionId refers
            // to a row that already exists.
            storage.Session().InsertEntity(session);
            storage.Session().InsertEntity(databaseSession);

            var policy = new OrmTypeEntityPolicy(((Database)storage).OrmTypeInfoContainer);
            // IncludeWith makes the query load the CreatedBySession navigation. Without it, the
            // check on WindowsUser would have no session to read.
            policy.IncludeWith<OffSiteDatabaseSession>(s => s.CreatedBySession);
            var read = storage.Session(null, policy).GetTable<OffSiteDatabaseSession>().Single(s => s.Id == databaseSession.Id);

            Assert.Equal("Monthly", read.WorkflowName);
            Assert.Equal(AutoExecuteTypesEnum.Import | AutoExecuteTypesEnum.Validate, read.AutoExecuteTypes);
            Assert.Equal(OffSiteDatabaseSessionStatusEnum.ImportedSuccesfully, read.Status);
            Assert.Equal(started, read.StartTime);
            Assert.Equal("anna", read.CreatedBySession.WindowsUser);
        }

        [Fact]
        public void SessionsAfterValidationAreTheHistoricalOnes()
        {
            // The contract service lists the historical sessions as those past validation
            // ((int)Status > 4) and the active one.
            IStorage storage = CreateContractDatabase();
            storage.Session().InsertEntities(new[]
            {
                new OffSiteDatabaseSession { WorkflowName = "validated", Status = OffSiteDatabaseSessionStatusEnum.Ok_ResultExported, IsActive = false },
                new OffSiteDatabaseSession { WorkflowName = "send failed", Status = OffSiteDatabaseSessionStatusEnum.Error_ResultNotImported, IsActive = false },
                new OffSiteDatabaseSession { WorkflowName = "sent", Status = OffSiteDatabaseSessionStatusEnum.Ok_ResultImported, IsActive = false },
                new OffSiteDatabaseSession { WorkflowName = "current", Status = OffSiteDatabaseSessionStatusEnum.Work, IsActive = true },
            });

            // The filter keeps "send failed", "sent" and "current" but drops "validated". So
            // Ok_ResultExported is 4 or less, the two other statuses are above 4, and "current"
            // gets in only because IsActive is true.
            var historical = storage.Session().GetTable<OffSiteDatabaseSession>().Where(m => (int)m.Status > 4 || m.IsActive).Select(m => m.WorkflowName).OrderBy(n => n).ToList();

            Assert.Equal(new[] { "current", "send failed", "sent" }, historical);
        }
    }
}
