using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Library.OffSiteEnvironment;
using Newtonsoft.Json;

namespace galvotor.Common.Objects.Managers
{
    /// <summary>
    /// The machine's file of the users' offline configurations (UserConfig.json in the local data
    /// folder): per user the logon data and the accounts with their database paths, and the time
    /// of the last software cleanup. Every call reads the file again, so processes sharing it see
    /// each other's changes.
    /// </summary>
    public static class UserConfigFileManager
    {
        private static readonly object _FileLock = new object();

        private class UserConfigFile
        {
            public List<OfflineUserConfig> Users { get; set; } = new List<OfflineUserConfig>();

            public DateTimeOffset? LastCleanupTime { get; set; }
        }

        private static string UserConfigFileName
        {
            get { return Path.Combine(GalvotorFolders.LocalDataFolder.FullName, "UserConfig.json"); }
        }

        /// <summary>
        /// Time of the last cleanup of stale software; null when none ran on this machine.
        /// </summary>
        public static DateTimeOffset? LastCleanupTime
        {
            get
            {
                lock (_FileLock)
                {
                    return Load().LastCleanupTime;
                }
            }
            set
            {
                lock (_FileLock)
                {
                    UserConfigFile file = Load();
                    file.LastCleanupTime = value;
                    Save(file);
                }
            }
        }

        /// <summary>
        /// The configuration of the user; a user this machine does not know gets a new one without
        /// accounts (not stored until SaveUserConfig).
        /// </summary>
        public static OfflineUserConfig GetUserConfigById(string userId)
        {
            lock (_FileLock)
            {
                return Load().Users.FirstOrDefault(u => string.Equals(u.UserId, userId, StringComparison.OrdinalIgnoreCase))
                    ?? new OfflineUserConfig { UserId = userId };
            }
        }

        /// <summary>
        /// The configuration stored for a user name (any case), or null.
        /// </summary>
        public static OfflineUserConfig GetUserConfigByUserName(string userName)
        {
            lock (_FileLock)
            {
                return Load().Users.FirstOrDefault(u => string.Equals(u.UserName, userName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// Stores the configuration in place of the one held for the same user id.
        /// </summary>
        public static void SaveUserConfig(OfflineUserConfig userConfig)
        {
            lock (_FileLock)
            {
                UserConfigFile file = Load();
                file.Users.RemoveAll(u => string.Equals(u.UserId, userConfig.UserId, StringComparison.OrdinalIgnoreCase));
                file.Users.Add(userConfig);
                Save(file);
            }
        }

        public static List<string> GetAllUserIdsInConfig()
        {
            lock (_FileLock)
            {
                return Load().Users.Select(u => u.UserId).ToList();
            }
        }

        private static UserConfigFile Load()
        {
            if (!File.Exists(UserConfigFileName))
            {
                return new UserConfigFile();
            }
            return JsonConvert.DeserializeObject<UserConfigFile>(File.ReadAllText(UserConfigFileName)) ?? new UserConfigFile();
        }

        private static void Save(UserConfigFile file)
        {
            File.WriteAllText(UserConfigFileName, JsonConvert.SerializeObject(file, Formatting.Indented));
        }
    }
}
