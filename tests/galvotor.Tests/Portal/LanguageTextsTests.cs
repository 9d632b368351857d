using System;
using galvotor.Library.Language.Objects;
using galvotor.Library.WCFClients;
using Xunit;

namespace galvotor.Tests.Portal
{
    [Collection("Portal")]
    public class LanguageTextsTests
    {
        public LanguageTextsTests(PortalFixture portal)
        {
        }

        [Fact]
        public void TheTextsOfALanguageComeFromThePortal()
        {
            var result = new LanguageClient().SynchLanguageItemsForLanguage("de", null);

            Assert.True(result.IsSuccessful);
            Assert.Equal(PortalData.TextsChangedOn, result.LastServerTimeStamp);
            Assert.Equal(2, result.Result.Count);
            Assert.Equal("FrmGalvotorProxyTitle", result.Result[0].MemberName);
            var text = Assert.Single(result.Result[0].MemberAttribute);
            Assert.Equal(LanguageAttributeTypeEnum.LanguageItem, text.LanguageAttributeType);
            Assert.Equal("Proxy-Einstellungen", text.MemberText);
            Assert.True(result.Result[1].IsDeleted);
        }

        [Fact]
        public void AnUnknownLanguageRaisesThePortalsError()
        {
            var error = Assert.Throws<Exception>(() => new LanguageClient().SynchLanguageItemsForLanguage("xx", null));
            Assert.Equal("Unknown language xx", error.Message);
        }
    }
}
