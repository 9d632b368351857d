using System.IO;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// Fresh folders for the data the provider tests make.
    /// </summary>
    internal static class TestFiles
    {
        public static string NewFolder(string prefix)
        {
            var dir = Path.Combine(Path.GetTempPath(), prefix + "_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
