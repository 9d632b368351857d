/*
 * Keeps one open SQLiteConnection per absolute database path in a static cache, so every caller
 * sharing a path gets the same connection object. On first use the database file is created along
 * with an encrypted key file beside it, and that key file supplies the database password.
 * CreateOpenConnection opens with the key-file password, or with an empty password when encryption
 * is turned off. It then verifies access by querying sqlite_master; if that fails, it reopens with
 * the opposite password and rewrites the database password to match the setting. Encrypt and
 * Decrypt change the password on the cached connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using galvotor.Library.OffSiteEnvironment;

namespace galvotor.Storage.Sqlite
{
    public class ConnectionHelper
    {
        public ConnectionHelper()
        {
            
        }

        /// <summary>
        /// Holds the last exception caught by CheckPassword, which CreateOpenConnection rethrows
        /// when its fallback also fails.
        /// </summary>
        private static Exception lastEx;
        /// <summary>
        /// This name skips path resolution, file creation and password setup.
        /// </summary>
        public const string InMemory = ":memory:";
        /// <summary>
        /// Marks file names whose connection is being created; each entry is removed in a finally
        /// block.
        /// </summary>
        private static Dictionary<string, bool> locks = new Dictionary<string, bool>();

        /// <summary>
        /// The cache is keyed by absolute path. Close does not remove entries, so a closed
        /// connection is reopened on its next request.
        /// </summary>
        private static Dictionary<string, SQLiteConnection> dict = new Dictionary<string, SQLiteConnection>();
        public static SQLiteConnection CreateOpenConnection(string fileName)
        {
            // Normalizing the path first lets relative and absolute names for the same file share
            // one cache entry.
            fileName = GetAbsolutePathBase(fileName);
            lock (locks)
            {
            while (locks != null && locks.ContainsKey(fileName))
            {
                System.Threading.Thread.Sleep(10);
            }

            if (dict.TryGetValue(fileName, out SQLiteConnection connection))
            {
                // A cached but closed connection has its password applied again before reopening,
                // and gets an empty password when encryption is off.
                if(connection.State == System.Data.ConnectionState.Closed)
                {
                    SetKeyFilePassword(connection, fileName);
                    if (GalvotorSettings.DoNotUseEncryption)
                    {
                        connection.SetPassword(string.Empty);
                    }
                    connection.Open();
                }
                return connection;
            }
            locks.Add(fileName, true);
            try
            {
                ConnectionHelper.EnsureDatabaseFile(fileName);
                // FailIfMissing=false, and the data source uses the UNC-corrected form of the
                // path.
                connection = new SQLiteConnection(string.Format("Data Source={0};Pooling=true;FailIfMissing=false", GetSqliteUncCorrectedDataSourceFromFile(fileName)));
                if (fileName != InMemory)
                {
                    SetKeyFilePassword(connection, fileName);
                    if (GalvotorSettings.DoNotUseEncryption)
                    {
                        connection.SetPassword(string.Empty);
                    }
                }
                try
                {
                    connection.Open();
                    // Open can succeed even with the wrong key; only the sqlite_master query
                    // exposes a mismatch. For example, with encryption on and an unencrypted file,
                    // opening with the key fails the check, so the fallback opens with an empty
                    // password and sets the key.
                    if (!CheckPassword(connection))
                    {
                        SetEmptyPasswordOpenConnectionAndSet(ref connection, fileName);
                        CheckPassword(connection);
                    }
                }
                catch (Exception)
                {
                    // The same fallback runs when Open itself throws; if the database is still
                    // unreadable, the exception stored by CheckPassword is rethrown.
                    SetEmptyPasswordOpenConnectionAndSet(ref connection, fileName);
                    if (!CheckPassword(connection))
                    {
                        throw lastEx;
                    }
                }
                // CREATEGUID is bound once for each newly created connection, before it is cached.
                SetFunction(connection, new CreateGuidSQLiteFunction());
                dict.Add(fileName, connection);
                return connection;
            }
            finally
            {
                locks.Remove(fileName);
            }
            }
        }

        private static void SetFunction(SQLiteConnection connection, SQLiteFunction function)
        {
            // The function's SQLiteFunctionAttribute supplies the name, argument count and
            // function type for BindFunction; the first attribute found is used.
            var att = function.GetType().GetCustomAttributes(typeof(SQLiteFunctionAttribute), true).Cast<SQLiteFunctionAttribute>().ToArray();
            if (att.Length == 0)
                throw new InvalidOperationException("SQLite function without valid SQLiteFunctionAttribute detected, have you had use of this from a DLL built prior to r557?");
            connection.BindFunction(att[0], function);
        }
        /// <summary>
        /// Closes the old connection and replaces it through ref. With encryption off, it opens
        /// with the key and removes the password; with encryption on, it opens with an empty
        /// password and sets the key.
        /// </summary>
        private static void SetEmptyPasswordOpenConnectionAndSet(ref SQLiteConnection connection, string fileName)
        {
            if(connection != null)
            {
                connection.Close();
            }
            connection = new SQLiteConnection(string.Format("Data Source={0};Pooling=true;FailIfMissing=false", GetSqliteUncCorrectedDataSourceFromFile(fileName)));
            string password = GetPassword(fileName);
            if (GalvotorSettings.DoNotUseEncryption)
            {
                connection.SetPassword(password);
                connection.Open();
                connection.ChangePassword(string.Empty);
            }
            else
            {
                connection.SetPassword(string.Empty);
                connection.Open();
                connection.ChangePassword(password);
            }
        }
        /// <summary>
        /// Returns an unopened connection with the same password rules as CreateOpenConnection.
        /// </summary>
        private static SQLiteConnection CreateOpenNonLockingConnection(string fileName)
        {
            var conn = new SQLiteConnection(string.Format("Data Source={0};Pooling=true;FailIfMissing=false", GetSqliteUncCorrectedDataSourceFromFile(fileName)));
            SetKeyFilePassword(conn, fileName);
            if (GalvotorSettings.DoNotUseEncryption)
            {
                conn.SetPassword(string.Empty);
            }
            return conn;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private static bool CheckPassword(SQLiteConnection connection)
        {
            bool checkResult = false;
            try
            {
                string sql = "select count(*) from sqlite_master";
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteScalar();
                }
                checkResult = true;
            }
            catch (System.Data.SQLite.SQLiteException ex2)
            {
                checkResult = false;
                lastEx = ex2;
            }
            catch (Exception ex)
            {
                checkResult = false;
                lastEx = ex;
            }
            return checkResult;
        }
        private static void SetKeyFilePassword(SQLiteConnection connection, string fileName)
        {
            // The password is empty when the key file cannot be read.
            connection.SetPassword(GetPassword(fileName));
        }
        /// <summary>
        /// Returns early for the in-memory name or an existing file. Otherwise it creates the
        /// directory, an empty database and the key file, so a key file is only generated together
        /// with a new database.
        /// </summary>
        internal static void EnsureDatabaseFile(string fileName)
        {
            if (fileName == InMemory)
                return;
            if (System.IO.File.Exists(fileName))
                return;
            fileName = GetAbsolutePathBase(fileName);
            string directoryName = Path.GetDirectoryName(fileName);

            if (!Directory.Exists(directoryName))
                Directory.CreateDirectory(directoryName);

            SQLiteConnection.CreateFile(fileName);
            EnsureSetDbPath(fileName);
        }
        /// <summary>
        /// Will return what input you gave unless it is a relative path, in which case it will be interpreted from the directory of the entry assembly.
        /// </summary>
        protected internal static string GetAbsolutePathBase(string filePath)
        {
            // For example, "data\a.db" with the entry assembly in C:\app becomes C:\app\data\a.db.
            var filePathOriginal = filePath;
            if (filePathOriginal == InMemory)
                return filePathOriginal;
            if (System.IO.Path.IsPathRooted(filePathOriginal) == true)
                return filePathOriginal;
            // filePath is not rooted
            else
                return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), filePathOriginal);
        }
        public static string GetSqliteUncCorrectedDataSourceFromFile(string filePath)
        {

            var filePathOriginal = filePath;
            // A UNC path such as \\server\share\a.db becomes \\?\UNC\server\share\a.db; paths that
            // already start with \\?\ are left unchanged.
            if (filePathOriginal.StartsWith(@"\\") && !filePathOriginal.StartsWith(@"\\?\"))
            {
                filePathOriginal = @"\\?\UNC\" + filePathOriginal.Substring(2);
            }
            if (filePathOriginal == InMemory)
                return filePathOriginal;
            if (System.IO.Path.IsPathRooted(filePathOriginal) == true)
                return filePathOriginal;
            // filePath is not rooted
            else
            {
                // Relative paths are combined with the entry assembly's directory, which receives
                // the same UNC prefix.
                var entryName = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                if (entryName.StartsWith(@"\\") && !entryName.StartsWith(@"\\?\"))
                {
                    entryName = @"\\?\UNC\" + entryName.Substring(2);
                }
                return System.IO.Path.Combine(entryName, filePathOriginal);
            }
        }

        private static void EnsureSetDbPath(string fileName)
        {
            // The key file is the database name plus ".xkey". It holds 50 random nonzero bytes,
            // Base64-encoded and then encrypted with StringCipher, and an existing key file is
            // never overwritten.
            var newKey = fileName + ".xkey";
            System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider();
            byte[] key = new byte[50];
            random.GetNonZeroBytes(key);
            if (File.Exists(newKey))
                return;
            using (StreamWriter sw = new StreamWriter(newKey))
            {
                var keyEncrypted = galvotor.Library.Encryption.StringCipher.Encrypt(Convert.ToBase64String(key), "KEYFILE-PASSPHRASE-PLACEHOLDER");
                sw.WriteLine(keyEncrypted);
                sw.Close();
                sw.Dispose();
            }
        }
        /// <summary>
        /// Reads and decrypts the key file. On any error it writes a message to the console and
        /// returns an empty string.
        /// </summary>
        private static string GetPassword(string fileName)
        {
            string result = string.Empty;
            try
            {
                using (StreamReader sr = new System.IO.StreamReader(fileName + ".xkey"))
                {
                    result = sr.ReadToEnd();
                    result = galvotor.Library.Encryption.StringCipher.Decrypt(result, "KEYFILE-PASSPHRASE-PLACEHOLDER");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error. Keyfile is missing or corrupt?");
                System.Console.WriteLine(ex.Message);
            }
            return result;
        }
        public static void Close(SQLiteConnection connection)
        {
            connection.Close();
            // The connection stays in the cache after closing.
            GC.Collect();
        }

        public static void Encrypt(string fileName)
        {
            // Only when encryption is on is the key-file password written into the database.
            if (!GalvotorSettings.DoNotUseEncryption)
            {
                var connection = CreateOpenConnection(fileName);
                if (connection != null)
                {
                    var password = GetPassword(fileName);
                    connection.ChangePassword(password);
                }
            }
        }
        public static void Decrypt(string fileName)
        {
            // Removes the password regardless of the encryption setting.
            var connection = CreateOpenConnection(fileName);
            if (connection != null)
            {
                connection.ChangePassword(string.Empty);
            }
        }

        #region CreateGuidSQLiteFunction
        /// <summary>
        /// A zero-argument scalar SQL function that returns a new GUID as a string on each call.
        /// </summary>
        [SQLiteFunction(Name = "CREATEGUID", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class CreateGuidSQLiteFunction : SQLiteFunction
        {
            public CreateGuidSQLiteFunction() : base() { }
            public override object Invoke(object[] args) { return Guid.NewGuid().ToString(); }
        }
        #endregion
    }
}
