// Stand-in of the vendor's portal: its data store, a folder of JSON files (one per list of
// PortalState), files/<id> for the contents of product files and logos and uploads/ for the files
// clients upload. Seeded on first start (PortalSeed); every change is written back at once.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace PortalServer.Store
{
    public class PortalStore
    {
        public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            DateParseHandling = DateParseHandling.None,
            Converters = { new StringEnumConverter() }
        };

        DateTimeOffset lastStamp = DateTimeOffset.MinValue;

        public DirectoryInfo Folder { get; private set; }
        public PortalState State { get; private set; }

        public PortalStore(string folder)
        {
            Folder = Directory.CreateDirectory(folder);
            Directory.CreateDirectory(Path.Combine(Folder.FullName, "files"));
            Directory.CreateDirectory(Path.Combine(Folder.FullName, "uploads"));
            State = new PortalState();
            if (!File.Exists(TableFile("Accounts")))
            {
                PortalSeed.Seed(this);
                Save();
            }
            foreach (PropertyInfo table in typeof(PortalState).GetProperties())
            {
                if (File.Exists(TableFile(table.Name)))
                {
                    table.SetValue(State, JsonConvert.DeserializeObject(File.ReadAllText(TableFile(table.Name)), table.PropertyType, JsonSettings));
                }
            }
        }

        string TableFile(string table)
        {
            return Path.Combine(Folder.FullName, table + ".json");
        }

        /// <summary>Writes every list of the state to its file.</summary>
        public void Save()
        {
            foreach (PropertyInfo table in typeof(PortalState).GetProperties())
            {
                File.WriteAllText(TableFile(table.Name), JsonConvert.SerializeObject(table.GetValue(State), JsonSettings));
            }
        }

        /// <summary>The server time stamp of a change: now, and later than every stamp given before.</summary>
        public DateTimeOffset Stamp()
        {
            DateTimeOffset now = DateTimeOffset.UtcNow;
            lastStamp = now > lastStamp ? now : lastStamp.AddTicks(1);
            return lastStamp;
        }

        public string FilePath(Guid fileId)
        {
            return Path.Combine(Folder.FullName, "files", fileId.ToString());
        }

        public void WriteFile(Guid fileId, byte[] content)
        {
            File.WriteAllBytes(FilePath(fileId), content);
        }

        /// <summary>Keeps what a client sent (and saves the store).</summary>
        public void Receive(string operation, object arguments)
        {
            State.Received.Add(new ReceivedRecord { Operation = operation, On = Stamp(), Arguments = JObject.FromObject(arguments, JsonSerializer.Create(JsonSettings)) });
            Save();
        }

        /// <summary>The records of an operation that clients sent, oldest first.</summary>
        public ReceivedRecord[] ReceivedFor(string operation)
        {
            return State.Received.Where(r => r.Operation == operation).ToArray();
        }

        /// <summary>The password hash of the program's login (AccountDatabaseUser): SHA-256 of the
        /// UTF-16 text user id + password, in Base64.</summary>
        public static string HashPassword(Guid userId, string password)
        {
            using (var sha256 = SHA256.Create())
            {
                return Convert.ToBase64String(sha256.ComputeHash(Encoding.Unicode.GetBytes(userId.ToString() + password)));
            }
        }

        /// <summary>The file hash the product updater compares: MD5 in Base64.</summary>
        public static string HashFile(byte[] content)
        {
            using (var md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(content));
            }
        }
    }
}
