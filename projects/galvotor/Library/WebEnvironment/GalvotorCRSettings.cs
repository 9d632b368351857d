using System.Configuration;

namespace galvotor.Library.WebEnvironment
{
    /// <summary>
    /// Address of the corporate-rating service host (its SignalR hubs lie below it). It comes
    /// from the setting CRApiUrl in the program's configuration file, read on first use; without
    /// that setting the service is looked for on this machine.
    /// </summary>
    public static class GalvotorCRSettings
    {
        public const string CRApiUrlSettingName = "CRApiUrl";

        private static string _crApiUrl = null;

        public static string CRApiUrl
        {
            get
            {
                if (_crApiUrl == null)
                {
                    string configured = ConfigurationManager.AppSettings[CRApiUrlSettingName];
                    _crApiUrl = string.IsNullOrWhiteSpace(configured) ? @"http://localhost" : configured;
                }
                return _crApiUrl;
            }
            set { _crApiUrl = value; }
        }
    }
}
