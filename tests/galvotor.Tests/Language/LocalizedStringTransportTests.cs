/*
 * Checks that localized strings keep their meaning when turned into text by Serializer and read
 * back. Covered are plain text, format and join expressions, keyed language items and method
 * display names. Each value goes through RoundTrip and is then read in the Dutch pack or in
 * English, so the serialized text carries keys rather than translated words. The last test covers
 * null in both directions and text that cannot be read.
 */
using System;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Serialization;
using Xunit;

namespace galvotor.Tests.Language
{
    /// <summary>
    /// Tests in the "Language packs" collection share that collection's setup, and xUnit never runs
    /// them in parallel with one another.
    /// </summary>
    [Collection("Language packs")]
    public class LocalizedStringTransportTests
    {
        const string Dutch = LanguagePackFixture.Dutch;

        /// <summary>
        /// The second serialization must equal the first, so a value that reads back as something
        /// with a different text form fails here, before any test looks at its displayed string.
        /// </summary>
        static ILocalizedString RoundTrip(ILocalizedString value)
        {
            var text = Serializer.Serialize(value);
            var back = Serializer.Deserialize(text);
            Assert.Equal(text, Serializer.Serialize(back));
            return back;
        }

        [Fact]
        public void PlainTextWithQuotesBackslashesBracketsAndCommasReadsBack()
        {
            const string text = "Say \"hi\", then (maybe) C:\\temp\\ ";

            // Plain text becomes one quoted literal in which quotes and backslashes get a
            // backslash in front, while brackets and commas stay as they are inside the quotes.
            Assert.Equal("\"Say \\\"hi\\\", then (maybe) C:\\\\temp\\\\ \"", Serializer.Serialize(new LocalizedString(text)));
            Assert.Equal(text, RoundTrip(new LocalizedString(text)).GetString(Dutch));
        }

        [Fact]
        public void FormatAndJoinReadBackWithTheirArguments()
        {
            var formatted = LocalizedString.Format("{0} of {1}", "3", "5");
            // A format call is written as format( with its quoted pattern and its quoted
            // arguments, separated by commas with no spaces.
            Assert.Equal("format(\"{0} of {1}\",\"3\",\"5\")", Serializer.Serialize(formatted));
            Assert.Equal("3 of 5", RoundTrip(formatted).GetString(Dutch));

            // The inner argument "b, c" contains the join separator and sits inside brackets, so
            // the expected "a, [b, c]" shows it came back as one argument.
            var nested = LocalizedString.Join(", ", new LocalizedString("a"), LocalizedString.Format("[{0}]", "b, c"));
            Assert.Equal("a, [b, c]", RoundTrip(nested).GetString(Dutch));
        }

        [Fact]
        public void KeyedStringsTravelAsTheirKeyAndAreTranslatedOnTheOtherSide()
        {
            var greeting = new LocalizedString<TestLanguageItems>(x => x.Greeting);
            // A keyed string travels as the full type name, the member name and .0, without
            // quotes, so the reading side looks it up in its own language pack.
            Assert.Equal(typeof(TestLanguageItems).FullName + ".Greeting.0", Serializer.Serialize(greeting));
            Assert.Equal("Hallo", RoundTrip(greeting).GetString(Dutch));

            var message = LocalizedString.Format("{0}: {1}", LanguageManager.GetDisplayName(TestColourEnum.Red), greeting);
            // The same deserialized message gives Dutch or English only according to the language
            // asked for, with the enum display name and the keyed greeting both translated.
            Assert.Equal("Rood: Hallo", RoundTrip(message).GetString(Dutch));
            Assert.Equal("Red: Hello", RoundTrip(message).GetString("en"));
        }

        [Fact]
        public void AMethodKeyWithBracketsReadsBack()
        {
            var method = typeof(LocalizedStringTransportTests).GetMethod(nameof(AMethodKeyWithBracketsReadsBack));
            var name = LanguageManager.GetDisplayName(method);
            // A method key carries the method name with () and ends in .1, and it still reads back
            // although it contains brackets.
            Assert.Equal(typeof(LocalizedStringTransportTests).FullName + ".AMethodKeyWithBracketsReadsBack().1", Serializer.Serialize(name));

            // Without a translation the member name itself is shown.
            Assert.Equal("AMethodKeyWithBracketsReadsBack() x", RoundTrip(LocalizedString.Join(" ", name, "x")).GetString("en"));
        }

        [Fact]
        public void NullStaysNullAndBrokenTextIsRejected()
        {
            Assert.Null(Serializer.Serialize(null));
            Assert.Null(Serializer.Deserialize(null));
            // Text that calls a function the reader does not know throws instead of giving a
            // value, and any exception type passes.
            Assert.ThrowsAny<Exception>(() => Serializer.Deserialize("unknown(\"a\")"));
        }
    }
}
