using System;
using System.Data;
using System.Reflection;
using galvotor.Library.DataProviders.Advantage.Objects;

namespace galvotor.Library.DataProviders.Advantage.Helpers
{
    /// <summary>
    /// Reaches the Advantage .NET client (assembly Advantage.Data.Provider) late-bound, so the
    /// program builds and runs without it; the client is loaded on the first connection or command
    /// and a missing client fails there with its load error.
    /// </summary>
    public class LateBoundHelper
    {
        private const string AdvantageAssemblyName = "Advantage.Data.Provider";
        private const string AdvantageConnectionTypeName = "Advantage.Data.Provider.AdsConnection";
        private const string AdvantageCommandTypeName = "Advantage.Data.Provider.AdsCommand";

        private readonly string _connectionString;
        private Assembly _advantageAssembly;

        private LateBoundHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// A helper for the given connection string of the settings object (AdvantageConnectionObject).
        /// </summary>
        public static LateBoundHelper Instance(string connectionString)
        {
            return new LateBoundHelper(connectionString);
        }

        /// <summary>
        /// The connection string the client gets: the connection keys of the settings only (the
        /// internal object), without the local engine configuration values.
        /// </summary>
        public string AdvantageConnectionString
        {
            get
            {
                var builder = new AdvantageConnectionStringBuilder();
                builder.ConnectionString = _connectionString;
                AdvantageConnectionObject settings = builder.GetConnectionObject();

                var internalObject = new AdvantageInternalConnectionObject
                {
                    DataSource = settings.DataSource,
                    InitialCatalog = settings.InitialCatalog,
                    UserID = settings.UserID,
                    Password = settings.Password,
                    ServerType = settings.ServerType,
                    ReadOnly = settings.ReadOnly,
                    TrimTrailingSpaces = settings.TrimTrailingSpaces,
                    CommType = settings.CommType,
                    Compression = settings.Compression,
                    IncrementUserCount = settings.IncrementUserCount,
                    LockMode = settings.LockMode,
                    ShowDeleted = settings.ShowDeleted,
                    StoredProcedureConnection = settings.StoredProcedureConnection,
                    Pooling = settings.Pooling,
                    TableType = settings.TableType
                };
                var internalBuilder = new AdvantageInternalConnectionStringBuilder();
                internalBuilder.SetConnectionObject(internalObject);
                return internalBuilder.ConnectionString;
            }
        }

        private Type GetAdvantageType(string typeName)
        {
            if (_advantageAssembly == null)
            {
                _advantageAssembly = Assembly.Load(AdvantageAssemblyName);
            }
            return _advantageAssembly.GetType(typeName, true);
        }

        /// <summary>
        /// A new, closed AdsConnection.
        /// </summary>
        public IDbConnection CreateAdvantageConnection()
        {
            return (IDbConnection)Activator.CreateInstance(GetAdvantageType(AdvantageConnectionTypeName), AdvantageConnectionString);
        }

        /// <summary>
        /// The names of the tables of the open connection (AdsConnection.GetTableNames()).
        /// </summary>
        public string[] GetTableNames(IDbConnection connection)
        {
            return (string[])connection.GetType().InvokeMember("GetTableNames", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, connection, new object[0]);
        }

        /// <summary>
        /// A new AdsCommand on the connection.
        /// </summary>
        public IDbCommand CreateAdvantageCommand(string commandText, IDbConnection connection)
        {
            return (IDbCommand)Activator.CreateInstance(GetAdvantageType(AdvantageCommandTypeName), commandText, connection);
        }
    }
}
