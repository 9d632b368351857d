/*
 * Checks that the SAP S/4HANA Cloud OData provider turns a SQL-like SELECT into OData requests
 * against an in-process stub service, and reads the rows back. Each test starts a fresh
 * StubServer, registers a three-row A_BusinessPartner entity set on it, then builds a provider
 * whose endpoint is taken from server.BaseUrl, so the server must exist first. Assertions compare
 * both the rows read and the exact request strings the stub recorded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud;
using galvotor.Stubs.WebServices;
using Xunit;

namespace galvotor.Tests.WebProviders
{
    public class SapS4HanaCloudDataProviderTests
    {
        const string ServicePath = "/sap/opu/odata/sap/API_BUSINESS_PARTNER";

        static ODataService StartService(StubServer server)
        {
            var service = new ODataService(ServicePath, 2) { BasicCredentials = Tuple.Create("COMM_USER", "secret") };
            // Rows are generated for i = 1..3, which gives keys 1001 to 1003, names Partner 1 to
            // 3, and IsMarkedForArchiving true only for i = 2.
            service.AddEntitySet("A_BusinessPartner",
                new[] { Tuple.Create("BusinessPartner", "Edm.String", false), Tuple.Create("BusinessPartnerName", "Edm.String", true), Tuple.Create("IsMarkedForArchiving", "Edm.Boolean", true) },
                Enumerable.Range(1, 3).Select(i => new object[] { "100" + i, "Partner " + i, i == 2 }).ToList());
            service.Register(server);
            return service;
        }

        // The connection string keys of this provider are hidden texts (StringDecoder), which the
        // stand-in of this build does not decode, so its connection string cannot carry the
        // settings here: the test hands the provider its connection object directly.
        static ODataSAPS4HanaCloudDataProvider CreateProvider(StubServer server, string password)
        {
            var provider = new ODataSAPS4HanaCloudDataProvider();
            // GetField returns null if the private field is renamed, so SetValue then throws and
            // every test fails before any request is made.
            typeof(ODataSAPS4HanaCloudDataProvider)
                .GetField("_ODataSAPS4HanaCloudConnectionObject", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(provider, new ODataSAPS4HanaCloudConnectionObject
                {
                    EndPoint = server.BaseUrl + ServicePath,
                    AuthenticationType = ODataSAPS4HanaCloudConnectionStringBuilder.PropModeBasicAuthentication,
                    UserName = "COMM_USER",
                    Password = password,
                });
            return provider;
        }

        [Fact]
        public void ASelectOfAllColumnsLearnsTheColumnsFromOneEntryThenReadsTheEntitySet()
        {
            using (var server = new StubServer(false))
            {
                var service = StartService(server);
                var provider = CreateProvider(server, "secret");

                var rows = new List<string>();
                using (var reader = provider.GetReader("SELECT * FROM A_BusinessPartner"))
                {
                    Assert.Equal(new[] { "BusinessPartner", "BusinessPartnerName", "IsMarkedForArchiving" },
                                 Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
                    while (reader.Read())
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetString)));
                }
                // A boolean read through GetString comes out as lower-case true or false.
                Assert.Equal(new[] { "1001|Partner 1|false", "1002|Partner 2|true", "1003|Partner 3|false" }, rows);
                // The first request fetches one entry ($top=1&$skip=0) only to learn the columns.
                // The second request reads the whole set with those columns spelled out in
                // $select.
                Assert.Equal(new[]
                {
                    "A_BusinessPartner?$top=1&$skip=0&$inlinecount=allpages",
                    "A_BusinessPartner?$inlinecount=allpages&$select=BusinessPartner,BusinessPartnerName,IsMarkedForArchiving",
                }, service.Requests);
            }
        }

        [Fact]
        public void ASelectedColumnListAndTopGoIntoTheRequest()
        {
            using (var server = new StubServer(false))
            {
                var service = StartService(server);
                var provider = CreateProvider(server, "secret");

                using (var reader = provider.GetReader("SELECT TOP 2 BusinessPartnerName FROM A_BusinessPartner"))
                {
                    Assert.Equal(1, reader.FieldCount);
                    Assert.True(reader.Read());
                    Assert.Equal("Partner 1", reader.GetValue(0));
                    Assert.True(reader.Read());
                    Assert.False(reader.Read());
                }
                // An explicit column list needs no probe, so Single() holds only if exactly one
                // request was made. TOP 2 becomes $top=2, which is why the third Read returned
                // false.
                Assert.Equal("A_BusinessPartner?$top=2&$inlinecount=allpages&$select=BusinessPartnerName", service.Requests.Single());
            }
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheServiceAnswer()
        {
            using (var server = new StubServer(false))
            {
                StartService(server);
                var provider = CreateProvider(server, "wrong");

                // Assert.Throws demands exactly Exception, not a subclass. The message must carry
                // both the HTTP status text and the body the service answered with.
                var error = Assert.Throws<Exception>(() => provider.GetReader("SELECT * FROM A_BusinessPartner"));
                Assert.Contains("resulted in error Unauthorized", error.Message);
                Assert.Contains("Authentication failed.", error.Message);
            }
        }
    }
}
