using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Library.Language;
using galvotor.Library.Language.Helpers;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.OffSiteEnvironment;
using Xunit;

namespace galvotor.Tests.Language
{
    /// <summary>Texts of the tests; the packs the fixture saves translate Greeting and Farewell, not OnlyDefault.</summary>
    public class TestLanguageItems : LanguageItemsBase
    {
        [LanguageItem("Hello (default)")]
        public string Greeting { get; set; }

        [LanguageItem("Goodbye (default)")]
        public string Farewell { get; set; }

        [LanguageItem("Only the default")]
        public string OnlyDefault { get; set; }
    }

    /// <summary>Red has an "en" and an "nl" display name, Blue only its default text.</summary>
    public enum TestColourEnum
    {
        [LanguageDisplayName("Red (default)")]
        Red,
        [LanguageDisplayName("Blue (default)")]
        Blue
    }

    /// <summary>
    /// Saves an "en" and an "nl" pack with the test texts through LanguageManager.SaveLanguagePack
    /// into GalvotorFolders.LanguagesFolder, and puts the folder's files back as they were afterwards.
    /// </summary>
    public sealed class LanguagePackFixture : IDisposable
    {
        public const string Dutch = "nl";
        static readonly string[] Files = { "en.json", Dutch + ".json", "languages.json" };
        readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();
        readonly bool debugMode;

        public LanguagePackFixture()
        {
            foreach (var name in Files)
            {
                var path = Path.Combine(GalvotorFolders.LanguagesFolder.FullName, name);
                saved[name] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            debugMode = PostProcessor.DebugMode;
            PostProcessor.DebugMode = false;

            string items = typeof(TestLanguageItems).FullName, colours = typeof(TestColourEnum).FullName;
            LanguageManager.SaveLanguagePack("en", Pack("en",
                Item(items, "Greeting", LanguageAttributeTypeEnum.LanguageItem, "Hello"),
                Item(items, "Farewell", LanguageAttributeTypeEnum.LanguageItem, "Goodbye"),
                Item(colours, "Red", LanguageAttributeTypeEnum.DisplayName, "Red")));
            LanguageManager.SaveLanguagePack(Dutch, Pack(Dutch,
                Item(items, "Greeting", LanguageAttributeTypeEnum.LanguageItem, "Hallo"),
                Item(colours, "Red", LanguageAttributeTypeEnum.DisplayName, "Rood")));
        }

        static LanguagePack Pack(string code, params TranslationItem[] items)
        {
            return new LanguagePack { LanguageCode = code, LanguageDescription = code, TranslationItems = items.ToList() };
        }

        public static TranslationItem Item(string type, string member, LanguageAttributeTypeEnum kind, string text)
        {
            return new TranslationItem
            {
                MemberClassName = type,
                MemberName = member,
                MemberAttribute = new List<MemberAttribute> { new MemberAttribute { LanguageAttributeType = kind, MemberText = text } }
            };
        }

        public void Dispose()
        {
            foreach (var entry in saved)
            {
                var path = Path.Combine(GalvotorFolders.LanguagesFolder.FullName, entry.Key);
                if (entry.Value == null) File.Delete(path); else File.WriteAllBytes(path, entry.Value);
            }
            LanguageManager.SaveLanguagePack("en", null);
            LanguageManager.SaveLanguagePack(Dutch, null);
            PostProcessor.DebugMode = debugMode;
        }
    }

    /// <summary>The language tests share the static pack cache and the pack files, so they run one after another.</summary>
    [CollectionDefinition("Language packs")]
    public class LanguagePackCollection : ICollectionFixture<LanguagePackFixture>
    {
    }
}
