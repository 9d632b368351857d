using System.IO;

namespace galvotor.Library.FileHandlers
{
    /// <summary>
    /// Stores objects as JSON files named "&lt;name&gt;.json" in a folder and reads them back.
    /// </summary>
    public static class FileSearchHelper
    {
        /// <summary>
        /// Reads the object stored under <paramref name="name"/> in <paramref name="location"/>; a missing
        /// file gives default(T) (null for classes).
        /// </summary>
        public static T GetExistingFileContentFromLocation<T>(string location, string name) where T : new()
        {
            string fileName = GetFileName(location, name);
            if (!File.Exists(fileName))
            {
                return default(T);
            }
            return JsonObjectHandler.DeserializeFromJsonFile<T>(fileName);
        }

        /// <summary>
        /// Writes <paramref name="content"/> under <paramref name="name"/> in <paramref name="location"/>,
        /// replacing an existing file; the folder is created when missing.
        /// </summary>
        public static void PutFileContentToLocation<T>(string location, string name, T content)
        {
            Directory.CreateDirectory(location);
            JsonObjectHandler.SerializeToJson(content, GetFileName(location, name), true);
        }

        private static string GetFileName(string location, string name)
        {
            return Path.Combine(location, name + ".json");
        }
    }
}
