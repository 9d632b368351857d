/*
 * Runs IStorage on a new SQLite file in each test, built as a Database over an
 * OrmTypeInfoContainer that turns entity classes into table descriptions. Tables are created from
 * registered types. Rows move through sessions: inserts, updates, deletes, stores, LINQ queries,
 * includes of related rows by foreign key, dynamic text filters and query expressions built on the
 * storage. Further tests cover schema upkeep: adding missing columns, dropping tables that no type
 * maps, recreating the table of a non-persistent type, rolling back a failed batch, and a column
 * named like a keyword.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.CompanyData.Model;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Storage;
using galvotor.Storage.Sqlite;
using galvotor.Storage.Sqlite.SelfContained.Entities;
using Xunit;

namespace galvotor.Tests.Storage
{
    /// <summary>
    /// IStorage on a SQLite file (Database): tables created from entity classes (the company data model's debtor
    /// model), rows written and read through IStorage.Session().
    /// </summary>
    [Collection(StorageTests.Collection)]
    public class StorageTests
    {
        /// <summary>
        /// ConnectionHelper keeps its open connections in static dictionaries without
        /// locking, so the tests that open SQLite storage run one at a time.
        /// </summary>
        public const string Collection = "SQLite storage";

        /// <summary>
        /// Each call creates its own folder under the temp path, named by a new GUID, so no two
        /// calls return the same database file.
        /// </summary>
        internal static string NewDatabaseFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "galvotor-storage-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "contract.db");
        }

        /// <summary>
        /// Registers Debtor, then every type reached through foreign keys, and creates a table for
        /// each registered type. A test can then write debtors together with their related rows.
        /// </summary>
        private static IStorage CreateDebtorStorage(OrmTypeInfoContainer container)
        {
            // As the contract database does: a table for every registered type, here the debtor
            // and the types it refers to.
            IStorage storage = new Database(container, NewDatabaseFile(), false);
            container.TryGetAndRegisterOrmType(typeof(Debtor));
            int count;
            // The loop runs until nothing changes. Registering a foreign key's type can bring in
            // more types with foreign keys of their own, so passes repeat until the number of
            // registered types stops growing. ToList takes a snapshot because registering adds to
            // OrmTypeInfos during the walk.
            do
            {
                count = container.OrmTypeInfos.Count();
                foreach (OrmTypeInfo ormTypeInfo in container.OrmTypeInfos.ToList())
                    foreach (ForeignKeyInfo foreignKey in ormTypeInfo.ForeignKeys.ToList())
                        container.TryGetAndRegisterOrmType(foreignKey.NavigationMember.Type);
            }
            while (container.OrmTypeInfos.Count() != count);
            // Tables are created only after every related type is known.
            foreach (OrmTypeInfo ormTypeInfo in container.OrmTypeInfos.ToList())
                storage.CreateTable(ormTypeInfo);
            return storage;
        }

        [Fact]
        public void WritesAndQueriesRowsThroughASession()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = CreateDebtorStorage(container);
            // The writes share one session, but a later read uses a fresh session of the same
            // storage, which shows the writes are visible beyond the session that made them.
            var session = storage.Session();

            session.InsertEntity(new Debtor { Code = "D1", Name = "Carla", CreditLimit = 100m });
            session.InsertEntities(new[]
            {
                new Debtor { Code = "D2", Name = "Anna", CreditLimit = 250m },
                new Debtor { Code = "D3", Name = "Bert", CreditLimit = 75m },
            });
            // Update and delete find their rows by Code. D3 gets a new name and limit, and D1 is
            // removed given only its code.
            session.UpdateEntity(new Debtor { Code = "D3", Name = "Bert B.", CreditLimit = 80m });
            session.DeleteEntity(new Debtor { Code = "D1" });
            // StoreEntity writes D4, which does not exist yet, so here it acts as an insert.
            session.StoreEntity(new Debtor { Code = "D4", Name = "Dora", CreditLimit = 300m });

            // With a limit above 76, D2 (250), D3 (now 80) and D4 (300) remain. D3's old 75 would
            // be filtered out, so the result also shows the update took effect.
            var names = session.GetTable<Debtor>().Where(d => d.CreditLimit > 76m).OrderBy(d => d.Name).Select(d => d.Name).ToList();
            Assert.Equal(new[] { "Anna", "Bert B.", "Dora" }, names);

            var bert = storage.Session().GetTable<Debtor>().Single(d => d.Code == "D3");
            Assert.Equal(80m, bert.CreditLimit);
            // No include policy was given, so the navigation property is left null.
            Assert.Null(bert.AddressInvoice);
        }
        [Fact]
        public void CreatesTheAccountTablesAndReadsSchedulesWithTheirTasks()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = new Database(container, NewDatabaseFile(), false);
            // Every entity class in the namespace of OfflineSchedule is registered and gets its
            // own table.
            foreach (Type type in typeof(OfflineSchedule).Assembly.GetTypes().Where(t => t.Namespace == typeof(OfflineSchedule).Namespace
                && Attribute.IsDefined(t, typeof(EntityAttribute))))
                storage.CreateTable(container.TryGetAndRegisterOrmType(type));
            Assert.Contains("OfflineScheduleTask", ((Database)storage).AllTableNames.ToList());

            // Equality of DateTimeOffset compares instants, so the later assertion checks that the
            // same moment comes back from storage.
            var start = new DateTimeOffset(2024, 3, 1, 12, 0, 0, TimeSpan.FromHours(2));
            var session = storage.Session();
            session.InsertEntity(new OfflineSchedule { Id = "S1", Name = "nightly", ScheduleStartDateTime = start });
            // The tasks are inserted out of Sequence order, so the order in the result must come
            // from the query's OrderBy.
            session.InsertEntities(new[]
            {
                new OfflineScheduleTask { Id = "T2", ScheduleId = "S1", Sequence = 2, TaskId = "export" },
                new OfflineScheduleTask { Id = "T1", ScheduleId = "S1", Sequence = 1, TaskId = "import" },
            });

            // The policy makes sessions that use it load Schedule with each task they return.
            var policy = new OrmTypeEntityPolicy(container);
            policy.IncludeWith<OfflineScheduleTask>(t => t.Schedule);
            var tasks = storage.Session(null, policy).GetTable<OfflineScheduleTask>().Where(t => t.ScheduleId == "S1").OrderBy(t => t.Sequence).ToList();

            Assert.Equal(new[] { "import", "export" }, tasks.Select(t => t.TaskId));
            Assert.Equal("nightly", tasks[0].Schedule.Name);
            Assert.Equal(start, tasks[0].Schedule.ScheduleStartDateTime);
        }

        [Fact]
        public void LoadsIncludedRowsByTheirForeignKeys()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = CreateDebtorStorage(container);
            var session = storage.Session();
            // D1 refers to address A1 and owns items I1 and I2. D2 has no address and owns I3.
            session.InsertEntity(new DebtorAddress { Code = "A1", DebtorCode = "D1", City = "Utrecht" });
            session.InsertEntity(new Debtor { Code = "D1", Name = "Anna", AddressInvoiceCode = "A1" });
            session.InsertEntity(new Debtor { Code = "D2", Name = "Bert" });
            session.InsertEntities(new[]
            {
                new DebtorItem { Code = "I1", DebtorCode = "D1", Description = "first" },
                new DebtorItem { Code = "I2", DebtorCode = "D1", Description = "second" },
                new DebtorItem { Code = "I3", DebtorCode = "D2", Description = "other" },
            });

            var policy = new OrmTypeEntityPolicy(container);
            // Two includes on one type: a single reference through AddressInvoiceCode and a
            // collection through DebtorCode.
            policy.IncludeWith<Debtor>(d => d.AddressInvoice);
            policy.IncludeWith<Debtor>(d => d.DebtorItems);
            var debtors = storage.Session(null, policy).GetTable<Debtor>().OrderBy(d => d.Code).ToList();

            Assert.Equal("Utrecht", debtors[0].AddressInvoice.City);
            // The items are sorted in the assertion, so it does not depend on the order in which
            // the collection was loaded.
            Assert.Equal(new[] { "first", "second" }, debtors[0].DebtorItems.Select(i => i.Description).OrderBy(x => x));
            // A debtor without an address code gets null, and items belonging to other debtors
            // stay out of its list.
            Assert.Null(debtors[1].AddressInvoice);
            Assert.Equal(new[] { "other" }, debtors[1].DebtorItems.Select(i => i.Description));
        }

        [Fact]
        public void FiltersWithDynamicExpressionsAndBuildsQueriesOnTheStorage()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = CreateDebtorStorage(container);
            storage.Session().InsertEntities(new[]
            {
                new Debtor { Code = "D1", Name = "Anna", CreditLimit = 10m },
                new Debtor { Code = "D2", Name = "Bert", CreditLimit = 20m },
                new Debtor { Code = "D3", Name = "Carla", CreditLimit = 30m },
            });

            // Every string in the list must hold. The limit condition keeps D2 and D3, and the
            // name condition drops D3, leaving D2.
            var filtered = storage.GetIqueryableDataSource<Debtor>(new List<string> { "CreditLimit >= 20", "Name != \"Carla\"" }).ToList();
            Assert.Equal(new[] { "D2" }, filtered.Select(d => d.Code));

            // Only the expression of this query is kept. CreateQuery with that expression gives a
            // queryable that runs it, returning D3 then D1 by name in descending order.
            var ordered = (from d in storage.CreateQuery<Debtor>() where d.Code != "D2" orderby d.Name descending select d).Expression;
            Assert.Equal(new[] { "Carla", "Anna" }, storage.CreateQuery<Debtor>(ordered).Select(d => d.Name).ToList());
        }
        [Fact]
        public void AddsMissingColumnsToAnExistingTableAndKeepsItsRows()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = new Database(container, NewDatabaseFile(), false);
            // The table is made by hand with only its key column, as an older schema would have
            // it, and one row is added to it.
            storage.ExecuteNonQuery("create table \"DBKeyValuePair\" (\"GalvotorId\" TEXT NOT NULL, PRIMARY KEY(\"GalvotorId\"))");
            storage.ExecuteNonQuery("insert into \"DBKeyValuePair\" (\"GalvotorId\") values ('old')");

            // With true as the second argument, this persistent type keeps its existing row and
            // gains its missing Value column. In a later test, the same call empties the table of
            // the non-persistent Debtor type.
            storage.CreateTable(container.TryGetAndRegisterOrmType(typeof(DBKeyValuePair)), true);
            storage.Session().StoreEntity(new DBKeyValuePair { GalvotorId = "new", Value = "v" });

            var rows = storage.Session().GetTable<DBKeyValuePair>().OrderBy(r => r.GalvotorId).ToList();
            Assert.Equal(new[] { "new", "old" }, rows.Select(r => r.GalvotorId));
            // Ordering by GalvotorId puts "new" before "old". The old row's Value is null because
            // the column was added after that row was written.
            Assert.Equal(new[] { "v", null }, rows.Select(r => r.Value));
        }

        [Fact]
        public void DropsTheTablesThatNoTypeOfTheStorageMaps()
        {
            // Two containers share one file. The first creates the debtor table, and the second
            // maps only DBKeyValuePair, so for the second that table is unused.
            string file = NewDatabaseFile();
            var earlier = new OrmTypeInfoContainer();
            new Database(earlier, file, false).CreateTable(earlier.TryGetAndRegisterOrmType(typeof(Debtor)));
            var container = new OrmTypeInfoContainer();
            var storage = new Database(container, file, false);
            storage.CreateTable(container.TryGetAndRegisterOrmType(typeof(DBKeyValuePair)));

            storage.DropUnusedTables();

            Assert.Contains("DBKeyValuePair", storage.AllTableNames.ToList());
            // ImportDebtor is the table that Debtor maps to, as the SQL text expected in the
            // failing-batch test also shows.
            Assert.DoesNotContain("ImportDebtor", storage.AllTableNames.ToList());
        }

        [Fact]
        public void RecreatesTheTableOfANonPersistentType()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = CreateDebtorStorage(container);
            storage.Session().InsertEntity(new Debtor { Code = "D1", Name = "Anna" });

            // Calling CreateTable with true for Debtor remakes its table, so the row inserted just
            // before is gone.
            storage.CreateTable(container.TryGetAndRegisterOrmType(typeof(Debtor)), true);

            Assert.Empty(storage.Session().GetTable<Debtor>().ToList());
        }

        [Fact]
        public void AFailingBatchWritesNoneOfItsRowsAndNamesTheCommand()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = CreateDebtorStorage(container);
            var session = storage.Session();

            // The third debtor repeats the key D1, so the batch fails on it after two valid rows.
            var error = Assert.ThrowsAny<Exception>(() => session.InsertEntities(new[]
            {
                new Debtor { Code = "D1", Name = "Anna" },
                new Debtor { Code = "D2", Name = "Bert" },
                new Debtor { Code = "D1", Name = "Anna again" },
            }));

            // The exception message carries the SQL of the failing command, including the table
            // name.
            Assert.Contains("INSERT INTO ImportDebtor", error.Message);
            // No row of the batch remains, and the same session still accepts a new insert
            // afterwards.
            Assert.Empty(session.GetTable<Debtor>().ToList());
            session.InsertEntity(new Debtor { Code = "D1", Name = "Anna" });
            Assert.Single(session.GetTable<Debtor>().ToList());
        }

        /// <summary>
        /// A minimal entity whose Group column is a reserved SQL word. The statements built for it
        /// only run if that column name is quoted.
        /// </summary>
        [Entity("KeywordColumns", IsPersistent = true)]
        public class KeywordColumns
        {
            [System.ComponentModel.DataAnnotations.Key()]
            [PrimaryKey(0)]
            [SystemField()]
            public string GalvotorId { get; set; }

            [SystemField()]
            public string Group { get; set; }
        }

        [Fact]
        public void WritesAnEntityWhoseColumnIsNamedLikeAnSqlKeyword()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = new Database(container, NewDatabaseFile(), false);
            storage.CreateTable(container.TryGetAndRegisterOrmType(typeof(KeywordColumns)));

            storage.Session().InsertEntity(new KeywordColumns { GalvotorId = "K1", Group = "a" });
            // A second session updates the row it finds by its key, GalvotorId.
            storage.Session().UpdateEntity(new KeywordColumns { GalvotorId = "K1", Group = "b" });

            Assert.Equal("b", storage.Session().GetTable<KeywordColumns>().Single().Group);
        }
    }
}
