/*
 * Turns a PostgreSQLConnectionObject into connection-string entries through the inherited indexer,
 * keyed by the names in the inherited _properties map. Each value is read by reflection from the
 * given object and from a freshly built comparison instance. Bool-typed properties are always
 * written, while any other property is written only when it differs from that default.
 */
using galvotor.Library.DataProviders.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.DataProviders.PostgreSQL.Objects
{
    public class PostgreSQLConnectionStringBuilder : BaseDbConnectionStringBuilder<PostgreSQLConnectionObject>
    {
        public PostgreSQLConnectionStringBuilder()
        {

        }

        // map specifiers to whether it is a true/false value
        Dictionary<string, bool> _boolProperties = new Dictionary<string, bool>();
        /// <summary>
        /// Holds the constructor defaults that each value is compared against.
        /// </summary>
        PostgreSQLConnectionObject _comparisonObject = new PostgreSQLConnectionObject();


        // This sets the connection object from user input
        public override void SetConnectionObject(PostgreSQLConnectionObject connectionObject)
        {
            Init();
            if (_boolProperties.Count == 0)
            {
                _boolProperties = typeof(PostgreSQLConnectionObject).GetProperties().Where(x => x.PropertyType == typeof(bool)).Select(y => new { IsBool = true, propName = y.Name }).ToDictionary(z => z.propName, a => a.IsBool);
            }
            foreach (var propertyName in _properties.Keys)
            {
                var prop = _properties[propertyName];
                var newValue = prop.GetValue(connectionObject);
                var defaultValue = prop.GetValue(_comparisonObject);
                if (_boolProperties.TryGetValue(propertyName, out var isBool) && isBool)
                {
                    this[propertyName] = newValue;
                }
                else
                {
                    // E.g. Port 5432 equals the default and is skipped; 5433 is written.
                    if (!newValue.Equals(defaultValue))
                        this[propertyName] = newValue;
                }
            }
        }
    }
}
