/*
 * Checks LanguageClient.SynchLanguageItemsForLanguage against the shared portal. The German texts
 * must come back with the newest timestamp among the store's German texts and in the portal's
 * order, with a deleted entry included. An unknown language code must raise the portal's message.
 */
using System;
using System.Linq;
using galvotor.Library.Language.Objects;
using galvotor.Library.WCFClients;
using Xunit;

namespace galvotor.Tests.Portal
{
    [Collection("Portal")]
    public class LanguageTextsTests
    {
        readonly PortalFixture portal;

        public LanguageTextsTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        [Fact]
        public void TheTextsOfALanguageComeFromThePortal()
        {
            var result = new LanguageClient().SynchLanguageItemsForLanguage("de", null);

            Assert.True(result.IsSuccessful);
            // The last timestamp is the maximum over the store's German texts, not over the texts
            // returned.
            Assert.Equal(portal.Store.State.Texts.Where(t => t.LanguageCode == "de").Max(t => t.ServerTimeStamp), result.LastServerTimeStamp);
            Assert.Equal(3, result.Result.Count);
            Assert.Equal("ProxySettingsUserName", result.Result[0].MemberName);
            var text = Assert.Single(result.Result[0].MemberAttribute);
            Assert.Equal(LanguageAttributeTypeEnum.LanguageItem, text.LanguageAttributeType);
            Assert.Equal("Benutzername", text.MemberText);
            // The third item is returned flagged as deleted instead of being left out, so that a
            // receiver can remove it.
            Assert.True(result.Result[2].IsDeleted);
        }

        [Fact]
        public void AnUnknownLanguageRaisesThePortalsError()
        {
            var error = Assert.Throws<Exception>(() => new LanguageClient().SynchLanguageItemsForLanguage("xx", null));
            Assert.Equal("Unknown language xx", error.Message);
        }
    }
}
