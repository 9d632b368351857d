/*
 * Exports a schema together with its one table and one view through DbPackageManager, then unpacks
 * the package and checks what it holds. The result is a zip named after PackageManagerId and
 * protected with it as the password. For each table or view it holds a .info file with a JSON
 * TableOrViewDescriptor and a .dat file with the rows as consecutive BinaryFormatter-serialized
 * object arrays.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using galvotor.Library.Converters;
using galvotor.Library.DatabasePackageManager;
using galvotor.Library.DatabasePackageManager.Objects;
using galvotor.Library.DataProviders;
using galvotor.Library.Zips;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    public class DbPackageManagerTests
    {
        [Fact]
        public void ExportsTheChosenTablesAndViewsToAnEncryptedPackage()
        {
            // The database has one schema with one table and one view, as the Single calls
            // require.
            var provider = SQLiteDataProviderTests.CreateProvider(SQLiteDataProviderTests.CreateDatabase());
            var schema = provider.GetDatabases().Single().Schemas.Single();
            var chosen = new List<IDataProviderObject> { schema, schema.Tables.Single(), schema.Views.Single() };
            var manager = new DbPackageManager();

            var package = manager.CreatePackage(new DirectoryInfo(Path.Combine(TestFiles.NewFolder("package"), "out")), chosen);

            // The package file is named by the manager's PackageManagerId.
            Assert.Equal(manager.PackageManagerId.ToString(), package.Name);
            var unpacked = TestFiles.NewFolder("unpacked");
            // Any wrong password must make extraction fail, and the manager id is the password
            // that works.
            Assert.ThrowsAny<System.Exception>(() => ZipHandler.ExtractZipFile(package.FullName, "wrong", unpacked));
            ZipHandler.ExtractZipFile(package.FullName, manager.PackageManagerId.ToString(), unpacked);
            // Each exported table or view yields a pair of files named schema.name, so the schema
            // object in the chosen list adds no files of its own.
            Assert.Equal(new[] { "main.customer.dat", "main.customer.info", "main.rich.dat", "main.rich.info" },
                Directory.GetFiles(unpacked).Select(Path.GetFileName).OrderBy(n => n));

            TableOrViewDescriptor info;
            using (var stream = File.OpenRead(Path.Combine(unpacked, "main.customer.info")))
                info = JsonConverter.Deserialize<TableOrViewDescriptor>(stream);
            Assert.True(info.IsTable);
            Assert.Equal(2, info.NumberOfRecords);
            Assert.Equal(new[] { "id", "name", "balance" }, info.Columns.Select(c => c.Name));
            // TypeDescriptor is a type name that Type.GetType resolves. For the id column it
            // resolves to long.
            Assert.Equal(typeof(long), System.Type.GetType(info.Columns[0].TypeDescriptor));

            var rows = new List<object[]>();
            using (var stream = File.OpenRead(Path.Combine(unpacked, "main.customer.dat")))
                while (stream.Position < stream.Length) rows.Add((object[])new BinaryFormatter().Deserialize(stream));
            Assert.Equal(new object[] { 1L, "Ann", 10.5 }, rows[0]);
            // A database NULL is stored as DBNull.Value, not as null.
            Assert.Equal(new object[] { 2L, "Bob", System.DBNull.Value }, rows[1]);
        }
    }
}
