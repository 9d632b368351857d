/*
 * Converts between a keyword-value connection string and a SapRfcConnectionObject, in either
 * direction. GetSapRfcConnectionObject copies each of ten fixed keys onto the property with the
 * same name, using reflection. SetSapRfcConnectionObject writes those ten properties back as keys.
 * Each key string must match its property name exactly.
 */
using System.Reflection;

namespace galvotor.Library.DataProviders.SapRfc
{
    public class SapRfcConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
    {

        #region MembersAndProps
        
        #endregion

        #region ctor
        public SapRfcConnectionStringBuilder()
        {
        }
        #endregion

        #region Public_Methods
        /// <summary>
        /// Keys missing from the builder are skipped, so those properties keep the new object's
        /// default values.
        /// </summary>
        public SapRfcConnectionObject GetSapRfcConnectionObject()
        {
            SapRfcConnectionObject co = new SapRfcConnectionObject();

            SetSapRfcConnectionObjectProperty(co, "ASHOST");
            SetSapRfcConnectionObjectProperty(co, "NAME");
            SetSapRfcConnectionObjectProperty(co, "SYSID");
            SetSapRfcConnectionObjectProperty(co, "SYSNR");
            SetSapRfcConnectionObjectProperty(co, "CLIENT");
            SetSapRfcConnectionObjectProperty(co, "USER");
            SetSapRfcConnectionObjectProperty(co, "PASSWD");
            SetSapRfcConnectionObjectProperty(co, "LANG");
            SetSapRfcConnectionObjectProperty(co, "SAPROUTER");
            SetSapRfcConnectionObjectProperty(co, "RFC_READ_TABLE_FUNCTION_NAME");

            return co;
        }

        /// <summary>
        /// Assigns all ten keys unconditionally. In the base builder, assigning null removes that
        /// key instead of storing it.
        /// </summary>
        public void SetSapRfcConnectionObject(SapRfcConnectionObject SapRfcConnectionObject)
        {
            this["ASHOST"] = SapRfcConnectionObject.ASHOST;
            this["NAME"] = SapRfcConnectionObject.NAME;
            this["SYSID"] = SapRfcConnectionObject.SYSID;
            this["SYSNR"] = SapRfcConnectionObject.SYSNR;
            this["CLIENT"] = SapRfcConnectionObject.CLIENT;
            this["USER"] = SapRfcConnectionObject.USER;
            this["PASSWD"] = SapRfcConnectionObject.PASSWD;
            this["LANG"] = SapRfcConnectionObject.LANG;
            this["SAPROUTER"] = SapRfcConnectionObject.SAPROUTER;
            this["RFC_READ_TABLE_FUNCTION_NAME"] = SapRfcConnectionObject.RFC_READ_TABLE_FUNCTION_NAME;
        }

        #endregion

        #region Private_Methods
        private void SetSapRfcConnectionObjectProperty(SapRfcConnectionObject co, string propName)
        {
            // ShouldSerialize is true only when the key is present. This matters because reading a
            // missing key through the base indexer throws.
            if (ShouldSerialize(propName))
            {
                SetPropToSpecifiedValue(co, propName);
            }
        }
        private void SetPropToSpecifiedValue(SapRfcConnectionObject co, string propName)
        {
            // GetProperty returns null when no public property has this exact name, so every key
            // passed in must match a property.
            PropertyInfo _property = typeof(SapRfcConnectionObject).GetProperty(propName);
            string value = (string)this[propName];
            // Null and empty both become string.Empty, so this path never assigns null to the
            // object.
            if (string.IsNullOrEmpty(value))
            {
                _property.SetValue(co, string.Empty);
            }
            else
            {
                _property.SetValue(co, value);
            }
        }

        #endregion
    }
}
