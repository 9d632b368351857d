/*
 * Writes relation sets into a new self-contained database file and reopens the same file with a
 * second SelfContainedDataBase, whose stored table, relation and property descriptions must
 * describe what was registered. The first instance is built with its last argument true and
 * registers, initialises and writes. The second is built with it false and only reads. Both share
 * one OrmTypeInfoContainer. Rows come back as generated NewType objects and are mapped to and from
 * the model classes with InsertMapper.
 */
using System.IO;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Storage.Sqlite.SelfContained;
using galvotor.Storage.Sqlite.SelfContained.Entities;
using Xunit;

namespace galvotor.Tests.Storage
{
    /// <summary>
    /// The self-contained database: a file that describes its own tables, as a drop-out list
    /// is made (SessionAction.GetOrCreateDropOutList).
    /// </summary>
    [Collection(StorageTests.Collection)]
    public class SelfContainedDataBaseTests
    {
        [Fact]
        public void StoresARelationSetAndReadsItBack()
        {
            var file = new FileInfo(StorageTests.NewDatabaseFile());
            var external = new OrmTypeInfoContainer();
            var created = new SelfContainedDataBase(external, true, file, true);
            // Registration has to come before Init; the lambda names the related property, and the
            // returned registration is what inserts and saves rows.
            var registration = created.RegisterRelationSet<Debtor>(true, d => d.AddressInvoice);
            created.Init();

            // The nested address is written as its own row in a related table, checked below by
            // reading that table.
            registration.Insert(new Debtor
            {
                Code = "D1",
                Name = "Anna",
                CreditLimit = 12.5m,
                AddressInvoice = new DebtorAddress { Code = "A1", City = "Utrecht" },
            }, null, null);
            // Saved before a second instance opens the file, otherwise the reopened database would
            // find no rows.
            registration.Save();

            var opened = new SelfContainedDataBase(external, true, file, false);
            // Each stored table keeps its OriginalType and a generated NewType that the rows are
            // actually read as.
            DBTable debtorTable = opened.CurrentTables.Single(t => t.OriginalType == typeof(Debtor));
            Assert.True(debtorTable.IsMainTable);
            // A relation belongs to the table whose GalvotorId equals its DBTableId.
            DBRelation address = opened.CurrentRelations.Single(r => r.DBTableId == debtorTable.GalvotorId);
            Assert.Equal("AddressInvoice", address.ParentPropertyName);
            Assert.Equal(typeof(DebtorAddress), address.OriginalType);

            object row = opened.GetIQueryable(debtorTable.NewType).Cast<object>().Single();
            var debtor = (Debtor)opened.InsertMapper.Map(row, debtorTable.NewType, typeof(Debtor));
            Assert.Equal("Anna", debtor.Name);
            Assert.Equal(12.5m, debtor.CreditLimit);
            object addressRow = opened.GetIQueryable(address.DBRelatedTable.NewType).Cast<object>().Single();
            // The link is a key column: the main row's property named ParentPropertyName plus
            // CodeExtension (here "AddressInvoice" plus CodeExtension) holds the address row's
            // GalvotorId.
            Assert.Equal(((BaseClass)addressRow).GalvotorId, debtorTable.NewType.GetProperty(address.ParentPropertyName + SelfContainedDataBase.CodeExtension).GetValue(row));
            Assert.Equal("Utrecht", ((DebtorAddress)opened.InsertMapper.Map(addressRow, address.DBRelatedTable.NewType, typeof(DebtorAddress))).City);
        }

        [Fact]
        public void StoresTwoRelationSetsOnce()
        {
            var file = new FileInfo(StorageTests.NewDatabaseFile());
            var external = new OrmTypeInfoContainer();
            var created = new SelfContainedDataBase(external, true, file, true);
            created.RegisterRelationSet<Debtor>(true, d => d.AddressInvoice);
            created.RegisterRelationSet<Creditor>(false, c => c.AddressInvoice);
            created.Init();
            // A stored table whose type can no longer be found, as when the type was renamed.
            DBTable creditorTable = created.CurrentTables.Single(t => t.OriginalType == typeof(Creditor));
            creditorTable.OriginalTypeDescriptor = "galvotor.CompanyData.Model.RenamedCreditor, galvotor";
            // Written through a session so that the reopened instance reads the changed descriptor
            // from the file.
            created.Database.Session().UpdateEntity(creditorTable);

            var opened = new SelfContainedDataBase(external, true, file, false);
            // Reopening must yield exactly four tables and two relation sets even though one
            // table's type no longer resolves, so nothing is added again or lost.
            Assert.Equal(4, opened.CurrentTables.Count);
            Assert.Equal(2, opened.CurrentRelationSets.Count);
            DBTable debtorTable = opened.CurrentTables.Single(t => t.OriginalType == typeof(Debtor));
            // Exactly one Name property is described for the debtor table, so property
            // descriptions were not duplicated either.
            Assert.Single(opened.CurrentProperties, p => p.DBTableId == debtorTable.GalvotorId && p.PropertyName == "Name");
            // The other tables are still mapped.
            object row = opened.InsertMapper.Map(new Debtor { Name = "Anna" }, typeof(Debtor), debtorTable.NewType);
            // Mapping a plain model object into NewType and reading Name back shows the debtor's
            // generated type still works next to the unresolvable creditor entry.
            Assert.Equal("Anna", debtorTable.NewType.GetProperty("Name").GetValue(row));
        }
    }
}
