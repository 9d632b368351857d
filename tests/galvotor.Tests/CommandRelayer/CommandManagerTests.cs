/*
 * Tests CommandManager by building a CommandListHolder, saving it with SaveCommandsToFile and
 * running the saved file with ExecuteCommands. Each test works in its own new temporary folder.
 * When every command succeeds, the commands' effects are on disk and the list file is deleted.
 * When a command fails, an IOException escapes, later commands do not run, and the list file stays
 * unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using galvotor.CommandRelayer.Objects;
using Xunit;

namespace galvotor.Tests.CommandRelayer
{
    public class CommandManagerTests
    {
        static string NewFolder()
        {
            // GetRandomFileName gives each test a folder name of its own, so repeated runs do not
            // find leftover files.
            var dir = Path.Combine(Path.GetTempPath(), "cmdtest_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void RunsCopyUnzipAndDeleteAndRemovesTheList()
        {
            var root = NewFolder();
            // The file sits in source/sub and the parent folder is the copy source, so the later
            // check on copy/sub/a.txt shows the copy includes subfolders.
            var source = Directory.CreateDirectory(Path.Combine(root, "source", "sub")).Parent.FullName;
            File.WriteAllText(Path.Combine(source, "sub", "a.txt"), "copied");
            var zipContent = Directory.CreateDirectory(Path.Combine(root, "zipcontent")).FullName;
            File.WriteAllText(Path.Combine(zipContent, "b.txt"), "unzipped");
            var archive = Path.Combine(root, "update.zip");
            // CreateFromDirectory puts b.txt at the root of the archive, so extraction yields
            // unzipped/b.txt.
            ZipFile.CreateFromDirectory(zipContent, archive);
            var obsolete = Path.Combine(root, "obsolete.txt");
            File.WriteAllText(obsolete, "x");

            var list = new CommandListHolder
            {
                Commands = new List<CommandTypeHolder>
                {
                    new CommandTypeHolder { CommandType = CommandTypesEnum.CopyDirectory, SourceFolder = source, DestinationFolder = Path.Combine(root, "copy") },
                    new CommandTypeHolder { CommandType = CommandTypesEnum.ExtractZipFileToDirectory, Archive = archive, DestinationFolder = Path.Combine(root, "unzipped") },
                    new CommandTypeHolder { CommandType = CommandTypesEnum.DeleteFile, DestinationFolder = obsolete },
                }
            };
            var listFile = Path.Combine(root, CommandManager.RelayerFileName);
            CommandManager.SaveCommandsToFile(list, listFile);

            // Commands run in list order: copy, extract, delete.
            CommandManager.ExecuteCommands(listFile, root);

            Assert.Equal("copied", File.ReadAllText(Path.Combine(root, "copy", "sub", "a.txt")));
            Assert.Equal("unzipped", File.ReadAllText(Path.Combine(root, "unzipped", "b.txt")));
            Assert.False(File.Exists(obsolete));
            // The list file is gone only after all three commands succeeded.
            Assert.False(File.Exists(listFile));
        }

        [Fact]
        public void AFailingCommandStopsTheListAndKeepsTheListFile()
        {
            var root = NewFolder();
            var source = Directory.CreateDirectory(Path.Combine(root, "source")).FullName;
            File.WriteAllText(Path.Combine(source, "a.txt"), "new");
            var target = Directory.CreateDirectory(Path.Combine(root, "target")).FullName;
            File.WriteAllText(Path.Combine(target, "a.txt"), "old");
            var laterFile = Path.Combine(root, "later.txt");
            File.WriteAllText(laterFile, "x");

            var list = new CommandListHolder();
            // The target already holds a.txt, and the test expects this copy to throw rather than
            // overwrite "old".
            list.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.CopyDirectory, SourceFolder = source, DestinationFolder = target });
            list.Commands.Add(new CommandTypeHolder { CommandType = CommandTypesEnum.DeleteFile, DestinationFolder = laterFile });
            // Any file name works for the list, not only RelayerFileName.
            var listFile = Path.Combine(root, "list.xml");
            CommandManager.SaveCommandsToFile(list, listFile);

            Assert.Throws<IOException>(() => CommandManager.ExecuteCommands(listFile, root));

            Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a.txt")));
            // The delete after the failed copy never ran.
            Assert.True(File.Exists(laterFile));
            Assert.True(File.Exists(listFile));
            // The file still holds both commands, including the one that failed, so the list is
            // not trimmed.
            Assert.Equal(2, CommandManager.ReadCommandsFromFile(listFile).Commands.Count);
        }
    }
}
