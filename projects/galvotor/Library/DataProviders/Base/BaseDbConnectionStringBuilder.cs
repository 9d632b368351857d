using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Reflection;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// base connection string builder. It uses DataMember attribute to access connection properties
    /// </summary>
    public class BaseDbConnectionStringBuilder<CONNECTIONOBJECT> : DbConnectionStringBuilder, IConnectionStringBuilder<CONNECTIONOBJECT>
    where CONNECTIONOBJECT : class, new()
    {
        public BaseDbConnectionStringBuilder()
            : base()
        {
        }

        /// <summary>
        /// properties for this connection
        /// </summary>
        protected Dictionary<string, PropertyInfo> _properties = new Dictionary<string, PropertyInfo>();

        /// <summary>
        /// converts a value to a given type
        /// </summary>
        public static object Convert(object value, Type target)
        {
            // Nullable target types are converted to their underlying type. For example, int?
            // becomes int.
            Type underlyingType = Nullable.GetUnderlyingType(target);
            target = (underlyingType == null) ? target : underlyingType;

            if (target.IsEnum)
            {
                // Enums are parsed from their name or numeric text. The match is case-sensitive.
                return Enum.Parse(target, value.ToString());
            }

            return System.Convert.ChangeType(value, target);
        }

        /// <summary>
        /// returns a dictionary containing the properties of the given type that contains 
        /// a certain attribute, using the attribute as client selector
        /// </summary>
        /// <param name="type">type whose properties are inspected</param>
        /// <param name="keySelector">selects the dictionary key from the attribute</param>
        public static Dictionary<TKEY, PropertyInfo> GetPropertiesByAttrib<TATTRIBUTE, TKEY>(Type type, Func<TATTRIBUTE, TKEY> keySelector) where TATTRIBUTE : Attribute
        {
            Dictionary<TKEY, PropertyInfo> dictionary = new Dictionary<TKEY, PropertyInfo>();

            // Every public property that carries the attribute is included, and inherited
            // attributes count.
            foreach (var p in (from prop in type.GetProperties()
                               where prop.GetCustomAttributes(typeof(TATTRIBUTE), true).Count() > 0
                               select prop))
            {

                var a = p.GetCustomAttributes(typeof(TATTRIBUTE), true).FirstOrDefault() as TATTRIBUTE;
                // Dictionary.Add throws ArgumentException if two properties produce the same key.
                dictionary.Add(keySelector(a), p);
            }
            return dictionary;
        }

        /// <summary>
        /// initializes the connection info from the given type
        /// </summary>
        protected void Init()
        {
            // The property map is built once per builder instance. Calls after that reuse it.
            if (_properties.Count > 0) return;

            Type t = typeof(CONNECTIONOBJECT);
            // Keys are DataMember names, and each one is used as a connection string keyword. A
            // DataMember with no Name gives a null key, which makes Add throw.
            _properties = GetPropertiesByAttrib<DataMemberAttribute, string>(t, m => m.Name);
        }

        /// <summary>
        /// sets the property with the given key from the corresponding connection string value
        /// </summary>
        private void GetValueProperty(
            CONNECTIONOBJECT connection,
            string key,
            string attribute)
        {
            PropertyInfo prop = typeof(CONNECTIONOBJECT).GetProperty(key);
            var value = (string)this[attribute];
            // An empty or missing value is set as string.Empty, which only works for string
            // properties.
            if (string.IsNullOrEmpty(value))
            {
                prop.SetValue(connection, string.Empty);
            }
            else
            {
                prop.SetValue(connection,
                    Convert(value, prop.PropertyType));
            }
        }

        /// <summary>
        /// sets the property with the given key if the connection string contains the attribute
        /// </summary>
        private void GetProperty(
            CONNECTIONOBJECT connection,
            string key, string attribute)
        {

            // Properties whose keyword is absent from the connection string keep the default they
            // had after construction.
            if (ShouldSerialize(attribute))
            {
                GetValueProperty(connection, key, attribute);
            }
        }

        /// <summary>
        /// returns a connection object
        /// </summary>
        public virtual CONNECTIONOBJECT GetConnectionObject()
        {
            this.Init();
            CONNECTIONOBJECT connection = new CONNECTIONOBJECT();

            foreach (var key in _properties.Keys)
            {
                var prop = _properties[key];
                // The first argument is the CLR property name and the second is the connection
                // string keyword.
                GetProperty(connection, prop.Name, key);
            }
            return connection;

        }

        public virtual void SetConnectionObject(CONNECTIONOBJECT connectionObject)
        {
            this.Init();

            var newConnection = new CONNECTIONOBJECT();

            foreach (var key in _properties.Keys)
            {
                var prop = _properties[key];
                // Every mapped keyword is written, including those whose value is null.
                this[key] = prop.GetValue(connectionObject);
            }
        }


        #region IConnectionStringBuilder<CONNECTIONOBJECT> Members

        /// <summary>
        /// This is an explicit implementation so that the interface member maps onto the inherited
        /// DbConnectionStringBuilder.ConnectionString.
        /// </summary>
        string IConnectionStringBuilder<CONNECTIONOBJECT>.ConnectionString
        {
            get { return this.ConnectionString; }
            set { this.ConnectionString = value; }
        }


        #endregion
    }

}
