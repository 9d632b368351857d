/*
 * Calls the transfer profile managers directly. Each manager is built with a null argument. Disk
 * profiles, and a profile of the wrong type, go through Validate. FTP, SMTP and Azure Blob
 * profiles go through TestProfile, against the servers and key that the ProfileServers helpers
 * provide. Every text is read with GetString("en"), so each expected string is the English one.
 * Failures are checked as results with IsValid or IsSuccessful false, since none of these calls is
 * wrapped in an exception assertion.
 */
using System;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.ProfileManagers;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.Encryption;
using galvotor.Library.Language;
using Xunit;

namespace galvotor.Tests.Profiles
{
    /// <summary>
    /// The rules of the transfer profile managers that the profile service relies on: path
    /// checks of disk profiles, test results instead of exceptions, the test mail's defaults.
    /// </summary>
    public class TransferProfileManagerTests
    {
        [Fact]
        public void ADiskProfileNeedsAnExistingFolderUnlessItMayCreateItAndAPath()
        {
            var manager = new DiskTransferSettingsManager(null);
            // A folder name made from a new GUID under the temp path, so it should not exist when
            // the test starts.
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            // With CreateDestinationFolder left at its default, the missing folder passes. The
            // next check turns it off to get the path error.
            Assert.True(manager.Validate(new DiskTransferSettings { DestinationFolder = missing }).IsValid);

            var noFolder = manager.Validate(new DiskTransferSettings { DestinationFolder = missing, CreateDestinationFolder = false });
            Assert.False(noFolder.IsValid);
            var message = Assert.Single(noFolder.ProfileValidationMessages);
            Assert.Equal("Path does not exist", message.ValidationMessage.GetString("en"));
            // Property names the profile member the message belongs to, not just the text of the
            // message.
            Assert.Equal("DestinationFolder", message.Property.Name);

            // A path of only a space counts as empty, and it yields that one message alone, not
            // the missing-path message as well.
            var empty = manager.Validate(new DiskTransferSettings { DestinationFolder = " " });
            Assert.Equal("Path can not be empty", Assert.Single(empty.ProfileValidationMessages).ValidationMessage.GetString("en"));

            var wrongType = manager.Validate(new SMTPTransferSettings());
            Assert.False(wrongType.IsValid);
        }

        [Fact]
        public void AProfileOfAnotherTypeIsRefusedWithAMessageNamingTheExpectedType()
        {
            // The disk manager's type check must refuse an SMTP profile. The test only requires
            // the English display name of DiskTransferSettings inside the message, so it does not
            // pin the full wording.
            var result = new DiskTransferSettingsManager(null).Validate(new SMTPTransferSettings());

            string text = Assert.Single(result.ProfileValidationMessages).ValidationMessage.GetString("en");
            Assert.Contains(LanguageManager.GetDisplayName(typeof(DiskTransferSettings)).GetString("en"), text);
        }

        [Fact]
        public void AnFtpTestWithAWrongPasswordReportsTheServersErrorInsteadOfThrowing()
        {
            // The FTP test server is given a wrong password. The failure comes back in the result,
            // with no information entries and a non-empty error text.
            var result = new FTPTransferSettingsManager(null).TestProfile(ProfileServers.Ftp("wrong password"));

            Assert.False(result.IsSuccessful);
            Assert.Empty(result.InformationList);
            Assert.NotEmpty(result.GetErrorMessages().GetString("en"));
        }

        [Fact]
        public void TheSmtpTestMailGetsTheDefaultSubjectWithoutChangingTheProfile()
        {
            using (var sink = new SmtpSink())
            {
                var settings = ProfileServers.Smtp(sink);
                // Subject is cleared so that the manager has to supply its default subject for the
                // test mail.
                settings.Subject = null;

                var result = new SMTPTransferSettingsManager(null).TestProfile(settings);

                Assert.True(result.IsSuccessful, result.GetErrorMessages().GetString("en"));
                Assert.Equal("Test mail has been sent", result.GetInformationMessages().GetString("en"));
                // The sink captured exactly one message, and its raw text carries the default
                // subject header.
                Assert.Contains("Subject: Test mail subject", Assert.Single(sink.Messages));
                // The default is used only for the mail that was sent; the profile object still
                // has a null Subject afterwards.
                Assert.Null(settings.Subject);
            }
        }

        [Fact]
        public void AnAzureProfileWithAnInvalidConnectionStringFailsItsTest()
        {
            // This runs before the settings are built, because they wrap their connection string
            // in a ContractEncryptedString.
            ProfileServers.UseContractKey();
            var settings = new AzureBlobTransferSettings { ContainerName = "exports", ConnectionString = new ContractEncryptedString("no connection string") };

            var result = new AzureBlobTransferSettingsManager(null).TestProfile(settings);

            Assert.False(result.IsSuccessful);
            // The expected English error is the identifier
            // TransferSettingsManagerInvalidConnectionString itself, not a sentence.
            Assert.Equal("TransferSettingsManagerInvalidConnectionString", result.GetErrorMessages().GetString("en"));
        }
    }
}
