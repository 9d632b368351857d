/*
 * Maps each EnvironmentEnum value to a fixed protocol, address and port, and builds a base URL
 * from them. GetUrl calls Protocol, Address and Port, each of which scans the static list for the
 * first entry with a matching id, then joins the parts with the separator constants.
 */
using galvotor.Library.OffSiteEnvironment;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Communication
{
    public static class CrPortalHelper
    {
        /// <summary>
        /// Holds one entry per environment; the Development and UnitTest entries carry an empty
        /// port, so GetUrl leaves the port out for them.
        /// </summary>
        private static List<ConfigHolder> list = new List<ConfigHolder>
        {
            new ConfigHolder
            {
                id = EnvironmentEnum.Development,
                protocol=Consts.http,
                address=Consts.BackOfficeLocalDevAdress,
                port=string.Empty
            },
            new ConfigHolder
            {
                id = EnvironmentEnum.UnitTest,
                protocol=Consts.http,
                address=Consts.BackOfficeLocalDevAdress,
                port=string.Empty
            },
            new ConfigHolder
            {
                id = EnvironmentEnum.Test,
                protocol=Consts.http,
                address=Consts.BackOfficeTestAdress,
                port=Consts.BackOfficeTestPort
            },
            new ConfigHolder
            {
                id = EnvironmentEnum.Production,
                protocol=Consts.http,
                address=Consts.BackOfficeTestAdress,
                port=Consts.BackOfficeTestPort
            },
            new ConfigHolder
            {
                id = EnvironmentEnum.Unkown,
                protocol=Consts.https,
                address=Consts.PortalThirdParty,
                port=Consts.PortalThirdPartyPort
            }
        };

        public static string GetUrl(EnvironmentEnum id)
        {
            var url = Protocol(id)+ Consts.doubleSep + Address(id);
            var port = Port(id);

            // Empty or whitespace-only ports are skipped, so Development yields protocol +
            // doubleSep + address, while Test yields that plus sep and its port.
            if (!string.IsNullOrWhiteSpace(port))
            {
                url += Consts.sep + port;
            }

            return url;
        }

        public static string Protocol(EnvironmentEnum id)
        {
            // FirstOrDefault returns null for an id with no entry, so reading protocol then throws
            // NullReferenceException; Address and Port behave the same way.
            return list.Where(k => k.id == id).FirstOrDefault().protocol;
        }
        public static string Address(EnvironmentEnum id)
        {
            return list.Where(k => k.id == id).FirstOrDefault().address;
        }

        public static string Port(EnvironmentEnum id)
        {
            return list.Where(k => k.id == id).FirstOrDefault().port;
        }

        private class ConfigHolder
        {
            public EnvironmentEnum id { get; set; }
            public string protocol { get; set; }
            public string address { get; set; }
            public string port { get; set; }
        }
    }
}
