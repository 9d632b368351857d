/*
 * Round-trips ZipHandler through real files in a fresh temp folder: packing files with folder
 * paths, listing entry names, extracting with folders recreated, and password protection. Writing
 * takes three steps: create the zip stream, add the files, then flush and close it before the file
 * stream is disposed. Reading starts only after that block ends.
 */
using System.IO;
using galvotor.Library.Zips;
using Xunit;

namespace galvotor.Tests.Zips
{
    public class ZipHandlerTests
    {
        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ziptest_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void PacksAFolderAndUnpacksItWithItsSubfolders()
        {
            var root = NewFolder();
            File.WriteAllText(Path.Combine(root, "a.txt"), "first");
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "second");
            var archive = Path.Combine(root, "packed.zip");

            using (var file = File.Create(archive))
            {
                var zip = ZipHandler.CreateZipOutputStream(file, 6);
                ZipHandler.AddFileToStream(zip, Path.Combine(root, "a.txt"), null, "a.txt");
                // The folder text " /sub " is trimmed and loses its slash, so b.txt is stored
                // under sub. A null folder keeps the entry at the root.
                ZipHandler.AddFileToStream(zip, Path.Combine(root, "sub", "b.txt"), " /sub ", "b.txt");
                ZipHandler.FlushAndCloseZipStream(ref zip);
            }
            using (var file = File.OpenRead(archive))
                Assert.Equal(new[] { "a.txt", "sub\\b.txt" }, ZipHandler.GetFileNames(file));

            var target = Path.Combine(root, "out");
            // A null password opens an unprotected archive, and the sub folder is recreated under
            // target.
            ZipHandler.ExtractZipFile(archive, null, target);

            Assert.Equal("first", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
        }

        [Fact]
        public void APasswordProtectedZipOpensOnlyWithItsPassword()
        {
            var root = NewFolder();
            var source = new FileInfo(Path.Combine(root, "data.txt"));
            File.WriteAllText(source.FullName, "secret");
            var archive = Path.Combine(root, "data.zip");
            // The entry is stored as renamed.txt, and the zipped bytes are returned in memory.
            using (var zipped = ZipHandler.CreateZipFromSingleFile(source, 6, "pw", "renamed.txt"))
                File.WriteAllBytes(archive, zipped.ToArray());

            // Any exception type is accepted for the wrong password.
            Assert.ThrowsAny<System.Exception>(() => ZipHandler.ExtractZipFile(archive, "wrong", Path.Combine(root, "bad")));

            ZipHandler.ExtractZipFile(archive, "pw", Path.Combine(root, "good"));
            Assert.Equal("secret", File.ReadAllText(Path.Combine(root, "good", "renamed.txt")));
            // A missing source file yields null rather than an exception.
            Assert.Null(ZipHandler.CreateZipFromSingleFile(new FileInfo(Path.Combine(root, "missing.txt")), 6, "pw"));
        }
    }
}
