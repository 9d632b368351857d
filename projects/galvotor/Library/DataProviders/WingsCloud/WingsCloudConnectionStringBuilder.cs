/*
 * Converts between connection string text and WingsCloudConnectionObject. The base
 * DbConnectionStringBuilder splits the string into key/value pairs. GetConnectionObject copies
 * each key that is present into the property of the same name through reflection, and
 * SetConnectionObject writes the properties back under those names.
 */
using System.Data.Common;

namespace galvotor.Library.DataProviders.WingsCloud
{
    /// <summary>
    /// Class that defines the structure of the connectionstring an how to construct and deconstruct the string.
    /// </summary>
    public class WingsCloudConnectionStringBuilder : DbConnectionStringBuilder
    {
        public WingsCloudConnectionStringBuilder()
        { }
        /// <summary>
        /// Return a connection object matching this string
        /// </summary>
        public WingsCloudConnectionObject GetConnectionObject()
        {
            var result = new WingsCloudConnectionObject();

            // A key missing from the string leaves its property null; for "Endpoint=x;Username=u",
            // only Endpoint and Username are set.
            CheckAndParseToResultObject(result, nameof(WingsCloudConnectionObject.Endpoint));
            CheckAndParseToResultObject(result, nameof(WingsCloudConnectionObject.RootPath));
            CheckAndParseToResultObject(result, nameof(WingsCloudConnectionObject.DossierID));
            CheckAndParseToResultObject(result, nameof(WingsCloudConnectionObject.Username));
            CheckAndParseToResultObject(result, nameof(WingsCloudConnectionObject.Password));

            return result;
        }
        /// <summary>
        /// Set the properties of the webservice object to the connectionstring
        /// </summary>
        public void SetConnectionObject(WingsCloudConnectionObject WingsCloudConnectionObject)
        {
            // Assigning null through the indexer removes the key, so unset properties do not
            // appear in the resulting string.
            this[nameof(WingsCloudConnectionObject.Endpoint)] = WingsCloudConnectionObject.Endpoint;
            this[nameof(WingsCloudConnectionObject.RootPath)] = WingsCloudConnectionObject.RootPath;
            this[nameof(WingsCloudConnectionObject.DossierID)] = WingsCloudConnectionObject.DossierID;           
            this[nameof(WingsCloudConnectionObject.Password)] = WingsCloudConnectionObject.Password;
            this[nameof(WingsCloudConnectionObject.Username)] = WingsCloudConnectionObject.Username; 
        }
        private void CheckAndParseToResultObject(WingsCloudConnectionObject serviceConnectionObject, string propertyName)
        {
            // ShouldSerialize reports whether the key exists in this builder, so absent keys are
            // skipped rather than read.
            if (this.ShouldSerialize(propertyName))
            {
                // All five names passed in by GetConnectionObject take the string branch.
                if (propertyName == "UseIntergratedSecurity")
                    ParseAndSetBoolPropValue(serviceConnectionObject, propertyName);
                else
                    ParseAndSetStringPropValue(serviceConnectionObject, propertyName);
            }
        }
        private void ParseAndSetStringPropValue(WingsCloudConnectionObject wingsCloudConnectionObject, string propertyName)
        {
            // The name must match a public property of WingsCloudConnectionObject for the value to
            // be set.
            var prop = typeof(WingsCloudConnectionObject).GetProperty(propertyName);
            var result = (string)this[propertyName];
            prop.SetValue(wingsCloudConnectionObject, result);
        }
        private void ParseAndSetBoolPropValue(WingsCloudConnectionObject wingsCloudConnectionObject, string propertyName)
        {
            var prop = typeof(WingsCloudConnectionObject).GetProperty(propertyName);
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // for anything else.
            var result = bool.Parse((string)this[propertyName]);
            prop.SetValue(wingsCloudConnectionObject, result);
        }
    }
}
