using System.Runtime.InteropServices;

namespace galvotor.Library.Runtime
{
    /// <summary>
    /// Descriptions of the operating system and the runtime, cut to 64 characters so they fit the
    /// columns that store them.
    /// </summary>
    public static class RuntimeInformationHelper
    {
        private const int MaxLength = 64;

        public static string GetOSDescriptionMax64Char()
        {
            return Cut(RuntimeInformation.OSDescription);
        }

        public static string GetFrameworkDescriptionMax64Char()
        {
            return Cut(RuntimeInformation.FrameworkDescription);
        }

        private static string Cut(string text)
        {
            return text != null && text.Length > MaxLength ? text.Substring(0, MaxLength) : text;
        }
    }
}
