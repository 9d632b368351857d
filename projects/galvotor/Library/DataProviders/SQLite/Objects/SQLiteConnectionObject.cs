/*
 * Holds SQLite connection settings as string properties and copies them into a connection string
 * builder. Each property carries a DataMember name that serves as its key, plus Category,
 * DisplayName and Description attributes that group and label it for a property editor reading
 * System.ComponentModel attributes. SetConnectionObject calls base.Init and builds, by reflection,
 * a one-time map from each DataMember name to a "don't overwrite" flag. It then walks the base
 * class's _properties and writes each value through the builder's indexer, skipping null or blank
 * values unless the flag is set.
 */
using galvotor.Library.DataProviders.Base;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.Serialization;

namespace galvotor.Library.DataProviders.SQLite.Objects
{
    /// <summary>
    /// Every value is kept as text, so flags like ReadOnly are "True" or "False" strings rather
    /// than booleans, and a property left null means not set.
    /// </summary>
    public class SQLiteConnectionObject
    {
        public SQLiteConnectionObject() { }

        private string _dataSource = string.Empty;
        /// <summary>
        /// The DataMember Name, not the property name, is the key SetConnectionObject looks up. The
        /// empty-string default counts as blank, so an unset data source is not copied.
        /// </summary>
        [DataMember(IsRequired = true, Name = "Data Source")]
        [System.ComponentModel.Category("00. Connection")]
        [System.ComponentModel.DisplayName("Data Source")]
        [System.ComponentModel.Description("Specifies the location of the database. An SQLite database is normally stored on disk (e.g. C:\\mydb.db) but the database can also be stored in memory (use Data Source=:memory:)")]
        public string DataSource { get { return _dataSource; } set { _dataSource = value; } }

        /// <summary>
        /// Starts as "True", a non-blank value, so a new object copies a read-only setting into the
        /// builder unless the caller changes it.
        /// </summary>
        private string _readOnly = "True";
        [System.ComponentModel.Category("00. Connection")]
        [System.ComponentModel.DisplayName("Read Only")]
        [System.ComponentModel.Description("Specifies is the connection is read-only. Values: True or False)")]
        [DataMember(Name = "Read Only")]
        public string ReadOnly { get { return _readOnly; } set { _readOnly = value; } }

        /// <summary>
        /// Null by default, and null is skipped when copying. PasswordPropertyText asks a property
        /// editor to mask the value.
        /// </summary>
        private string _password;
        [System.ComponentModel.Category("00. Connection")]
        [System.ComponentModel.Description("Specifies is the connection is read-ony. Values: True or False)")]
        [DataMember(Name = "Password")]
        [System.ComponentModel.DisplayName("Password")]
        [System.ComponentModel.PasswordPropertyText(true)]
        public string Password { get { return _password; } set { _password = value; } }

        /// <summary>
        /// This and the other advanced settings start null, so they reach the builder only once
        /// given a non-blank value.
        /// </summary>
        private string _version;
        [System.ComponentModel.DisplayName("Version")]
        [System.ComponentModel.Category("10. Advanced settings")]
        [DataMember(Name = "Version")]
        [System.ComponentModel.Description("Specifies the version")]
        public string Version { get { return _version; } set { _version = value; } }


        private string _pooling;
        [System.ComponentModel.Category("10. Advanced settings")]
        [DataMember(Name = "Pooling")]
        [System.ComponentModel.Description("Specifies whether pooling is enabled. Values: True or False")]
        [System.ComponentModel.DisplayName("Pooling")]
        public string Pooling { get { return _pooling; } set { _pooling = value; } }

        private string _pageSize;
        [System.ComponentModel.DisplayName("Page Size")]
        [System.ComponentModel.Description("Specifies the page size in bytes.")]
        [DataMember(Name = "Page Size")]
        [System.ComponentModel.Category("10. Advanced settings")]
        public string PageSize { get { return _pageSize; } set { _pageSize = value; } }

        private string _cacheSize;
        [System.ComponentModel.DisplayName("Cache Size")]
        [DataMember(Name = "Cache Size")]
        [System.ComponentModel.Category("10. Advanced settings")]
        [System.ComponentModel.Description("The Cache Size value represents the amount of data pages that are held in memory. Try increase this value for speed improvements but don't forget to keep track of the applications memory usage.")]
        public string CacheSize { get { return _cacheSize; } set { _cacheSize = value; } }

