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
        /// Builds a settings object from the keys currently held. Keys are matched without regard
        /// to case.
        /// </summary>
        public DB2ConnectionObject GetDB2ConnectionObject()
        {
            DB2ConnectionObject sapRfcConnectionObject = new DB2ConnectionObject();
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.Server));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.Database));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.UID));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.PWD));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.MaxPoolSize));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.MinPoolSize));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.Pooling));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.ConnectionLifetime));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.ConnectionReset));
            SetValueToConnectionString(sapRfcConnectionObject, nameof(DB2ConnectionObject.CurrentSchema));
            return sapRfcConnectionObject;
        }

        /// <summary>
        /// Writes every setting into the builder and replaces any existing values for these keys.
        /// </summary>
        public void SetDB2ConnectionObject(DB2ConnectionObject SapRfcConnectionObject)
        {
            // Assigning null through the indexer removes the key, so null properties do not
            // round-trip as empty entries.
            this[nameof(DB2ConnectionObject.Server)] = SapRfcConnectionObject.Server;
            this[nameof(DB2ConnectionObject.Database)] = SapRfcConnectionObject.Database;
            this[nameof(DB2ConnectionObject.UID)] = SapRfcConnectionObject.UID;
            this[nameof(DB2ConnectionObject.PWD)] = SapRfcConnectionObject.PWD;
            this[nameof(DB2ConnectionObject.MaxPoolSize)] = SapRfcConnectionObject.MaxPoolSize;
            this[nameof(DB2ConnectionObject.MinPoolSize)] = SapRfcConnectionObject.MinPoolSize;
            this[nameof(DB2ConnectionObject.Pooling)] = SapRfcConnectionObject.Pooling;
            this[nameof(DB2ConnectionObject.ConnectionLifetime)] = SapRfcConnectionObject.ConnectionLifetime;
            this[nameof(DB2ConnectionObject.ConnectionReset)] = SapRfcConnectionObject.ConnectionReset;
            this[nameof(DB2ConnectionObject.CurrentSchema)] = SapRfcConnectionObject.CurrentSchema;
        }

        private void SetValueFromConnectionString(DB2ConnectionObject sapRfcConnectionObject, string PropertyName)
        {
            // Property names double as connection string keys, so renaming a property changes the
            // key it reads and writes.
            PropertyInfo propertyInfo = typeof(DB2ConnectionObject).GetProperty(PropertyName);
            // The indexer throws for a key that is not present, which is why callers check
            // ShouldSerialize first. The cast requires the stored value to be a string.
            string text = (string)this[PropertyName];
            // A present but empty value becomes string.Empty and never null.
            if (string.IsNullOrEmpty(text))
            {
                propertyInfo.SetValue(sapRfcConnectionObject, string.Empty);
            }
            else
            {
                propertyInfo.SetValue(sapRfcConnectionObject, text);
            }
        }

        private void SetValueToConnectionString(DB2ConnectionObject sapRfcConnectionObject, string PropertyName)
        {
            // ShouldSerialize is true only when the key is present, so keys absent from the string
            // leave the property as the new object holds it.
            if (ShouldSerialize(PropertyName))
            {
                SetValueFromConnectionString(sapRfcConnectionObject, PropertyName);
            }
        }
    }
}
