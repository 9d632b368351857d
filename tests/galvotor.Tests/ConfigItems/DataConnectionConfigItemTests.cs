/*
 * Tests how a configured data connection turns into a working provider. A configured SQLite item
 * should create a SQLiteConnectionDataProvider that reads a fresh database, and a provider class
 * of the wrong kind should be refused. A registered provider instance should be returned by its
 * id, and placeholder values in the connection string should be stored encrypted and then
 * decrypted with the contract key. A MariaDB connection should be saved the way the connection
 * editor saves it. Role lists should decide the edit, read-only or hidden state of UI definition
 * elements. The tests that change ContractEncryptedString.ContractKeyProvider restore it in a
 * finally block, because that provider is static state shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using galvotor.Library.Assemblies;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.MySql;
using galvotor.Library.DataProviders.SQLite;
using galvotor.Library.Encryption;
using galvotor.Library.Language.Objects;
using Xunit;

namespace galvotor.Tests.ConfigItems
{
    public class DataConnectionConfigItemTests
    {
        /// <summary>
        /// Builds a new SQLite file shop.db holding a customer table with the rows (1, Ann) and (2,
        /// Bob), and returns the file's full path.
        /// </summary>
        static string CreateDatabase()
        {
            // A random folder name gives each call its own database, so tests never share or
            // overwrite a file.
            var dir = Path.Combine(Path.GetTempPath(), "connection_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var file = Path.Combine(dir, "shop.db");
            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "CREATE TABLE customer (id INTEGER, name TEXT); INSERT INTO customer VALUES (1, 'Ann'), (2, 'Bob');";
                    cmd.ExecuteNonQuery();
                }
            }
            return file;
        }

        /// <summary>
        /// A connection as the connection editor configures it (kind by the editor's name, the
        /// provider class by its assembly-qualified name), with nothing registered beforehand.
        /// </summary>
        static DataConnectionConfigItem ConfiguredSQLite(string file, Type providerType = null)
        {
            var item = new DataConnectionConfigItem();
            item.DataConnectionType = DataConnectionTypeEnum.SQLite;
            // With no type given, the SQLite provider is used, which matches the SQLite kind.
            // Passing another type lets a test build a mismatched connection.
            item.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(providerType ?? typeof(SQLiteConnectionDataProvider));
            // Null is passed for the placeholders because this string carries no secret.
            item.SetConnectionString("Data Source=" + file, null);
            return item;
        }

        [Fact]
        public void AConfiguredConnectionCreatesItsProviderWhichReads()
        {
            var item = ConfiguredSQLite(CreateDatabase());

            // The validation message is passed as the assertion text, so a failure shows why the
            // item was judged invalid.
            Assert.True(item.IsValid(out var message), message?.ToString());
            var provider = item.GetDataProvider();

            Assert.IsType<SQLiteConnectionDataProvider>(provider);
            var names = new List<string>();
            using (var reader = provider.GetReader("SELECT name FROM customer ORDER BY id"))
                while (reader.Read()) names.Add(reader.GetString(0));
            Assert.Equal(new[] { "Ann", "Bob" }, names);
        }

        [Fact]
        public void AProviderOfAnotherKindIsRefused()
        {
            // The SQLite kind is paired with the MySQL provider class here, so the item should
            // fail validation and refuse to build a provider.
            var item = ConfiguredSQLite(CreateDatabase(), typeof(MySqlDataProvider));

            Assert.False(item.IsValid(out _));
            // Assert.Throws checks for exactly System.Exception, not a subclass, so
            // GetDataProvider must throw that exact type.
            Assert.Throws<Exception>(() => item.GetDataProvider());
        }

        [Fact]
        public void ARegisteredProviderInstanceIsReturnedForItsId()
        {
            var registered = new SQLiteConnectionDataProvider();
            var item = new DataConnectionConfigItem();
            // The provider instance is registered under the id "contract-db", and an item of the
            // DataProvider kind then selects it by that id.
            item.AddDataProvider("contract-db", registered, new LocalizedString("Contract database"));
            item.DataConnectionType = DataConnectionTypeEnum.DataProvider;
            item.DataProviderId = "contract-db";

            // Assert.Same requires the registered instance itself, not a new provider of the same
            // class.
            Assert.Same(registered, item.GetDataProvider());
            item.DataProviderId = "other";
            // An id with nothing registered under it makes the item invalid.
            Assert.False(item.IsValid(out _));
        }

        [Fact]
        public void PlaceholdersOfTheConnectionStringAreDecryptedWithTheContractKey()
        {
            // The current key provider is saved so the finally block can put it back whatever the
            // test does.
            var previous = ContractEncryptedString.ContractKeyProvider;
            ContractEncryptedString.ContractKeyProvider = () => "contract key";
            try
            {
                var item = ConfiguredSQLite(CreateDatabase());
                // The dictionary maps the placeholder name found in the string to its plain value.
                // This call replaces the connection string that ConfiguredSQLite set.
                item.SetConnectionString("Data Source=x.db;Password=%%password%%", new Dictionary<string, string> { { "%%password%%", "s3cret" } });

                // The single stored placeholder must not hold the plain value "s3cret".
                Assert.DoesNotContain("s3cret", item.Value.ConnectionString.Placeholders.Single().EncryptedValue);
                // GetConnectionString puts the decrypted value back in place of the placeholder.
                // The match ignores case, so only the key name and value are checked, not their
                // casing.
                Assert.Contains("password=s3cret", item.GetConnectionString(), StringComparison.OrdinalIgnoreCase);

                ContractEncryptedString.ContractKeyProvider = null;
                // With no key provider set, decryption cannot run and GetConnectionString throws
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => item.GetConnectionString());
            }
            finally
            {
                ContractEncryptedString.ContractKeyProvider = previous;
            }
        }

        [Fact]
        public void AMariaDbConnectionSavedWithItsPasswordAsTheEditorSavesItReads()
        {
            var previous = ContractEncryptedString.ContractKeyProvider;
            ContractEncryptedString.ContractKeyProvider = () => "contract key";
            try
            {
                var item = new DataConnectionConfigItem();
                item.DataConnectionType = DataConnectionTypeEnum.MySql;
                item.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(typeof(MySqlDataProvider));
                // As DataConnectionEditor.SaveCurrentConnection stores it: each password key of
                // the provider's builder holds a placeholder name, its value is kept encrypted.
                var builder = new MySqlDataProvider().CreateConnectionStringBuilder();
                // This needs a running MariaDB/MySQL server. GALVOTOR_MYSQL overrides the default
                // local address.
                builder.ConnectionString = Environment.GetEnvironmentVariable("GALVOTOR_MYSQL")
                    ?? "Server=localhost;Port=3306;Database=galvotor_test;Uid=galvotor;Pwd=galvotor";
                var placeholders = new Dictionary<string, string>();
                // The keys are copied with ToList before the loop, because the loop writes to the
                // builder and would otherwise change the collection it is enumerating. Only keys
                // listed as password identifiers become placeholders, and they are lower-cased
                // first.
                foreach (var key in builder.Keys.OfType<string>().Where(x => DataConnectionPasswordFilterFactory.GetPasswordIdentifers().Contains(x)).Select(x => x.ToLower()).ToList())
                {
                    var name = item.GetPlaceHolderName(key);
                    placeholders.Add(name, builder[key].ToString());
                    builder[key] = name;
                }
                item.SetConnectionString(builder.ConnectionString, placeholders);
                // The connection string has just one password key (Pwd), so exactly one
                // placeholder is expected.
                Assert.Single(placeholders);

                var provider = item.GetDataProvider();
                using (var reader = provider.GetReader("SELECT CURRENT_USER()"))
                {
                    Assert.True(reader.Read());
                    // CURRENT_USER() returns the user as user@host, so only the part up to the @
                    // is checked.
                    Assert.StartsWith("galvotor@", reader.GetString(0));
                }
            }
            finally
            {
                ContractEncryptedString.ContractKeyProvider = previous;
            }
        }

        [Fact]
        public void TheUserRightsDecideWhetherAnElementIsEditableVisibleOrHidden()
        {
            // The group lets "reader" view its elements and "editor" edit them. The id element
            // sits at the root, outside the group, and only "admin" may edit it.
            var root = new UIDefinitionHolder();
            var group = root.AddGroup("General").AddReadRole("reader").AddEditRole("editor");
            var name = group.AddElement(typeof(DataConnectionConfigItem).GetProperty(nameof(DataConnectionConfigItem.ProviderTypeDescriptor)));
            var id = root.AddElement(typeof(DataConnectionConfigItem).GetProperty(nameof(DataConnectionConfigItem.DataProviderId)));
            id.AddEditRole("admin");

            // Holding the edit role enables the element, the read role alone makes it read-only,
            // and an unrelated role hides it.
            Assert.Equal(UIElementState.Enabled, name.Evaluate(new List<string> { "editor", "reader" }));
            Assert.Equal(UIElementState.ReadOnly, name.Evaluate(new List<string> { "reader" }));
            Assert.Equal(UIElementState.Invisible, name.Evaluate(new List<string> { "guest" }));
            // "editor" is a role of the group, not of the root element, so it gives no access to
            // id.
            Assert.Equal(UIElementState.Invisible, id.Evaluate(new List<string> { "editor" }));
            group.IsVisible = false;
            // Once the group is hidden, its elements are hidden even from a user who holds the
            // edit role.
            Assert.Equal(UIElementState.Invisible, name.Evaluate(new List<string> { "editor" }));
        }
    }
}
