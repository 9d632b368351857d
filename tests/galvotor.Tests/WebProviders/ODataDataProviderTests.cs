/*
 * Reads a stub OData service over HTTP through ODataDataProvider. StartService registers two
 * entity sets behind basic credentials on a StubServer. CreateProvider builds the provider from a
 * connection string with a page size of 2. The tests cover the connection test, the listed tables
 * and column types, paged reads, query text passed through with its filter and selection, skipping
 * without paging, a version 3 service read with a select statement, and a failed login. Query
 * extracts one parameter from a request the service recorded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using galvotor.Library.DataProviders.OData;
using galvotor.Library.DataProviders.OData.Objects;
using galvotor.Stubs.WebServices;
using Xunit;

namespace galvotor.Tests.WebProviders
{
    public class ODataDataProviderTests
    {
        /// <summary>
        /// Each tuple holds the name, the EDM type and whether the property is nullable. Only ID is
        /// not nullable, which is why it alone maps to a plain int.
        /// </summary>
        static readonly IList<Tuple<string, string, bool>> Properties = new[]
        {
            Tuple.Create("ID", "Edm.Int32", false),
            Tuple.Create("Name", "Edm.String", true),
            Tuple.Create("Price", "Edm.Decimal", true),
            Tuple.Create("Released", "Edm.Date", true),
            Tuple.Create("Modified", "Edm.DateTimeOffset", true),
        };

        /// <summary>
        /// Five rows, numbered 1 to 5, with a price of 7.5 times the number. The last value is
        /// 10:30 at +2 hours, which is 08:30 UTC.
        /// </summary>
        static List<object[]> Rows()
            => Enumerable.Range(1, 5).Select(i => new object[]
            {
                i, "Product " + i, i * 7.5m, new DateTime(2020, 1, i), new DateTimeOffset(2021, 2, i, 10, 30, 0, TimeSpan.FromHours(2)),
            }).ToList();

        static ODataService StartService(StubServer server)
        {
            // Version 4 at /odata, accepting only the user and password the tests treat as
            // correct.
            var service = new ODataService("/odata", 4) { BasicCredentials = Tuple.Create("reader", "secret") };
            service.AddEntitySet("Products", Properties, Rows());
            // A second set with one row, so the table listing has to return both sets.
            service.AddEntitySet("Categories", new[] { Tuple.Create("Code", "Edm.String", false) }, new List<object[]> { new object[] { "A" } });
            service.Register(server);
            return service;
        }

        // The connection string as the connection editor writes it.
        static ODataDataProvider CreateProvider(StubServer server, string password, bool pagingNotSupported = false)
        {
            var builder = new ODataConnectionStringBuilder();
            builder.SetConnectionObject(new ODataConnectionObject
            {
                Server = server.BaseUrl + "/odata",
                Version = ODataVersion.V4,
                AuthenticationMethod = AuthenticationMethod.NetworkCredentials,
                Username = "reader",
                Password = password,
                PageSize = 2,
                PagingNotSupported = pagingNotSupported,
            });
            // The page size of 2 is what makes five rows take three requests.
            return new ODataDataProvider { ConnectionString = builder.ConnectionString };
        }

        [Fact]
        public void V4ServiceListsItsEntitySetsAndReadsATableInPages()
        {
            using (var server = new StubServer(false))
            {
                var service = StartService(server);
                var provider = CreateProvider(server, "secret");

                var test = provider.TestConnection();
                Assert.True(test.Success, test.Message);
                Assert.Contains("Received metadata", test.Message);

                var tables = provider.GetDatabases().Single().Schemas.Single().Tables.ToList();
                Assert.Equal(new[] { "Categories", "Products" }, tables.Select(t => t.Name).OrderBy(n => n));
                var products = tables.Single(t => t.Name == "Products");
                Assert.Equal(Properties.Select(p => p.Item1), products.Columns.Select(c => c.Name));
                // Nullable EDM properties come back as nullable CLR types, and the non-nullable ID
                // stays int.
                Assert.Equal(new[] { typeof(int), typeof(string), typeof(decimal?), typeof(DateTime?), typeof(DateTimeOffset?) },
                             products.Columns.Select(c => c.DataType));

                var rows = new List<string>();
                using (var reader = provider.GetReader(provider.GetSelectStatement(products, 100)))
                {
                    Assert.Equal(Properties.Select(p => p.Item1), Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
                    // Column 4 prints as 08:30 when read with GetDateTime, so the 10:30 at +2
                    // hours value reaches the reader as its UTC time.
                    while (reader.Read())
                        rows.Add(reader.GetInt32(0) + "|" + reader.GetString(1) + "|" + reader.GetDecimal(2) + "|"
                                 + reader.GetDateTime(3).ToString("yyyy-MM-dd") + "|" + reader.GetDateTime(4).ToString("yyyy-MM-dd HH:mm"));
                }
                Assert.Equal(5, rows.Count);
                Assert.Equal("1|Product 1|7.5|2020-01-01|2021-02-01 08:30", rows[0]);
                Assert.Equal("5|Product 5|37.5|2020-01-05|2021-02-05 08:30", rows[4]);
                // Pages of the connection's page size (2) until a page comes back short.
                Assert.Equal(new[] { "0", "2", "4" }, service.Requests.Select(r => Query(r, "$skip")));
                // Every request asks for 2 rows. Skips of 0, 2 and 4 return 2, 2 and 1 rows, and
                // the short third page ends the read.
                Assert.All(service.Requests, r => Assert.Equal("2", Query(r, "$top")));
            }
        }

        [Fact]
        public void AnODataQueryIsSentWithItsFilterAndSelection()
        {
            using (var server = new StubServer(false))
            {
                var service = StartService(server);
                var provider = CreateProvider(server, "secret");

                var rows = new List<string>();
                // The text is sent as an OData query, so the service receives the filter unchanged
                // and returns only Name and Price.
                using (var reader = provider.GetReader("Products?$filter=Price gt 20&$select=Name,Price"))
                {
                    Assert.Equal(new[] { "Name", "Price" }, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
                    // The reader reports plain decimal, while the table listing above gave the
                    // column as decimal?.
                    Assert.Equal(typeof(decimal), reader.GetFieldType(1));
                    while (reader.Read()) rows.Add(reader.GetString(0) + "=" + reader.GetDecimal(1));
                }
                // Prices above 20 are products 3 to 5. 4 times 7.5m keeps one decimal place, so it
                // prints as 30.0.
                Assert.Equal(new[] { "Product 3=22.5", "Product 4=30.0", "Product 5=37.5" }, rows);
                // Every request carries the filter, not just the first one.
                Assert.All(service.Requests, r => Assert.Equal("Price gt 20", Query(r, "$filter")));
            }
        }

        [Fact]
        public void WithoutPagingTheSkipOfTheQueryStillPassesOverItsRows()
        {
            using (var server = new StubServer(false))
            {
                StartService(server);
                // With PagingNotSupported the provider does not page on its own, yet the query's
                // own $skip=2 and $top=2 still return rows 3 and 4.
                var provider = CreateProvider(server, "secret", pagingNotSupported: true);

                var rows = new List<string>();
                using (var reader = provider.GetReader("Products?$skip=2&$top=2&$select=Name"))
                    while (reader.Read()) rows.Add(reader.GetString(0));
                Assert.Equal(new[] { "Product 3", "Product 4" }, rows);
            }
        }

        [Fact]
        public void V3ServiceIsReadThroughItsEdmxMetadata()
        {
            using (var server = new StubServer(false))
            {
                // No BasicCredentials are set, and the connection below gives no user either.
                var service = new ODataService("/v3", 2);
                service.AddEntitySet("Orders", new[] { Tuple.Create("OrderID", "Edm.Int32", false), Tuple.Create("Customer", "Edm.String", true) },
                                     new List<object[]> { new object[] { 10, "Alfa" }, new object[] { 11, "Bravo" } });
                service.Register(server);
                var builder = new ODataConnectionStringBuilder();
                builder.SetConnectionObject(new ODataConnectionObject { Server = server.BaseUrl + "/v3", Version = ODataVersion.V3 });
                var provider = new ODataDataProvider { ConnectionString = builder.ConnectionString };

                var table = provider.GetDatabases().Single().Schemas.Single().Tables.Single();
                Assert.Equal("Orders", table.Name);
                Assert.Equal(new[] { typeof(int), typeof(string) }, table.Columns.Select(c => c.DataType));
                var rows = new List<string>();
                // A select statement is accepted here in place of OData query text.
                using (var reader = provider.GetReader("SELECT OrderID, Customer FROM Orders"))
                    while (reader.Read()) rows.Add(reader.GetInt32(0) + "|" + reader.GetString(1));
                Assert.Equal(new[] { "10|Alfa", "11|Bravo" }, rows);
            }
        }

        [Fact]
        public void AWrongPasswordFailsTheConnectionTest()
        {
            using (var server = new StubServer(false))
            {
                StartService(server);
                var provider = CreateProvider(server, "wrong");

                // The failure is returned rather than thrown, and its base exception message
                // contains Unauthorized. Listing afterwards gives one database with no schemas.
                var test = provider.TestConnection();
                Assert.False(test.Success);
                Assert.Contains("Unauthorized", test.Exception.GetBaseException().Message);
                Assert.Empty(provider.GetDatabases().Single().Schemas);
            }
        }

        /// <summary>
        /// Takes the text after the first '?', splits it on '&amp;' and then on the first '=' only,
        /// and unescapes both sides. For example, "$skip=2" gives name "$skip" and value "2". A
        /// missing name returns null. Without any '?', IndexOf gives -1, so parsing starts at 0. A
        /// name repeated in one request makes ToDictionary throw.
        /// </summary>
        static string Query(string request, string name)
        {
            var query = request.Substring(request.IndexOf('?') + 1).Split('&')
                               .Select(p => p.Split(new[] { '=' }, 2))
                               .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]));
            return query.TryGetValue(name, out var value) ? value : null;
        }
    }
}
