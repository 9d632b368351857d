// Stand-in for Oracle.ManagedDataAccess (ODP.NET managed driver), written from its caller in this
// project (OracleDataProvider), not the original library.
using System;
using System.Data;
using System.Data.Common;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>
    /// Factory of the driver's objects, as DbProviderFactories hands it out.
    /// </summary>
    public sealed class OracleClientFactory : DbProviderFactory
    {
        public static readonly OracleClientFactory Instance = new OracleClientFactory();

        private OracleClientFactory()
        {
        }

        public override DbConnection CreateConnection()
        {
            return new OracleConnection();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new DbConnectionStringBuilder();
        }
    }

    /// <summary>
    /// Error of the database or of Oracle Net, with its ORA- number.
    /// </summary>
    [Serializable]
    public sealed class OracleException : DbException
    {
        public OracleException(int number, string message, Exception innerException)
            : base("ORA-" + number.ToString("00000") + ": " + message, innerException)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }

    /// <summary>
    /// A connection to an Oracle database. Open reaches the listener named by the data source
    /// (EZConnect host[:port][/service] or a descriptor with HOST and PORT; port 1521 when none is
    /// given) over TCP. The stand-in speaks no Oracle Net protocol: where no listener answers, Open
    /// fails as the driver does (ORA-12541 no listener, ORA-12545 unknown host, ORA-12170 connect
    /// timeout); where one answers, it fails with ORA-12560 (protocol adapter error).
    /// </summary>
    public sealed class OracleConnection : DbConnection
    {
        private const int DefaultPort = 1521;
        private string connectionString = string.Empty;
        private ConnectionState state = ConnectionState.Closed;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return GetSetting("Data Source"); }
        }

        public override string ServerVersion
        {
            get { throw new InvalidOperationException("Connection must be open for this operation"); }
        }

        public override ConnectionState State
        {
            get { return state; }
        }

        public override int ConnectionTimeout
        {
            get
            {
                int timeout;
                return int.TryParse(GetSetting("Connection Timeout"), out timeout) ? timeout : 15;
            }
        }

        private string GetSetting(string key)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object value;
            return builder.TryGetValue(key, out value) ? Convert.ToString(value) : string.Empty;
        }

        public override void Open()
        {
            string dataSource = DataSource;
            if (string.IsNullOrWhiteSpace(dataSource))
            {
                throw new OracleException(12162, "TNS:net service name is incorrectly specified", null);
            }

            string host;
            int port = DefaultPort;
            Match descriptor = Regex.Match(dataSource, @"\(\s*HOST\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
            if (descriptor.Success)
            {
                host = descriptor.Groups[1].Value;
                Match portMatch = Regex.Match(dataSource, @"\(\s*PORT\s*=\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
                if (portMatch.Success) port = int.Parse(portMatch.Groups[1].Value);
            }
            else
            {
                Match ezConnect = Regex.Match(dataSource.Trim(), @"^(?://)?([^:/]+)(?::(\d+))?(?:/.*)?$");
                if (!ezConnect.Success)
                {
                    // a TNS alias: there is no tnsnames.ora here to resolve it
                    throw new OracleException(12154, "TNS:could not resolve the connect identifier specified", null);
                }
                host = ezConnect.Groups[1].Value;
                if (ezConnect.Groups[2].Success) port = int.Parse(ezConnect.Groups[2].Value);
            }

            using (var client = new TcpClient())
            {
                try
                {
                    IAsyncResult connect = client.BeginConnect(host, port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(ConnectionTimeout)))
                    {
                        throw new OracleException(12170, "TNS:Connect timeout occurred", null);
                    }
                    client.EndConnect(connect);
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.HostNotFound || ex.SocketErrorCode == SocketError.NoData || ex.SocketErrorCode == SocketError.TryAgain)
                {
                    throw new OracleException(12545, "Network Transport: Unable to resolve connect hostname", ex);
                }
                catch (SocketException ex)
                {
                    throw new OracleException(12541, "TNS:no listener", ex);
                }
            }
            throw new OracleException(12560, "TNS:protocol adapter error (the stand-in of the driver speaks no Oracle Net protocol)", null);
        }

        public override void Close()
        {
            state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("Connection must be open for this operation");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("Connection must be open for this operation");
        }

        protected override DbCommand CreateDbCommand()
        {
            throw new InvalidOperationException("Connection must be open for this operation");
        }
    }
}
