/*
 * Writes export files into fresh temporary folders and checks two things: a disk transfer copies a
 * written export file into a destination folder, or refuses when that folder is missing and may
 * not be created, and a typed object writer's output is read back by the export object provider in
 * the same order. WriteTextFile builds the file holder whose Data.FileName names the file, and
 * every writer is flushed and closed before the file is transferred or read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.OffSite.Objects.ActionDataClasses.Files;
using galvotor.Plugins.Base.FileReaders;
using galvotor.Plugins.Base.FileTransfer;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// What the plugins' export files rest on (galvotor.Plugins.Base): the transfer of an action's export file to a
    /// disk folder, and the reading back of an export-object file.
    /// </summary>
    public class PluginsFileTests
    {
        /// <summary>
        /// Plain object for the write-and-read round trip; both its properties are compared after
        /// reading.
        /// </summary>
        public class OpenItem
        {
            public string Code { get; set; }

            public decimal Amount { get; set; }
        }

        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each call gets its own folder
        /// under the temp path, for example "plugins-export-" followed by those digits, and tests
        /// never share output.
        /// </summary>
        static DirectoryInfo NewFolder(string name)
        {
            var folder = new DirectoryInfo(Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N")));
            folder.Create();
            return folder;
        }

        /// <summary>An export file as an export action writes it: one zipped entry under the export folder.</summary>
        static IActionDataHolder<ActionDataFileClass> WriteTextFile(DirectoryInfo exportFolder, string fileName, string content)
        {
            // Declared as the interface type because the writer takes it by ref and may assign the
            // variable; the method returns whatever the variable holds afterwards.
            IActionDataHolder<ActionDataFileClass> file = new AccountManagerFile();
            file.Data.FileName = fileName;
            var writer = new ExportTextFileWriter(exportFolder, ref file);
            writer.Writer.Write(content);
            // Closed before returning, so callers get a finished file.
            writer.FlushAndClose();
            return file;
        }

        [Fact]
        public void ADiskTransferCopiesTheExportFileIntoTheDestinationFolder()
        {
            var exportFolder = NewFolder("plugins-export");
            var file = WriteTextFile(exportFolder, "items.csv", "Code;Amount\nA1;10\n");
            // "delivery" does not exist yet inside the fresh folder, so only
            // CreateDestinationFolder = true lets the copy land.
            string destination = Path.Combine(NewFolder("plugins-disk").FullName, "delivery");

            new ExportTextFilesTransfer(exportFolder, new List<IActionDataHolder<ActionDataFileClass>> { file },
                new DiskTransferSettings { DestinationFolder = destination, CreateDestinationFolder = true }).Transfer();

            // The copy keeps the file name "items.csv" and the exact text, "\n" line endings
            // included.
            Assert.Equal("Code;Amount\nA1;10\n", File.ReadAllText(Path.Combine(destination, "items.csv")));
        }

        [Fact]
        public void AMissingDestinationFolderThatMayNotBeCreatedStopsTheDiskTransfer()
        {
            var exportFolder = NewFolder("plugins-export");
            var file = WriteTextFile(exportFolder, "items.csv", "Code;Amount\n");
            string destination = Path.Combine(NewFolder("plugins-disk").FullName, "missing");

            // xUnit's Assert.Throws matches the exact type, so the transfer must throw Exception
            // itself, not a subclass.
            var error = Assert.Throws<Exception>(() => new ExportTextFilesTransfer(exportFolder, new List<IActionDataHolder<ActionDataFileClass>> { file },
                new DiskTransferSettings { DestinationFolder = destination, CreateDestinationFolder = false }).Transfer());

            Assert.Contains("does not exist and is not allowed to be created", error.Message);
            // Shows the transfer failed before creating anything at the destination.
            Assert.False(Directory.Exists(destination));
        }

        [Fact]
        public void AnExportObjectFileReadsBackTheObjectsItsWriterWrote()
        {
            var exportFolder = NewFolder("plugins-export");
            IActionDataHolder<ActionDataFileClass> file = new AccountManagerFile();
            file.Data.FileName = "items.xml";
            var writer = new ExportObjectFileWriter<OpenItem>(exportFolder, ref file);
            writer.WriteObject(new OpenItem { Code = "A1", Amount = 10.5m });
            writer.WriteObject(new OpenItem { Code = "A2", Amount = -3m });
            writer.FlushAndClose();

            List<OpenItem> items = ExportObjectProvider.GetElementsFromFileSystemByExports<OpenItem>(
                new galvotor.OffSite.Objects.ActionDataClasses.Helpers.ExportObject { ExportPath = exportFolder, ActionData = file }, exportFolder).ToList();

            // Order of WriteObject calls is kept on reading back.
            Assert.Equal(new[] { "A1", "A2" }, items.Select(i => i.Code));
            // Decimal values survive exactly, including the fraction 10.5 and the negative -3.
            Assert.Equal(new[] { 10.5m, -3m }, items.Select(i => i.Amount));
        }
    }
}
