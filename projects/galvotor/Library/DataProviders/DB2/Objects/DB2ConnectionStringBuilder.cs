/*
 * Converts between connection-string key/value pairs and a DB2ConnectionObject, using the property
 * names themselves as the keys. GetDB2ConnectionObject reads up to ten keys from the builder into
 * a new object. SetDB2ConnectionObject writes the same ten properties back as keys. Reading uses
 * reflection, so each key must match a public property name on DB2ConnectionObject.
 */
using System.Data.Common;
using System.Reflection;

namespace galvotor.Library.DataProviders.DB2.Objects
{
    public class DB2ConnectionStringBuilder : DbConnectionStringBuilder
    {
        public DB2ConnectionStringBuilder()
        {
        }

        /// <summary>
        /// Keys absent from the connection string are skipped, so those properties keep whatever
        /// the new object starts with.
        /// </summary>
        public DB2ConnectionObject GetDB2ConnectionObject()
        {
            DB2ConnectionObject connectionObject = new DB2ConnectionObject();
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.Server));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.Database));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.UID));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.PWD));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.MaxPoolSize));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.MinPoolSize));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.Pooling));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.ConnectionLifetime));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.ConnectionReset));
            SetValueToConnectionString(connectionObject, nameof(DB2ConnectionObject.CurrentSchema));
            return connectionObject;
        }

        /// <summary>
        /// Every one of the ten keys is assigned, even when the value is empty. On
        /// DbConnectionStringBuilder, assigning null removes the key rather than storing it.
        /// </summary>
        public void SetDB2ConnectionObject(DB2ConnectionObject connectionObject)
        {
            this[nameof(DB2ConnectionObject.Server)] = connectionObject.Server;
            this[nameof(DB2ConnectionObject.Database)] = connectionObject.Database;
            this[nameof(DB2ConnectionObject.UID)] = connectionObject.UID;
            this[nameof(DB2ConnectionObject.PWD)] = connectionObject.PWD;
            this[nameof(DB2ConnectionObject.MaxPoolSize)] = connectionObject.MaxPoolSize;
            this[nameof(DB2ConnectionObject.MinPoolSize)] = connectionObject.MinPoolSize;
            this[nameof(DB2ConnectionObject.Pooling)] = connectionObject.Pooling;
            this[nameof(DB2ConnectionObject.ConnectionLifetime)] = connectionObject.ConnectionLifetime;
            this[nameof(DB2ConnectionObject.ConnectionReset)] = connectionObject.ConnectionReset;
            this[nameof(DB2ConnectionObject.CurrentSchema)] = connectionObject.CurrentSchema;
        }

        private void SetValueFromConnectionString(DB2ConnectionObject connectionObject, string PropertyName)
        {
            PropertyInfo propertyInfo = typeof(DB2ConnectionObject).GetProperty(PropertyName);
            // The stored value is cast to string, so a key whose stored value is not a string
            // makes this cast throw.
            string text = (string)this[PropertyName];
            // Both null and "" end up as string.Empty on the property, so a blank key reads back
            // the same as an empty one.
            if (string.IsNullOrEmpty(text))
            {
                propertyInfo.SetValue(connectionObject, string.Empty);
            }
            else
            {
                propertyInfo.SetValue(connectionObject, text);
            }
        }

        private void SetValueToConnectionString(DB2ConnectionObject connectionObject, string PropertyName)
        {
            // For the base builder, ShouldSerialize is true only when the key is present. An
            // absent key therefore never reaches the indexer lookup in
            // SetValueFromConnectionString.
            if (ShouldSerialize(PropertyName))
            {
                SetValueFromConnectionString(connectionObject, PropertyName);
            }
        }
    }
}
