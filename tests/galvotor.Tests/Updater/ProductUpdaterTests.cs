/*
 * Tests ProductUpdater against the portal server of PortalFixture. A starter folder at version 1
 * is updated while the portal offers version 2, and the archive is then unpacked by the same
 * commands the launcher runs. Further cases leave the folder untouched when versions match, skip
 * the update when the portal port is unreachable, and fail with the portal's message for an
 * unknown product. Plugin products are checked too: they are installed into versioned folders
 * under the local root, and the tests show which products count as needing an update. Downloads
 * are read from the fixture's per-service counters, so tests compare counts before and after
 * rather than absolute values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.CommandRelayer.Objects;
using galvotor.Common.Objects.Account;
using galvotor.Common.WCFClients;
using galvotor.Library.FileHandlers;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.ProductUpdater;
using galvotor.Library.WcfClientManager;
using galvotor.Library.WebEnvironment;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Updater
{
    /// <summary>
    /// The self-update against the portal stand-in: ProductUpdater packs what the portal's newer
    /// version holds into the update archive of the starter folder, and the command launcher's
    /// commands (as UpdaterAndStarter.UpdateSelf writes them) unpack it over the folder.
    /// </summary>
    [Collection("Portal")]
    public class ProductUpdaterTests
    {
        /// <summary>
        /// Server and store shared across the Portal collection; builds a test adds to the store
        /// must be removed again so other tests see the seeded state.
        /// </summary>
        readonly PortalFixture portal;

        public ProductUpdaterTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// Version file JSON for the program's product; the update test reads SolutionChangeSet
        /// back after unpacking to see which version the folder holds.
        /// </summary>
        static string VersionFileOf(long changeSet)
        {
            return "{\"ProductName\":\"" + PortalSeed.ProgramProductName + "\",\"SolutionChangeSet\":" + changeSet + "}";
        }

        /// <summary>A starter folder at the seeded version 1 of the program.</summary>
        static DirectoryInfo StarterFolder()
        {
            // A random name under the temp folder keeps each test's folder apart from the others.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "updater_" + Path.GetRandomFileName()));
            File.WriteAllText(Path.Combine(folder.FullName, VersionFile.GetVersionFileName), VersionFileOf(PortalSeed.ContractVersion));
            Directory.CreateDirectory(Path.Combine(folder.FullName, "docs"));
            File.WriteAllText(Path.Combine(folder.FullName, "docs", "readme.txt"), "The program as the demo portal delivers it.\n");
            // Not among the portal's files, so it shows whether unpacking leaves local files in
            // place.
            File.WriteAllText(Path.Combine(folder.FullName, "settings.txt"), "local");
            return folder;
        }

        /// <summary>
        /// Sum of the calls the portal counts on its system and download services; tests only
        /// compare it before and after an update.
        /// </summary>
        int Downloads()
        {
            return portal.Downloads("ISystemService") + portal.Downloads("IDownloadService");
        }

        /// <summary>Runs the action while the portal offers version 2 of the program.</summary>
        void WithVersion2OnThePortal(Action action)
        {
            // Version ContractVersion + 1 with three files: a new version file, a changed
            // docs/readme.txt and a new lib/tool.txt, each put into the store by PortalSeed.File.
            var build = new BuildRecord
            {
                Id = Guid.NewGuid(),
                Version = PortalSeed.ContractVersion + 1,
                ServerTimeStamp = portal.Store.Stamp(),
                Files =
                {
                    PortalSeed.File(portal.Store, Guid.NewGuid().ToString(), "version.json", "", VersionFileOf(PortalSeed.ContractVersion + 1)),
                    PortalSeed.File(portal.Store, Guid.NewGuid().ToString(), "readme.txt", "docs", "Version 2 of the program.\n"),
                    PortalSeed.File(portal.Store, Guid.NewGuid().ToString(), "tool.txt", "lib", "A new file of version 2.\n"),
                }
            };
            var builds = portal.Store.State.Product(PortalSeed.ProgramProductName).Builds;
            // Adding and removing take a lock on the store, and removal sits in finally so a
            // failing action doesn't leave version 2 offered to other tests.
            lock (portal.Store)
            {
                builds.Add(build);
            }
            try
            {
                action();
            }
            finally
            {
                lock (portal.Store)
                {
                    builds.Remove(build);
                }
            }
        }

        [Fact]
        public void ANewerVersionIsDownloadedIntoTheUpdateArchiveWhichTheLauncherUnpacksOverTheFolder()
        {
            DirectoryInfo folder = StarterFolder();
            // Checks that the portal answers first, so a failure here points at the server rather
            // than the updater.
            Assert.True(new SystemClient().IsServiceOnline(true));
            // Taken after the online check, so the check's own call is not part of the three
            // counted below.
            int downloads = Downloads();

            WithVersion2OnThePortal(() => ProductUpdater.UpdateProductMandatoryBasedOnDirectory(folder, null, null, true));

            string archive = Path.Combine(folder.FullName, GalvotorFolders.UpdateFileName);
            Assert.True(File.Exists(archive));
            // Only the archive named by GalvotorFolders.UpdateFileName is written; no file named
            // Update.dbp may appear in the folder.
            Assert.False(File.Exists(Path.Combine(folder.FullName, "Update.dbp")));
            Assert.Equal(downloads + 3, Downloads());

            // The commands UpdateSelf hands to the command launcher, after the process has ended.
            var commands = new CommandListHolder();
            // First command unpacks the archive over the folder; the second deletes the archive,
            // whose path for DeleteFile goes in DestinationFolder.
            commands.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.ExtractZipFileToDirectory, Archive = archive, DestinationFolder = folder.FullName });
            commands.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.DeleteFile, DestinationFolder = archive });
            string commandFile = Path.Combine(Path.GetTempPath(), "update.commands." + Path.GetRandomFileName() + ".xml");
            CommandManager.SaveCommandsToFile(commands, commandFile);

            // After running, the asserts show the version file and both portal files replaced or
            // added, the archive removed and the command file itself deleted.
            CommandManager.ExecuteCommands(commandFile, Path.GetTempPath());

            Assert.Equal(PortalSeed.ContractVersion + 1, VersionFile.GetVersionInfoFromDirectory(folder).SolutionChangeSet);
            Assert.Equal("Version 2 of the program.\n", File.ReadAllText(Path.Combine(folder.FullName, "docs", "readme.txt")));
            Assert.Equal("A new file of version 2.\n", File.ReadAllText(Path.Combine(folder.FullName, "lib", "tool.txt")));
            // settings.txt keeps its local content, so unpacking overwrites and adds files but
            // does not clear the folder.
            Assert.Equal("local", File.ReadAllText(Path.Combine(folder.FullName, "settings.txt")));
            Assert.False(File.Exists(archive));
            Assert.False(File.Exists(commandFile));
        }

        [Fact]
        public void WithTheSameVersionOnThePortalNothingChanges()
        {
            DirectoryInfo folder = StarterFolder();
            // Snapshot of every file's full path and content, compared afterwards to show nothing
            // was written, changed or added.
            string[] before = folder.GetFiles("*", SearchOption.AllDirectories).Select(f => f.FullName + "=" + File.ReadAllText(f.FullName)).ToArray();
            int downloads = Downloads();

            ProductUpdater.UpdateProductMandatoryBasedOnDirectory(folder, null, null, true);

            Assert.Equal(before, folder.GetFiles("*", SearchOption.AllDirectories).Select(f => f.FullName + "=" + File.ReadAllText(f.FullName)).ToArray());
            Assert.Equal(downloads, Downloads());
        }

        [Fact]
        public void WithThePortalUnreachableTheUpdateIsSkipped()
        {
            DirectoryInfo folder = StarterFolder();
            // Points the portal port at a free one where nothing listens. ClearCache makes clients
            // be built again with that port, and both are restored in finally so later tests reach
            // the portal.
            string port = GalvotorPortalSettings.PortalApiPort;
            GalvotorPortalSettings.PortalApiPort = PortalFixture.FreePort();
            ProxyManager.ClearCache();
            try
            {
                ProductUpdater.UpdateProductMandatoryBasedOnDirectory(folder, null, null, true);
            }
            finally
            {
                GalvotorPortalSettings.PortalApiPort = port;
                ProxyManager.ClearCache();
            }

            // No archive and the version still at ContractVersion, and the call above raised no
            // exception: the unreachable portal just ends the update.
            Assert.False(File.Exists(Path.Combine(folder.FullName, GalvotorFolders.UpdateFileName)));
            Assert.Equal(PortalSeed.ContractVersion, VersionFile.GetVersionInfoFromDirectory(folder).SolutionChangeSet);
        }

        [Fact]
        public void AFolderOfAProductThePortalDoesNotKnowFailsTheUpdateWithThePortalsError()
        {
            DirectoryInfo folder = StarterFolder();
            // Overwrites the version file with a product name the portal store doesn't hold.
            File.WriteAllText(Path.Combine(folder.FullName, VersionFile.GetVersionFileName), "{\"ProductName\":\"NoSuchProduct\",\"SolutionChangeSet\":1}");

            // Assert.Throws demands exactly Exception, not a derived type, and the message must be
            // the portal's text for the product.
            var error = Assert.Throws<Exception>(() => ProductUpdater.UpdateProductMandatoryBasedOnDirectory(folder, null, null, true));

            Assert.Equal("Unknown product NoSuchProduct", error.Message);
        }

        [Fact]
        public void WithoutACurrentAccountFolderAMissingFileIsDownloadedAndInstalled()
        {
            // A random version between 1000000 and int.MaxValue gives each run its own folder
            // under the local root, so files from earlier runs don't make the product look
            // installed.
            long version = new Random().Next(1000000, int.MaxValue);
            var product = new OfflineProductVersion { Name = "Example plugin", AssemblyName = "galvotor.Plugins.Example", Version = version,
                Files = new List<FileHash> { PortalSeed.File(portal.Store, Guid.NewGuid().ToString(), "notes.txt", "", "Version " + version + "\n") } };

            ProductUpdater.UpdateBasedOnProducts(new[] { product }, new SystemClient(true, null, null, null), null, null, false, EnvironmentEnum.Production);

            // The file is expected under LocalRootFolder, then the version number, then the
            // assembly name, holding the text given to PortalSeed.File.
            Assert.Equal("Version " + version + "\n", File.ReadAllText(Path.Combine(GalvotorFolders.LocalRootFolder.FullName, version.ToString(), product.AssemblyName, "notes.txt")));
        }

        [Fact]
        public void AProductNeedsAnUpdateUnlessItsVersionFileLiesInTheVersionFolder()
        {
            long version = new Random().Next(1000000, int.MaxValue);
            var installed = new OfflineProductVersion { Name = "Example plugin", AssemblyName = "galvotor.Plugins.Example" };
            var sameNameOtherFolder = new OfflineProductVersion { Name = "Example plugin", AssemblyName = "galvotor.Plugins.Other" };
            var missing = new OfflineProductVersion { Name = "Other plugin", AssemblyName = "galvotor.Plugins.Other" };
            // Only the Example plugin's folder exists, and its version file names that product and
            // the version.
            var folder = Directory.CreateDirectory(Path.Combine(GalvotorFolders.LocalRootFolder.FullName, version.ToString(), installed.AssemblyName));
            File.WriteAllText(Path.Combine(folder.FullName, VersionFile.GetVersionFileName),
                "{\"Name\":\"" + installed.Name + "\",\"AssemblyName\":\"" + installed.AssemblyName + "\",\"Version\":" + version + "}");

            // installed has a matching version file in LocalRootFolder/version/AssemblyName and is
            // left out. sameNameOtherFolder shares the name but points at another assembly folder,
            // and missing matches neither, so both need an update, in input order.
            var needsUpdate = ProductUpdater.CheckIfLocalVersionsVersusProductsNeedsUpdate(new[] { installed, sameNameOtherFolder, missing }, version);

            Assert.Equal(new[] { sameNameOtherFolder, missing }, needsUpdate);
            // Asked for version + 1, whose folder holds nothing, all three products need an
            // update.
            Assert.Equal(3, ProductUpdater.CheckIfLocalVersionsVersusProductsNeedsUpdate(new[] { installed, sameNameOtherFolder, missing }, version + 1).Count);
        }
    }
}
