using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using galvotor.Library.Identification.CorporateRating;
using galvotor.Library.SynchronizationObjects.Enums;
using Xunit;

namespace galvotor.Tests.Communication
{
    /// <summary>
    /// The corporate-rating download as ContractService.SynchronizeCRMatches calls it
    /// (CorporateRatingClient over the SignalRClient and MessageHandler), with no service
    /// listening: the call must end in an exception the caller can catch, not wait forever.
    /// </summary>
    public class CorporateRatingClientTests
    {
        [Fact]
        public void DownloadWithoutServiceThrows()
        {
            string url = "http://localhost:" + FreePort();

            using (CorporateRatingClient client = new CorporateRatingClient(url, "token"))
            {
                Task<Exception> call = Task.Run(() => Record.Exception(() => client.SynchronizeCompanyIdentificationSearchesDownload(
                    new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero), ScopeTypeEnum.ContractSpecific, Guid.NewGuid())));

                Assert.True(call.Wait(TimeSpan.FromSeconds(60)), "the call did not end");
                Assert.NotNull(call.Result);
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
