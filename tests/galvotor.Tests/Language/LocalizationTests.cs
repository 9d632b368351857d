/*
 * Checks text lookup against the packs that LanguagePackFixture saved: "nl" translates Greeting
 * and Red, while "en" translates Greeting, Farewell and Red. A text missing in the asked language
 * comes from English, and failing that from the attribute's default text. The tests share the
 * fixture's files and the static pack cache through their collection.
 */
using System.IO;
using System.Linq;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.OffSiteEnvironment;
using Xunit;

namespace galvotor.Tests.Language
{
    [Collection("Language packs")]
    public class LocalizationTests
    {
        const string Dutch = LanguagePackFixture.Dutch;

        [Fact]
        public void LanguageItemsComeFromThePackThenEnglishThenTheDefaultText()
        {
            var dutch = LanguageManager.Language<TestLanguageItems>(Dutch);

            Assert.Equal(Dutch, dutch.LanguageCode);
            Assert.Equal("Hallo", dutch.Greeting);
            // Farewell is not in the "nl" pack, so the English text is used.
            Assert.Equal("Goodbye", dutch.Farewell);
            // OnlyDefault is in neither pack, so the attribute's default text is used.
            Assert.Equal("Only the default", dutch.OnlyDefault);
            Assert.Equal("Hello", LanguageManager.Language<TestLanguageItems>("en").Greeting);
        }

        [Fact]
        public void LocalizedStringOfTReturnsTheTextOfTheAskedLanguage()
        {
            // The selector is resolved only when GetString is called, for the language passed
            // then.
            Assert.Equal("Hallo", new LocalizedString<TestLanguageItems>(x => x.Greeting).GetString(Dutch));
            Assert.Equal("Goodbye", new LocalizedString<TestLanguageItems>(x => x.Farewell).GetString(Dutch));
            Assert.Equal("Only the default", new LocalizedString<TestLanguageItems>(x => x.OnlyDefault).GetString(Dutch));
            Assert.Equal("Hello", LanguageManager.GetTranslatedItem<TestLanguageItems>(x => x.Greeting, "en"));
        }

        [Fact]
        public void DisplayNamesFallBackTheSameWay()
        {
            Assert.Equal("Rood", LanguageManager.GetDisplayName(TestColourEnum.Red).GetString(Dutch));
            // "xx" has no pack, so the English display name is used.
            Assert.Equal("Red", LanguageManager.GetDisplayName(TestColourEnum.Red).GetString("xx"));
            // Blue has no translation in any pack, so its default display name is used.
            Assert.Equal("Blue (default)", LanguageManager.GetDisplayName(TestColourEnum.Blue).GetString(Dutch));
        }

        [Fact]
        public void ASavedPackIsAJsonFileInTheLanguagesFolderAndReplacesTheCachedOne()
        {
            Assert.True(File.Exists(Path.Combine(GalvotorFolders.LanguagesFolder.FullName, Dutch + ".json")));

            var pack = LanguageManager.GetLanguagePack(Dutch);
            Assert.Contains(pack.TranslationItems, i => i.MemberName == "Greeting");
            var farewell = LanguagePackFixture.Item(typeof(TestLanguageItems).FullName, "Farewell", LanguageAttributeTypeEnum.LanguageItem, "Dag");
            pack.TranslationItems.Add(farewell);
            // Saving replaces the cached pack, so the next lookup sees "Dag" without reloading.
            LanguageManager.SaveLanguagePack(Dutch, pack);
            try
            {
                Assert.Equal("Dag", LanguageManager.Language<TestLanguageItems>(Dutch).Farewell);
            }
            finally
            {
                // Saving the pack without Farewell restores the fixture's state for the other
                // tests; the final assertion shows the cache follows that save too.
                pack.TranslationItems.Remove(farewell);
                LanguageManager.SaveLanguagePack(Dutch, pack);
            }
            Assert.Equal("Goodbye", LanguageManager.Language<TestLanguageItems>(Dutch).Farewell);
        }

        [Fact]
        public void TheLanguageListIsKeptInLanguagesJson()
        {
            LanguageManager.UpdateLocalLanguageListFile(new[] { new Library.Language.Objects.Language { LanguageCode = Dutch, LanguageDescription = "Nederlands" } }.ToList());
            // A second update for the same code replaces the description, and Single shows the
            // list keeps one "nl" entry.
            LanguageManager.UpdateLocalLanguageListFile(new[] { new Library.Language.Objects.Language { LanguageCode = Dutch, LanguageDescription = "Dutch" } }.ToList());

            Assert.True(File.Exists(Path.Combine(GalvotorFolders.LanguagesFolder.FullName, "languages.json")));
            var dutch = LanguageManager.GetAvailableLanguagesFromStorage().Single(l => l.LanguageCode == Dutch);
            Assert.Equal("Dutch", dutch.LanguageDescription);
        }
    }
}
