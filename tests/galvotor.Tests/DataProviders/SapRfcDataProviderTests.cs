using System;
using System.Data;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.SapRfc;
using SAP.Middleware.Connector;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// The SAP RFC provider turns a SELECT into an RFC_READ_TABLE call: the query is checked before
    /// the system is called, and the call goes through the connector (no SAP system here).
    /// </summary>
    // The SAP connector keeps process-wide state: the classes that reach it run one after the other.
    [Collection("SAP RFC")]
    public class SapRfcDataProviderTests
    {
        private static IDataProvider CreateProvider()
        {
            var builder = new SapRfcConnectionStringBuilder();
            builder.SetSapRfcConnectionObject(new SapRfcConnectionObject { NAME = "PRD", ASHOST = "localhost", SYSNR = "99", CLIENT = "100", USER = "RFCUSER", PASSWD = "x" });
            var provider = (IDataProvider)Activator.CreateInstance(typeof(SapRfcDataProvider));
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = builder.ConnectionString;
            return provider;
        }

        [Fact]
        public void AnAliasThatNamesAnotherSelectedFieldOrAnUnreadableQueryIsRefused()
        {
            var provider = CreateProvider();

            Assert.Throws<SyntaxErrorException>(() => provider.GetReader("SELECT MATNR, WERKS AS MATNR FROM MARC"));
            Assert.Throws<SyntaxErrorException>(() => provider.GetReader("SELECT MATNR FROM"));
        }

        [Fact]
        public void AFailedReadReleasesTheDestinationForTheNextCall()
        {
            var provider = CreateProvider();

            using (var reader = provider.GetReader("SELECT MATNR AS Material, WERKS FROM MARC WHERE WERKS = '1000'"))
            {
                Assert.Throws<RfcCommunicationException>(() => reader.Read());
            }

            // the connector holds one destination configuration at a time: the read's is released
            Assert.IsType<RfcCommunicationException>(provider.TestConnection().Exception);
        }
    }
}
