/*
 * Supplies SAP connector logon settings at runtime. The constructor copies the fields of a
 * SapRfcConnectionObject into one RfcConfigParameters set, and once the object is registered with
 * RfcDestinationManager the connector reads that set through GetParameters.
 */
using SAP.Middleware.Connector;
using System;
/// <summary>
/// RfcDestination
/// responsible for establishing a connection to an ABAP System.
/// </summary>
namespace galvotor.Library.DataProviders.SapRfc
{
    /// <summary>
    /// Example of configuring a destination at runtime.
    /// </summary>
    public class SAPSystemConnect : IDestinationConfiguration
    {
        /// <summary>
        /// Stays empty with the parameterless constructor; only the SapRfcConnectionObject
        /// constructor fills it.
        /// </summary>
        private RfcConfigParameters parms = new RfcConfigParameters();

        public SAPSystemConnect()
        {
        }
        public SAPSystemConnect(SapRfcConnectionObject cfg)
        {
            this.parms = new RfcConfigParameters();

            SetKeyValue(ref parms, RfcConfigParameters.AppServerHost, cfg.ASHOST);
            SetKeyValue(ref parms, RfcConfigParameters.SystemNumber, cfg.SYSNR);
            SetKeyValue(ref parms, RfcConfigParameters.User, cfg.USER);
            SetKeyValue(ref parms, RfcConfigParameters.Password, cfg.PASSWD);
            SetKeyValue(ref parms, RfcConfigParameters.Client, cfg.CLIENT);
            SetKeyValue(ref parms, RfcConfigParameters.Language, cfg.LANG);
            SetKeyValue(ref parms, RfcConfigParameters.SAPRouter, cfg.SAPROUTER);
        }

        /// <summary>
        /// Skips null or empty values, so unset options are left out of the set instead of being
        /// added blank.
        /// </summary>
        private static void SetKeyValue(ref RfcConfigParameters parms, string key, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                parms.Add(key, value);
            }
        }

        /// <summary>
        /// Same rule for optional numbers: null adds nothing, otherwise the number's text is
        /// stored.
        /// </summary>
        private static void SetKeyValue(ref RfcConfigParameters parms, string key, int? value)
        {
            if (value.HasValue)
            {
                parms.Add(key, value.ToString());
            }
        }

        /// <summary>
        /// False, so the connector is told ConfigurationChanged will not be raised.
        /// </summary>
        public bool ChangeEventsSupported()
        {
            return false;
        }

        public event RfcDestinationManager.ConfigurationChangeHandler ConfigurationChanged;

        /// <summary>
        /// Returns the same set whatever destination name is asked for.
        /// </summary>
        public RfcConfigParameters GetParameters(String destinationName)
        {
            return parms;
        }
    }
}
