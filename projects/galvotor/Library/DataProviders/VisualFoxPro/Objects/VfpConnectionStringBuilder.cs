/*
 * Maps between a connection string and a VfpConnectionObject. GetConnectionObject reads each known
 * key that is present in the builder and sets the matching property by reflection, converting the
 * text to that property's type. SetConnectionObject writes all four properties back under their
 * keys. The interface's ConnectionString simply forwards to the builder's own.
 */
using System;
using System.Reflection;
using System.Data.Common;
using System.Data.SqlClient;

namespace galvotor.Library.DataProviders.VisualFoxPro.Objects
{
    public class VfpConnectionStringBuilder : DbConnectionStringBuilder, IConnectionStringBuilder<VfpConnectionObject>
    {
        public VfpConnectionStringBuilder() { }

        /// <summary>
        /// Enums are parsed by name or number from the value's text, so "general" and "1" both give
        /// CollatingSequenceType.general. Other types go through ChangeType.
        /// </summary>
        public static object Convert(object value, Type target)
        {
            if (target.IsEnum)
                return Enum.Parse(target, value.ToString());

            return System.Convert.ChangeType(value, target);
        }

        public VfpConnectionObject GetConnectionObject()
        {
            VfpConnectionObject connection = new VfpConnectionObject();

            // Each pair is a property name and then a connection string key. DSN and Provider use
            // the same resolved text for both.
            SetPropertyIfExists(connection, StringResolver.ResolveString(0x168E0D08), StringResolver.ResolveString(0x168E0D30));
            SetPropertyIfExists(connection, StringResolver.ResolveString(0x168E0D5F), StringResolver.ResolveString(0x168E0D4E));
            SetPropertyIfExists(connection, StringResolver.ResolveString(0x168E0D7C), StringResolver.ResolveString(0x168E0D7C));
            SetPropertyIfExists(connection, StringResolver.ResolveString(0x168E0D6A), StringResolver.ResolveString(0x168E0D6A));
            return connection;
        }

        public void SetConnectionObject(VfpConnectionObject connectionObject)
        {
            this[StringResolver.ResolveString(0x168E0D6A)] = connectionObject.Provider;
            this[StringResolver.ResolveString(0x168E0D4E)] = connectionObject.DataSource;
            // The enum value is stored as is, and is read back as text through Convert.
            this[StringResolver.ResolveString(0x168E0D30)] = connectionObject.CollatingSequence;
            this[StringResolver.ResolveString(0x168E0D7C)] = connectionObject.DSN;
        }

        private void SetProperty(VfpConnectionObject connection, string propertyName, string key)
        {
            PropertyInfo pi = typeof(VfpConnectionObject).GetProperty(propertyName);
            string value = (string)this[key];

            // An empty or missing value is set as an empty string without conversion.
            if (string.IsNullOrEmpty(value))
            {
                pi.SetValue(connection, string.Empty, null);
                return;
            }

            pi.SetValue(connection, Convert(value, pi.PropertyType), null);
        }

        private void SetPropertyIfExists(VfpConnectionObject connection, string propertyName, string key)
        {
            // Only keys present in the builder are copied, so absent keys leave the object's
            // defaults.
            if (ShouldSerialize(key))
                SetProperty(connection, propertyName, key);
        }

        string IConnectionStringBuilder<VfpConnectionObject>.ConnectionString
        {
            get { return this.ConnectionString; }
            set { this.ConnectionString = value; }
        }
    }
}
