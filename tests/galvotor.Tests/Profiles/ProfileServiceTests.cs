/*
 * Runs disk, FTP, SFTP and SMTP transfer profiles through the schedule profile service of a
 * freshly selected account. For each kind the test gets a default profile, fills it in, and
 * validates it. Where the kind allows it, the test also tests it against its server. It then saves
 * the profile, loads it back through a second ProfileService over the same account, sends a temp
 * file with FileTransferHelper and reads back what arrived. The account must be selected before
 * ScheduleProfileService is read, and a manager must be registered before GetDefaultProfile is
 * asked for its type. A second test covers the disk profile's CreateDestinationFolder switch and
 * validation of settings with no registered manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.Interfaces;
using galvotor.Common.Profile.ProfileManagers;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Common.Profile.Tools;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.ServiceLayer.Interfaces.Profile;
using galvotor.Common.ServiceLayer.Profile;
using galvotor.Common.WCFClients;
using galvotor.Tests.Accounts;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Profiles
{
    /// <summary>
    /// Transfer profiles of a schedule as the offline schedule run uses them: kept by the
    /// account's schedule profile service in the account database, tested against the servers and
    /// used by FileTransferHelper to send the export files.
    /// </summary>
    [Collection("Portal")]
    public class ProfileServiceTests
    {
        /// <summary>
        /// Every test first asserts that the system service answers, so an unreachable service
        /// fails here rather than deep inside a profile call; xUnit supplies the fixture shared by
        /// the Portal collection.
        /// </summary>
        public ProfileServiceTests(PortalFixture portal)
        {
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        /// <summary>
        /// One transfer kind under test: its manager, how to fill in its settings object, whether
        /// the service should report it testable, and how to read a delivered file back by its
        /// name.
        /// </summary>
        class Kind
        {
            public IProfileManager Manager;
            /// <summary>
            /// Receives ProfileWrapper.ProfileObject untyped and casts it to the kind's settings
            /// class, so a manager that produced another type fails with an invalid cast here.
            /// </summary>
            public Action<object> Configure;
            /// <summary>
            /// Compared with CanTestProfile and used to decide whether TestProfile is called; only
            /// the disk kind sets it false.
            /// </summary>
            public bool CanTest;
            /// <summary>Reads what arrived under the name, after SendFiles.</summary>
            public Func<string, string> Delivered;
        }

        [Fact]
        public void DiskFtpSftpAndSmtpProfilesAreTestedSavedLoadedAndDeliverTheFilesSentThroughThem()
        {
            ProfileServers.UseContractKey();
            // A per-run folder (Guid in "N" form, 32 hex digits without dashes) keeps runs apart;
            // the finally block deletes it recursively.
            var diskFolder = Path.Combine(Path.GetTempPath(), "profile-disk-" + Guid.NewGuid().ToString("N"));
            // The sink outlives the whole loop and the finally block: the SMTP settings point at
            // it and the SMTP Delivered reads its Messages.
            using (var sink = new SmtpSink())
            {
                // Delivered for SMTP takes the last message that mentions the file name, so Last
                // throws if no mail carrying that name arrived.
                var kinds = new List<Kind>
                {
                    new Kind { Manager = new DiskTransferSettingsManager(null), CanTest = false,
                        Configure = o => ((DiskTransferSettings)o).DestinationFolder = diskFolder,
                        Delivered = name => File.ReadAllText(Path.Combine(diskFolder, name)) },
                    new Kind { Manager = new FTPTransferSettingsManager(null), CanTest = true,
                        Configure = o => Copy(ProfileServers.Ftp(), (FTPTransferSettings)o),
                        Delivered = ProfileServers.FtpDownload },
                    new Kind { Manager = new SFTPTransferSettingsManager(null), CanTest = true,
                        Configure = o => Copy(ProfileServers.Sftp(), (SFTPTransferSettings)o),
                        Delivered = ProfileServers.SftpDownload },
                    new Kind { Manager = new SMTPTransferSettingsManager(null), CanTest = true,
                        Configure = o => Copy(ProfileServers.Smtp(sink), (SMTPTransferSettings)o),
                        Delivered = name => sink.Messages.Last(m => m.Contains(name)) }
                };

                string accountPath;
                IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
                IAccountService accountService = AccountServices.Get<IAccountService>();
                try
                {
                    // SelectAccount has to succeed before ScheduleProfileService is used; the out
                    // accountPath from the log-on is passed straight in.
                    Assert.True(accountService.SelectAccount(AccountServices.AccountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                    // All four profiles share one context id, which is what lets the final check
                    // expect exactly 4 profiles for it.
                    var scheduleId = Guid.NewGuid().ToString();
                    IProfileService profiles = accountService.ScheduleProfileService;
                    kinds.ForEach(k => profiles.RegisterProfileManager(k.Manager));

                    foreach (var kind in kinds)
                    {
                        // Resolves through the manager registered above for this
                        // ProfileObjectType.
                        ProfileWrapper profile = profiles.GetDefaultProfile(scheduleId, kind.Manager.ProfileObjectType);
                        // The type's name ends up in the exported file, so the delivered content
                        // shows which kind carried it.
                        profile.DisplayName = kind.Manager.ProfileObjectType.Name;
                        kind.Configure(profile.ProfileObject);

                        Assert.True(profiles.Validate(scheduleId, profile.ProfileObject).IsValid);
                        Assert.Equal(kind.CanTest, profiles.CanTestProfile(scheduleId, kind.Manager.ProfileObjectType));
                        if (kind.CanTest)
                        {
                            var test = profiles.TestProfile(scheduleId, profile.ProfileObject);
                            Assert.True(test.IsSuccessful, test.GetErrorMessages().GetString("en"));
                        }
                        profiles.SaveProfile(profile);

                        // Another service over the same account database loads it back.
                        IProfileService reloaded = new ProfileService(new OfflineProfileProvider(accountService, ProfileContextTypeEnum.Schedule));
                        // Loading by ProfileId through a service built separately proves the
                        // profile reached the account database, not only the first service's
                        // memory.
                        ProfileWrapper loaded = reloaded.GetProfileById(profile.ProfileId);
                        Assert.Equal(scheduleId, loaded.ContextId);
                        Assert.IsType(kind.Manager.ProfileObjectType, loaded.ProfileObject);

                        var source = Path.GetTempFileName();
                        var name = "export-" + Guid.NewGuid().ToString("N") + ".csv";
                        // The file's second line is "1;" followed by the display name, and the
                        // assertion below searches the delivered text for exactly that line.
                        File.WriteAllText(source, "id;name\n1;" + profile.DisplayName);
                        // The loaded settings, not the edited ones, drive the transfer, so a field
                        // lost in storage would show up as a failed delivery.
                        var settings = (IFileTransferSettings)loaded.ProfileObject;
                        using (var transfer = new FileTransferHelper(settings))
                        {
                            // Each tuple pairs the local source path with the name the file gets
                            // at the destination, which is the name Delivered looks up.
                            transfer.SendFiles(new List<Tuple<string, string>> { Tuple.Create(source, name) }, settings);
                        }

                        // Decode unwraps the base64 attachment of a mail and leaves disk, FTP and
                        // SFTP content unchanged.
                        Assert.Contains("1;" + profile.DisplayName, Decode(kind.Delivered(name)));
                        File.Delete(source);
                    }

                    // Counted through yet another fresh service: four kinds saved under one
                    // context id give 4.
                    Assert.Equal(4, new ProfileService(new OfflineProfileProvider(accountService, ProfileContextTypeEnum.Schedule)).GetProfilesForContextId(scheduleId).Count());
                }
                finally
                {
                    accountService.Dispose();
                    // The Exists check covers a failure before the disk profile ever wrote into
                    // the folder.
                    if (Directory.Exists(diskFolder)) Directory.Delete(diskFolder, true);
                }
            }
        }

        [Fact]
        public void ADiskProfileKeepsItsCreateFolderSwitchThroughSaveAndLoad()
        {
            string accountPath;
            IAuthenticationService authentication = AccountServices.LogOnWithNewAccountPath(out accountPath);
            IAccountService accountService = AccountServices.Get<IAccountService>();
            try
            {
                Assert.True(accountService.SelectAccount(AccountServices.AccountId, accountPath, authentication, SessionModeEnum.Online, true, () => true, false));
                IProfileService profiles = accountService.ScheduleProfileService;
                profiles.RegisterProfileManager(new DiskTransferSettingsManager(null));
                // A new context id keeps this profile apart from anything else stored in the
                // account.
                ProfileWrapper profile = profiles.GetDefaultProfile(Guid.NewGuid().ToString(), typeof(DiskTransferSettings));
                profile.DisplayName = "disk";
                ((DiskTransferSettings)profile.ProfileObject).CreateDestinationFolder = false;
                profiles.SaveProfile(profile);

                ProfileWrapper loaded = new ProfileService(new OfflineProfileProvider(accountService, ProfileContextTypeEnum.Schedule)).GetProfileById(profile.ProfileId);
                // The value comes from a separate service reading storage, so false must have been
                // persisted rather than left as set in memory.
                Assert.False(((DiskTransferSettings)loaded.ProfileObject).CreateDestinationFolder);

                // No manager is registered for FTP settings: they are invalid, not an exception.
                Assert.False(profiles.Validate(Guid.NewGuid().ToString(), new FTPTransferSettings()).IsValid);
            }
            finally
            {
                accountService.Dispose();
            }
        }

        /// <summary>
        /// Copies every public writable property of T from one instance onto another by reflection;
        /// read-only properties are skipped and reference-typed values end up shared by both
        /// objects.
        /// </summary>
        static void Copy<T>(T from, T to)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                property.SetValue(to, property.GetValue(from));
            }
        }

        /// <summary>A mail carries the file as a base64 attachment; other files arrive as they were.</summary>
        static string Decode(string delivered)
        {
            // Matched case-insensitively, since header case varies between mail writers.
            const string marker = "content-disposition: attachment;";
            var start = delivered.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            // No attachment marker means the text did not come from a mail and is returned as it
            // is.
            if (start < 0)
            {
                return delivered;
            }

            // The line holding the marker is dropped, blank lines after it are skipped, then
            // non-empty lines are taken until a blank line or a boundary line starting with "--";
            // for "Content-Disposition: attachment; ...", "", L1, L2, "--b" the body is L1
            // followed by L2. A further header line after the marker would be taken into the body.
            var lines = delivered.Substring(start).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Skip(1)
                .SkipWhile(l => l.Length == 0).TakeWhile(l => l.Length > 0 && !l.StartsWith("--"));
            // The joined base64 body is turned into bytes and read as UTF-8 text.
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(string.Concat(lines)));
        }
    }
}
