/*
 * Checks that SystemClient.IsServiceOnline gives false for a port nothing listens on, and true for
 * the default client, whose settings the fixture points at the running portal.
 */
using galvotor.Common.WCFClients;
using Xunit;

namespace galvotor.Tests.Portal
{
    [Collection("Portal")]
    public class PortalProbeTests
    {
        readonly PortalFixture portal;

        public PortalProbeTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        [Fact]
        public void TheProbeIsFalseWhenNothingListensAndTrueWhileThePortalRuns()
        {
            Assert.False(new SystemClient(false, portal.Host, PortalFixture.FreePort(), "HTTP").IsServiceOnline(true));
            Assert.True(new SystemClient().IsServiceOnline(true));
        }
    }
}
