// Stand-in for the SAP .NET Connector 3 (SAP.Middleware.Connector), written from its callers in this
// project (SAPSystemConnect, RfcTableReader, SapRfcDataProvider), not the original library.
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace SAP.Middleware.Connector
{
    /// <summary>
    /// Logon parameters of a destination, keyed by the connector's parameter names.
    /// </summary>
    public class RfcConfigParameters : Dictionary<string, string>
    {
        public const string Name = "NAME";
        public const string AppServerHost = "ASHOST";
        public const string SystemNumber = "SYSNR";
        public const string SystemID = "SYSID";
        public const string Client = "CLIENT";
        public const string User = "USER";
        public const string Password = "PASSWD";
        public const string Language = "LANG";
        public const string SAPRouter = "SAPROUTER";

        public RfcConfigParameters() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }

    public class RfcConfigurationEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Supplies the parameters of the destinations by name.
    /// </summary>
    public interface IDestinationConfiguration
    {
        bool ChangeEventsSupported();

        event RfcDestinationManager.ConfigurationChangeHandler ConfigurationChanged;

        RfcConfigParameters GetParameters(string destinationName);
    }

    public class RfcBaseException : Exception
    {
        public RfcBaseException(string message) : base(message)
        {
        }

        public RfcBaseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The SAP system could not be reached, or the connection to it broke.
    /// </summary>
    public class RfcCommunicationException : RfcBaseException
    {
        public RfcCommunicationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class RfcInvalidStateException : RfcBaseException
    {
        public RfcInvalidStateException(string message) : base(message)
        {
        }
    }

    public class RfcInvalidParameterException : RfcBaseException
    {
        public RfcInvalidParameterException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Holds the one registered destination configuration and hands out destinations from it.
    /// </summary>
    public static class RfcDestinationManager
    {
        public delegate void ConfigurationChangeHandler(string destinationName, RfcConfigurationEventArgs args);

        private static readonly object sync = new object();
        private static IDestinationConfiguration registered;

        public static void RegisterDestinationConfiguration(IDestinationConfiguration config)
        {
            lock (sync)
            {
                if (registered != null)
                {
                    throw new RfcInvalidStateException("destination configuration already initialized");
                }
                registered = config;
            }
        }

        public static void UnregisterDestinationConfiguration(IDestinationConfiguration config)
        {
            lock (sync)
            {
                if (registered != config)
                {
                    throw new RfcInvalidStateException("destination configuration is not the registered one");
                }
                registered = null;
            }
        }

        public static RfcDestination GetDestination(string name)
        {
            IDestinationConfiguration config;
            lock (sync)
            {
                config = registered;
            }
            RfcConfigParameters parameters = config?.GetParameters(name);
            if (parameters == null)
            {
                throw new RfcInvalidParameterException("destination " + name + " does not exist");
            }
            return new RfcDestination(name, parameters);
        }
    }

    /// <summary>
    /// A destination: the logon parameters of one SAP system. Its repository and Ping reach the
    /// system's gateway (the application server host, port 33 + system number, or the SAProuter on
    /// port 3299) over TCP. The stand-in speaks no RFC protocol: the call fails with
    /// RfcCommunicationException, "partner not reached" where nothing answers.
    /// </summary>
    public class RfcDestination
    {
        private readonly RfcConfigParameters parameters;

        internal RfcDestination(string name, RfcConfigParameters parameters)
        {
            Name = name;
            this.parameters = parameters;
        }

        public string Name { get; private set; }

        public RfcRepository Repository
        {
            get
            {
                Connect();
                return null;
            }
        }

        public void Ping()
        {
            Connect();
        }

        private void Connect()
        {
            string host;
            int port;
            string router;
            if (parameters.TryGetValue(RfcConfigParameters.SAPRouter, out router) && !string.IsNullOrWhiteSpace(router))
            {
                // /H/host/S/port/...: the first hop is the router
                string[] parts = router.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                host = parts.Length > 1 ? parts[1] : router;
                port = parts.Length > 3 && parts[2] == "S" ? int.Parse(parts[3]) : 3299;
            }
            else
            {
                string systemNumber;
                parameters.TryGetValue(RfcConfigParameters.AppServerHost, out host);
                parameters.TryGetValue(RfcConfigParameters.SystemNumber, out systemNumber);
                int number;
                port = 3300 + (int.TryParse(systemNumber, out number) ? number : 0);
            }
            if (string.IsNullOrWhiteSpace(host))
            {
                throw new RfcInvalidParameterException("Parameter ASHOST, GWHOST, MSHOST or SERVER_PORT is missing.");
            }

            using (var client = new TcpClient())
            {
                try
                {
                    IAsyncResult connect = client.BeginConnect(host, port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10)))
                    {
                        throw new SocketException((int)SocketError.TimedOut);
                    }
                    client.EndConnect(connect);
                }
                catch (SocketException ex)
                {
                    throw new RfcCommunicationException(string.Format("LOCATION    CPIC (TCP/IP) on local host{0}ERROR       partner '{1}:{2}' not reached{0}DETAIL      {3}", Environment.NewLine, host, port, ex.Message), ex);
                }
            }
            throw new RfcCommunicationException(string.Format("connection to partner '{0}:{1}' broken: the stand-in of the SAP .NET Connector speaks no RFC protocol", host, port), null);
        }
    }

    /// <summary>
    /// The function metadata of a system; a destination hands it out only once it reached the
    /// system, which the stand-in never does.
    /// </summary>
    public abstract class RfcRepository
    {
        public abstract IRfcFunction CreateFunction(string name);
    }

    public static class RfcSessionManager
    {
        /// <summary>
        /// Starts a stateful context: the calls on the destination share one connection.
        /// </summary>
        public static void BeginContext(RfcDestination destination)
        {
        }

        public static void EndContext(RfcDestination destination)
        {
        }
    }

    public interface IRfcFunction
    {
        void SetValue(string name, string value);

        void Invoke(RfcDestination destination);

        IRfcTable GetTable(string name);
    }

    public interface IRfcField
    {
        string GetString();
    }

    public interface IRfcStructure
    {
        IRfcField this[int index] { get; }

        string GetString(int index);

        int GetInt(int index);

        void SetValue(string name, string value);
    }

    public interface IRfcTable : IList<IRfcStructure>
    {
        int RowCount { get; }

        int CurrentIndex { get; set; }

        IRfcStructure CurrentRow { get; }

        void Append();
    }
}
