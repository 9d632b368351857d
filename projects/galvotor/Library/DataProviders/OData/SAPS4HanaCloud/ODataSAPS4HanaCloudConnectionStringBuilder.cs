/*
 * Converts between a connection string and the connection object. GetConnectionObject copies each
 * key present in the builder onto the object property of the same name by reflection. Keys that
 * are absent leave the object's defaults untouched. SetConnectionObject writes the endpoint and
 * the scheme, then only the credential keys of the chosen scheme, so a round trip drops the
 * credentials of every other scheme.
 */
using System.Data.Common;
using System.Reflection;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class ODataSAPS4HanaCloudConnectionStringBuilder : DbConnectionStringBuilder
    {
        /// <summary>
        /// These are the scheme names SetConnectionObject compares against. The comparison there is
        /// case-sensitive, so "basic" matches none of them.
        /// </summary>
        public const string PropModeBasicAuthentication = "Basic";
        public const string PropModeAPIKeyAuthentication = "APIKey";
        public const string PropModeCustomHeader1Authentication = "CustomHeader1";

        /// <summary>
        /// These are resolved once at type initialisation. Each value is used both as a
        /// connection-string key and as the name of the connection object property it is copied
        /// into, so the two must agree.
        /// </summary>
        private static readonly string PropMode = StringDecoder.GetString(1113726292);
        private static readonly string PropEndPoint = StringDecoder.GetString(1113726333);
        private static readonly string PropAPIKey = StringDecoder.GetString(1113726348);
        private static readonly string PropUserName = StringDecoder.GetString(1113726361);
        private static readonly string PropPassword = StringDecoder.GetString(1113726376);
        private static readonly string PropCustomHeader1Key = StringDecoder.GetString(1113726395);
        private static readonly string PropCustomHeader1Value = StringDecoder.GetString(1113726402);

        public ODataSAPS4HanaCloudConnectionStringBuilder()
        {

        }

        #region Different ways to convert connectionobject to string / to convert a string to a connection object
        public ODataSAPS4HanaCloudConnectionObject GetConnectionObject()
        {
            ODataSAPS4HanaCloudConnectionObject odataconnectionobject = new ODataSAPS4HanaCloudConnectionObject();
            PropertyAssignment(odataconnectionobject, PropMode);
            PropertyAssignment(odataconnectionobject, PropEndPoint);
            PropertyAssignment(odataconnectionobject, PropAPIKey);
            PropertyAssignment(odataconnectionobject, PropUserName);
            PropertyAssignment(odataconnectionobject, PropPassword);
            PropertyAssignment(odataconnectionobject, PropCustomHeader1Key);
            PropertyAssignment(odataconnectionobject, PropCustomHeader1Value);
            
            return odataconnectionobject;
        }

        public void SetConnectionObject(ODataSAPS4HanaCloudConnectionObject ODataSAPS4HanaCloudConnectionObject)
        {
            this[PropEndPoint] = ODataSAPS4HanaCloudConnectionObject.EndPoint;
            this[PropMode] = ODataSAPS4HanaCloudConnectionObject.AuthenticationType;

            // Only one scheme's credentials are written. Example: with scheme APIKey the string
            // holds the endpoint, the mode and the API key, and the user name and password stay
            // out. A scheme matching none of the three stores only the endpoint and the mode.
            if (ODataSAPS4HanaCloudConnectionObject.AuthenticationType == "Basic")
            {
                this[PropUserName] = ODataSAPS4HanaCloudConnectionObject.UserName;
                this[PropPassword] = ODataSAPS4HanaCloudConnectionObject.Password;
            } else if (ODataSAPS4HanaCloudConnectionObject.AuthenticationType == "APIKey")
            {
                this[PropAPIKey] = ODataSAPS4HanaCloudConnectionObject.APIKey;
            } else if (ODataSAPS4HanaCloudConnectionObject.AuthenticationType == "CustomHeader1")
            {
                this[PropCustomHeader1Key] = ODataSAPS4HanaCloudConnectionObject.CustomHeader1Key;
                this[PropCustomHeader1Value] = ODataSAPS4HanaCloudConnectionObject.CustomHeader1Value;
            }
        }
        #endregion

        private void PropertyAssignment(ODataSAPS4HanaCloudConnectionObject conn, string propertyname)
        {
            // ShouldSerialize is true only when the key is present in the builder, so missing keys
            // never overwrite the object's defaults.
            if (ShouldSerialize(propertyname))
            {
                SetPropertyValue(conn, propertyname);
            }
        }

        private void SetPropertyValue(ODataSAPS4HanaCloudConnectionObject conn, string propertyname)
        {
            // GetProperty matches the key text against public property names case-sensitively.
            PropertyInfo currentpropertyinfo = typeof(ODataSAPS4HanaCloudConnectionObject).GetProperty(propertyname);

            // Values parsed from a connection string are strings, which this cast relies on.
            string currentvalue = (string)this[propertyname];

            currentpropertyinfo.SetValue(conn, currentvalue);
        }
    }
}