        /// <summary>
        /// Defaults to "True" like ReadOnly, so it is copied even when the caller never touches it.
        /// </summary>
        private string _failIfMissing = "True";
        [System.ComponentModel.Description("Specifies the behavoir when a file doesnot exist. Values: True or False. If the database file doesn't exist, the default behaviour is to create a new file. Use the following parameter to raise an error instead of creating a new database file.")]
        [System.ComponentModel.Category("10. Advanced settings")]
        [DataMember(Name = "FailIfMissing")]
        [System.ComponentModel.DisplayName("FailIfMissing")]
        public string FailIfMissing { get { return _failIfMissing; } set { _failIfMissing = value; } }

        private string _useUTF8Encoding;
        [System.ComponentModel.DisplayName("UTF8")]
        [DataMember(Name = "UTF8Encoding")]
        [System.ComponentModel.Category("10. Advanced settings")]
        [System.ComponentModel.Description("Specifies whether to use UTF8 encoding [UTF8Encoding]. Values: True or False.")]
        public string UTF8Encoding { get { return _useUTF8Encoding; } set { _useUTF8Encoding = value; } }

        private string _useUTF16Encoding;
        [System.ComponentModel.Category("10. Advanced settings")]
        [System.ComponentModel.DisplayName("UTF 16")]
        [DataMember(Name = "UTF16Encoding")]
        [System.ComponentModel.Description("Specifies whether to use UTF16 encoding [UTF16Encoding]. Values: True or False.")]
        public string UTF16Encoding { get { return _useUTF16Encoding; } set { _useUTF16Encoding = value; } }
    }

    /// <summary>
    /// A connection string builder for SQLite
    /// </summary>
    public class SQLiteConnectionStringBuilder : BaseDbConnectionStringBuilder<SQLiteConnectionObject>
    {
        /// <summary>
        /// Maps each DataMember name to true when the property's Description starts with "doesn't
        /// overwrite default value", compared case-insensitively. It is filled on the first
        /// SetConnectionObject call. No Description in this class starts that way, so every entry
        /// here is false.
        /// </summary>
        Dictionary<string, bool> propertyDontOverwriteSetting = new Dictionary<string, bool>();
        /// <summary>
        /// Fresh instance holding the initial values above, with ReadOnly and FailIfMissing set to
        /// "True" and DataSource empty.
        /// </summary>
        SQLiteConnectionObject defaults = new SQLiteConnectionObject();
        /// <summary>
        /// A connection string builder class for SQLite
        /// </summary>
        public SQLiteConnectionStringBuilder()
        {
        }

        /// <summary>
        /// Copies the settings of connectionObject into this builder. For any key whose new value
        /// is skipped, whatever the builder already holds is left untouched by this call.
        /// </summary>
        public override void SetConnectionObject(SQLiteConnectionObject connectionObject)
        {
            // Init runs before the loop, which reads this._properties from the base class.
            base.Init();

            // The Count == 0 check makes the reflection run only on the first call for this
            // builder. Properties without DataMember are left out, and each kept name comes from
            // the attribute's Name.
            if (propertyDontOverwriteSetting.Count == 0)
                propertyDontOverwriteSetting = typeof(SQLiteConnectionObject).GetProperties()
                    .Where(x =>
                        x.GetCustomAttributes(typeof(System.Runtime.Serialization.DataMemberAttribute), false) != null &&
                        x.GetCustomAttributes(typeof(System.Runtime.Serialization.DataMemberAttribute), false).Count() > 0)
                    .Select(x => new
                    {
                        DoNotOverwriteDefualt = x.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) != null &&
                            x.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false).Count() > 0 &&
                            ((System.ComponentModel.DescriptionAttribute)x.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)[0]).Description.ToLower().StartsWith("doesn't overwrite default value") == true,
                            Name = ((DataMemberAttribute)x.GetCustomAttributes(typeof(DataMemberAttribute), false)[0]).Name
                    })
                    .ToDictionary(x => x.Name.ToString(), x => x.DoNotOverwriteDefualt);

            // Every key in _properties must also be in propertyDontOverwriteSetting, because the
            // Dictionary indexer below throws KeyNotFoundException on a missing key.
            foreach (var prop in this._properties.Keys)
            {
                var dataMemberProperty = this._properties[prop];
                object val = dataMemberProperty.GetValue(connectionObject);
                object valDefault = dataMemberProperty.GetValue(defaults);


                // A flagged property is written even when null or blank; otherwise only non-blank
                // text is written. For example, ReadOnly "True" is written, while Password null
                // and CacheSize "  " are both skipped.
                if (this.propertyDontOverwriteSetting[prop])
                    this[prop] = val;
                else if (val != null && !string.IsNullOrWhiteSpace(val.ToString()))
                    this[prop] = val;
            }
        }
    }


}
