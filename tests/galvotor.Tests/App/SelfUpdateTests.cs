/*
 * Runs `App.exe update` in its own process against the shared portal. The first test leaves the
 * portal at the program's version and checks that the folder, the version file and the download
 * counts stay the same. The second test adds a build one change set newer for the program's
 * product. It waits for the launcher to unpack that build's files over the program folder, and
 * then removes the build again under the store's lock.
 */
using System;
using System.IO;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.App
{
    /// <summary>
    /// `App.exe update`: the program compares its folder with the portal's latest version of the
    /// program and, when the portal has a newer one, downloads it and has the command launcher
    /// unpack it over the folder once the program has ended.
    /// </summary>
    [Collection("App")]
    public class SelfUpdateTests
    {
        readonly PortalFixture portal;

        public SelfUpdateTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// The version.json content the portal delivers, with the product name and the change set
        /// the program compares against its own.
        /// </summary>
        static string VersionFileOf(long changeSet)
        {
            return "{\"ProductName\":\"" + PortalSeed.ProgramProductName + "\",\"SolutionChangeSet\":" + changeSet + "}";
        }

        [Fact]
        public void WithTheSameVersionOnThePortalTheUpdateChangesNothing()
        {
            using (var app = new AppProcess(portal))
            {
                // This snapshot and the download count show below whether anything was fetched or
                // rewritten.
                string versionFile = Path.Combine(app.Folder.FullName, VersionFile.GetVersionFileName);
                string version = File.ReadAllText(versionFile);
                // Download counts from both services are added together; after the update the sum
                // must not have grown.
                int downloads = portal.Downloads("ISystemService") + portal.Downloads("IDownloadService");

                Assert.Equal(0, app.Start("update"));

                Assert.Equal(version, File.ReadAllText(versionFile));
                Assert.Equal(PortalSeed.ContractVersion, VersionFile.GetVersionInfoFromDirectory(app.Folder).SolutionChangeSet);
                // No update package is left in the folder, and no "docs" folder appears, because
                // that folder only comes with the newer build.
                Assert.False(File.Exists(Path.Combine(app.Folder.FullName, GalvotorFolders.UpdateFileName)));
                Assert.False(Directory.Exists(Path.Combine(app.Folder.FullName, "docs")));
                Assert.Equal(downloads, portal.Downloads("ISystemService") + portal.Downloads("IDownloadService"));
            }
        }

        [Fact]
        public void ANewerVersionOnThePortalIsDownloadedAndUnpackedOverTheProgramsFolderByTheCommandLauncher()
        {
            // Version ContractVersion + 1 is newer than the installed program. The build's
            // version.json reports the same number, which is what the wait below checks for.
            var build = new BuildRecord
            {
                Id = Guid.NewGuid(),
                Version = PortalSeed.ContractVersion + 1,
                ServerTimeStamp = portal.Store.Stamp(),
                Files =
                {
                    PortalSeed.File(portal.Store, Guid.NewGuid().ToString(), "version.json", "", VersionFileOf(PortalSeed.ContractVersion + 1)),
                    PortalSeed.File(portal.Store, Guid.NewGuid().ToString(), "readme.txt", "docs", "Version 2 of the program.\n")
                }
            };
            var builds = portal.Store.State.Product(PortalSeed.ProgramProductName).Builds;
            // The shared build list is changed only under the store's lock, both here and at the
            // removal.
            lock (portal.Store)
            {
                builds.Add(build);
            }
            // The build is removed even when the test fails, so the other tests see the program's
            // version as current again.
            try
            {
                using (var app = new AppProcess(portal))
                {
                    string readme = Path.Combine(app.Folder.FullName, "docs", "readme.txt");

                    // The program ends itself once the launcher is started.
                    Assert.NotEqual(0, app.Start("update"));

                    // The launcher works after the program has ended, so the test waits until the
                    // new readme and the new change set are both present.
                    Assert.True(AppCollection.PumpUntil(() => File.Exists(readme)
                        && VersionFile.GetVersionInfoFromDirectory(app.Folder).SolutionChangeSet == PortalSeed.ContractVersion + 1));
                    Assert.Equal("Version 2 of the program.\n", File.ReadAllText(readme));
                    // The package the launcher unpacked is deleted from the starter's temporary
                    // folder, and no copy is left in the program folder.
                    Assert.True(AppCollection.PumpUntil(() => !File.Exists(Path.Combine(GalvotorFolders.UpdateStarterTempFolder.FullName, GalvotorFolders.UpdateFileName))));
                    Assert.False(File.Exists(Path.Combine(app.Folder.FullName, GalvotorFolders.UpdateFileName)));
                }
            }
            finally
            {
                lock (portal.Store)
                {
                    builds.Remove(build);
                }
            }
        }
    }
}
