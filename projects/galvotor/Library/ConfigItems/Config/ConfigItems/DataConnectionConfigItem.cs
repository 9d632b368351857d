/*
 * Holds one data-connection setting and turns it into a working IDataProvider. Two registries feed
 * it: AddDataProviderType pairs a connection kind with a provider Type, and AddDataProvider stores
 * ready provider instances under an id. For KnownConnection, GetDataProvider returns the stored
 * instance named by DataProviderId. For the other listed kinds it resolves a Type through
 * GetProviderType (registered pairs first, DataProviderTypeMap second), creates it, calls Init and
 * hands it the connection string. That string is kept as a template with encrypted placeholders
 * and rebuilt by GetConnectionString, and IsValid runs the same lookups ahead of time.
 */
using galvotor.Library.Assemblies;
using galvotor.Library.BaseObjects;
using galvotor.Library.DataProviders;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    /// <summary>
    /// The setting itself lives in Value (DataConnectionProperties), and the typed properties below
    /// read and write through it and raise OnValueChanged. The two registries are plain fields of
    /// this object and are not part of Value.
    /// </summary>
    public class DataConnectionConfigItem : ConfigItemBase<DataConnectionProperties>
    {
        /// <summary>
        /// Provider types by connection kind. A kind may have several types, but each (kind, Type)
        /// pair appears once because AddDataProviderType skips repeats, and GetProviderType scans
        /// this list in insertion order.
        /// </summary>
        private List<DataProviderTypeHolder> _dataProviderTypeList = new List<DataProviderTypeHolder>();
        /// <summary>
        /// Ready provider instances, one holder per id. AddDataProvider updates an existing holder
        /// instead of adding a second one, so a lookup by id finds at most one.
        /// </summary>
        private List<DataProviderHolder> _dataProviderList = new List<DataProviderHolder>();

        public DataConnectionConfigItem()
        {
            this.Type = ConfigItemTypeEnum.DataConnection;
        }

        /// <summary>
        /// Registers a provider Type for any kind except KnownConnection, which is refused because
        /// those connections are resolved by id from stored instances, not by creating a Type. A
        /// Type that does not implement IDataProvider is refused with ArgumentException, since
        /// CreateDataProvider casts the created instance to IDataProvider.
        /// </summary>
        public void AddDataProviderType(DataConnectionTypeEnum dataConnectionType, Type dataProviderType)
        {
            // Validate//
            if (dataConnectionType == DataConnectionTypeEnum.KnownConnection)
            {
                throw new ArgumentException("Creating and adding a KnownConnection is not allowed, use the AddDataProvider method to do that.");
            }
            if (typeof(IDataProvider).IsAssignableFrom(dataProviderType) == false)
            {
                throw new ArgumentException("The given Type (" + dataProviderType.FullName + ") does not implement the required Interface " + typeof(IDataProvider).FullName);
            }
            // A repeat of an already registered (kind, Type) pair is ignored, so registering the
            // same pair twice has no further effect.
            if (!this._dataProviderTypeList.Where((DataProviderTypeHolder x) => x.DataConnectionType == dataConnectionType && x.DataProviderType == dataProviderType).Any())
            {
                DataProviderTypeHolder dataProviderTypeHolder = new DataProviderTypeHolder();
                dataProviderTypeHolder.SetValue(dataConnectionType);
                dataProviderTypeHolder.SetValue(dataProviderType);

                this._dataProviderTypeList.Add(dataProviderTypeHolder);
            }
        }

        /// <summary>
        /// Adds or updates by id. A new id gets a new holder appended to the list; a known id keeps
        /// its existing holder, and only its provider and display name are replaced. Ids compare
        /// with ordinal, case-sensitive string equality, so "Main" and "main" are two entries.
        /// </summary>
        public void AddDataProvider(string id, IDataProvider dataProvider, ILocalizedString displayName)
        {
            DataProviderHolder dataProviderHolder = this._dataProviderList.Where(x => x.DataProviderId == id).FirstOrDefault();
            if (dataProviderHolder == null)
            {
                dataProviderHolder = new DataProviderHolder();
                dataProviderHolder.SetValue(id);

                this._dataProviderList.Add(dataProviderHolder);
            }
            dataProviderHolder.SetValue(dataProvider);
            dataProviderHolder.SetValue(displayName);
        }

        /// <summary>
        /// Returns the live list typed as IEnumerable rather than a copy. Later registrations show
        /// up in it, and registering while a caller is enumerating makes that enumeration throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<DataProviderHolder> DataProviders
        {
            get
            {
                return this._dataProviderList.AsEnumerable();
            }
        }

        /// <summary>
        /// The same live view as DataProviders, over the type registry.
        /// </summary>
        public IEnumerable<DataProviderTypeHolder> DataProviderTypes
        {
            get
            {
                return this._dataProviderTypeList.AsEnumerable();
            }
        }

        public override DataConnectionProperties Value
        {
            get
            {
                // Creates the properties object on first read, so the wrappers below never
                // dereference null. Assigning null is accepted, and the next read replaces it with
                // a fresh, empty instance.
                if (base.Value == null)
                {
                    base.Value = new DataConnectionProperties();
                }
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// Like ProviderTypeDescriptor and DataProviderId, this wraps Value and raises
        /// OnValueChanged after each write. It picks the branch taken by GetDataProvider, IsValid
        /// and GetConnectionStringPrivate.
        /// </summary>
        public DataConnectionTypeEnum DataConnectionType
        {
            get
            {
                return this.Value.DataConnectionType;
            }
            set
            {
                this.Value.DataConnectionType = value;
                OnValueChanged();
            }
        }

        /// <summary>
        /// Returns null while no connection string has been set through SetConnectionString;
        /// otherwise it returns the plaintext string rebuilt by GetConnectionStringPrivate.
        /// </summary>
        public string GetConnectionString()
        {
            if (this.Value.ConnectionString == null)
            {
                return null;
            }

            return GetConnectionStringPrivate();
        }

        private string GetConnectionStringPrivate()
        {
            string result = string.Empty;

            if (this.Value.ConnectionString == null)
            {
                return null;
            }

            // Only kinds other than KnownConnection and AbstractConnection consult the provider
            // type; those two return the stored string decrypted as a whole. If the descriptor
            // resolves to no type, IsAssignableFrom(null) is false, so the code falls to the
            // whole-string branch instead of throwing.
            if (this.DataConnectionType != DataConnectionTypeEnum.KnownConnection && this.DataConnectionType != DataConnectionTypeEnum.AbstractConnection)
            {
                // KnownSqlConnection and other types //
                Type providerType = this.GetProviderType(this.DataConnectionType, this.ProviderTypeDescriptor); // This type is used by the ConnectionStringMask, so it is not neccessarily a DataProvider.

                // is provider type a mask-provider // 
                if (typeof(IConnectionStringBuilderProvider).IsAssignableFrom(providerType) == true)
                {
                    // it is a mask-provider //
                    DbConnectionStringBuilder connectionStringBuilder = ((IConnectionStringBuilderProvider)Activator.CreateInstance(providerType)).CreateConnectionStringBuilder();

                    // The builder parses the template while the placeholder markers are still in
                    // it, and each placeholder below then overwrites its keyword with the
                    // decrypted value. Example: template "Server=db;Pwd=%%pwd%%" with a
                    // placeholder named "%%pwd%%" gives keyword "pwd", and builder["pwd"] receives
                    // the decrypted secret. Keys in DbConnectionStringBuilder match
                    // case-insensitively, and a builder subtype may throw ArgumentException for a
                    // keyword it does not support.
                    connectionStringBuilder.ConnectionString = Value.ConnectionString.Template;

                    // get the password field keywords from the masking and decrypt the value.
                    if (Value.ConnectionString.Placeholders != null)
                    {
                        foreach (Library.Encryption.ContractStringWithEncryptedPlaceholders.Placeholder placeholder in Value.ConnectionString.Placeholders)
                        {
                            // Placeholder names must carry two marker characters on each side, as
                            // GetPlaceHolderName makes them, because the keyword is the name with
                            // those characters stripped.
                            string keyword = this.GetKeywordForPlaceHolder(placeholder.Name);
                            string value = placeholder.GetDecryptedString();

                            // set the decrypted field value into the keyword-field
                            connectionStringBuilder[keyword] = value;
                        }
                    }
                    // The builder's own output is returned, so its quoting and formatting may
                    // differ from the template.
                    result = connectionStringBuilder.ConnectionString;
                }
                else
                {
                    // no mask-provider //

                    // ignore the providerTypeDescriptor, instead return the connectionString as is //
                    result = Value.ConnectionString?.GetDecryptedString();
                }
            }
            else
            {
                // KnownConnection or AbstractConnection //
                result = Value.ConnectionString?.GetDecryptedString();
            }

            return result;
        }

        /// <summary>
        /// For keyword "pwd" this yields "%%pwd%%": two markers on each side, which
        /// GetKeywordForPlaceHolder strips.
        /// </summary>
        public string GetPlaceHolderName(string keyword)
        {
            return "%%" + keyword + "%%";
        }

        public string GetKeywordForPlaceHolder(string placeHolder)
        {
            // Cuts two characters from each end without checking what they are: "%%pwd%%" (length
            // 7) gives Substring(2, 3) = "pwd". A name shorter than four characters throws
            // ArgumentOutOfRangeException.
            return placeHolder.Substring(2, placeHolder.Length - 4);
        }

        public string GetConnectionStringTemplate()
        {
            // Returns the template with its markers intact, or null when no connection string is
            // stored.
            return Value.ConnectionString?.Template;
        }

        public Dictionary<string, string> GetConnectionStringPlaceholders()
        {
            var template = Value.ConnectionString;
            if (template == null)
            {
                return null;
            }
            var list = template.Placeholders;
            if (list == null)
            {
                return null;
            }
            // Maps each placeholder name to its decrypted value. The result is null when there is
            // no string or no placeholder list, and an empty dictionary for an empty list;
            // ToDictionary throws ArgumentException if two placeholders share a name.
            return list.ToDictionary(x => x.Name, x => x.GetDecryptedString());
        }

        /// <summary>
        /// Replaces the template and the placeholders together and raises OnValueChanged once. Keys
        /// should be full placeholder names such as GetPlaceHolderName("pwd"), because
        /// GetConnectionStringPrivate strips the markers from each name. A null dictionary leaves
        /// Placeholders null, and the builder path then uses the template as it is.
        /// </summary>
        public void SetConnectionString(string template, Dictionary<string, string> placeholders)
        {
            if (this.Value.ConnectionString == null)
            {
                Value.ConnectionString = new Library.Encryption.ContractStringWithEncryptedPlaceholders();
            }

            Value.ConnectionString.Template = template;
            Value.ConnectionString.Placeholders = ConvertToPlaceholders(placeholders);
            this.OnValueChanged();
        }

        /// <summary>
        /// Encrypts each value through Placeholder.SetDecryptedString and keeps the dictionary key
        /// as the name; entries follow the dictionary's enumeration order.
        /// </summary>
        private List<Encryption.ContractStringWithEncryptedPlaceholders.Placeholder> ConvertToPlaceholders(Dictionary<string, string> data)
        {
            if (data == null)
            {
                return null;
            }
            else
            {
                List<Encryption.ContractStringWithEncryptedPlaceholders.Placeholder> result = new List<Encryption.ContractStringWithEncryptedPlaceholders.Placeholder>();
                foreach (var kv in data)
                {
                    var placeholder = new Encryption.ContractStringWithEncryptedPlaceholders.Placeholder()
                    {
                        Name = kv.Key
                    };
                    placeholder.SetDecryptedString(kv.Value);
                    result.Add(placeholder);
                }

                return result;
            }
        }

        /// <summary>
        /// Names the provider type for kinds other than KnownConnection; GetProviderType matches it
        /// against a Type's full name or fully qualified name.
        /// </summary>
        public string ProviderTypeDescriptor
        {
            get
            {
                return this.Value.ProviderTypeDescriptor;
            }
            set
            {
                this.Value.ProviderTypeDescriptor = value;
                OnValueChanged();
            }
        }

        /// <summary>
        /// Id of the stored provider instance that is used when the kind is KnownConnection.
        /// </summary>
        public string DataProviderId
        {
            get
            {
                return this.Value.DataProviderId;
            }
            set
            {
                this.Value.DataProviderId = value;
                OnValueChanged();
            }
        }

        public override bool IsValid(out ILocalizedString validationMessage)
        {
            // The base check runs first. The kind-specific check runs, and overwrites the message,
            // only when the base check passed.
            bool result = base.IsValid(out validationMessage);
            if (result)
            {
                // Every kind except KnownConnection, including AbstractConnection, gets the
                // user-defined check, so each of them needs a resolvable provider type and a
                // non-blank connection string.
                if (this.Value.DataConnectionType == DataConnectionTypeEnum.KnownConnection)
                {
                    result = this.IsValidKnownConnection(out validationMessage);
                }
                else
                {
                    result = this.IsValidUserDefinedConnection(out validationMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// KnownConnection returns the stored instance itself, the same object on every call and
        /// with no Init call here. Each listed kind gets a new instance on every call, and a kind
        /// that is not listed throws NotSupportedException.
        /// </summary>
        public virtual IDataProvider GetDataProvider()
        {
            IDataProvider result = null;

            switch (this.DataConnectionType)
            {
                case DataConnectionTypeEnum.KnownConnection:
                    result = CreateKnownConnectionDataProvider();
                    break;
                case DataConnectionTypeEnum.DotNetDataProvider:
                case DataConnectionTypeEnum.AbstractConnection:
                case DataConnectionTypeEnum.JsonWebService:
                case DataConnectionTypeEnum.XmlWebService:
                case DataConnectionTypeEnum.RestService:
                case DataConnectionTypeEnum.CustomService:
                case DataConnectionTypeEnum.Assembly:
                case DataConnectionTypeEnum.CsvFile:
                case DataConnectionTypeEnum.Json:
                case DataConnectionTypeEnum.Xml:
                case DataConnectionTypeEnum.RawText:
                case DataConnectionTypeEnum.ClipboardText:
                case DataConnectionTypeEnum.FTP:
                case DataConnectionTypeEnum.IMAP:
                case DataConnectionTypeEnum.POP:
                case DataConnectionTypeEnum.SMTP:
                case DataConnectionTypeEnum.AS2:
                case DataConnectionTypeEnum.Ping:
                case DataConnectionTypeEnum.Traceroute:
                case DataConnectionTypeEnum.WebSocket:
                case DataConnectionTypeEnum.OraclePackage:
                case DataConnectionTypeEnum.EmbeddedTextContent:
                case DataConnectionTypeEnum.XesLog:
                case DataConnectionTypeEnum.Odbc:
                case DataConnectionTypeEnum.SqlServer:
                case DataConnectionTypeEnum.OleDb:
                case DataConnectionTypeEnum.FoxPro:
                case DataConnectionTypeEnum.Excel:
                case DataConnectionTypeEnum.Text:
                case DataConnectionTypeEnum.SapRfc:
                case DataConnectionTypeEnum.Firebird:
                case DataConnectionTypeEnum.Interbase:
                case DataConnectionTypeEnum.AfasProfit:
                case DataConnectionTypeEnum.MySql:
                case DataConnectionTypeEnum.TextFixedLength:
                case DataConnectionTypeEnum.Informix:
                case DataConnectionTypeEnum.Db2:
                case DataConnectionTypeEnum.Oracle:
                case DataConnectionTypeEnum.SnelStartGatewayComSqlServer:
                case DataConnectionTypeEnum.OData:
                case DataConnectionTypeEnum.Advantage:
                case DataConnectionTypeEnum.WingsCloud:
                case DataConnectionTypeEnum.ODataSAPS4HanaCloud:
                case DataConnectionTypeEnum.CashWin:
                case DataConnectionTypeEnum.bridaTor:
                case DataConnectionTypeEnum.PostgreSQL:
                case DataConnectionTypeEnum.SQLiteConnection:
                case DataConnectionTypeEnum.Btrieve:
                    result = CreateDataProvider();
                    break;
                default:
                    throw new NotSupportedException(string.Format("The current DataConnection-Type: {0} is not supported.", this.DataConnectionType));
            }

            return result;
        }

        /// <summary>
        /// Checks in a fixed order and reports only the first failure: a blank descriptor, then a
        /// descriptor that resolves to no type, then a blank connection string. The last check
        /// rebuilds and decrypts the string through GetConnectionString, the same work
        /// GetDataProvider does.
        /// </summary>
        private bool IsValidUserDefinedConnection(out ILocalizedString validationMessage)
        {
            // * check if ProviderTypeDescriptor is not empty or whiteSpace
            // * check if ConnectionString is not empty or whiteSpace.
            // * Check if ProviderTypeDescriptor exists //

            if (String.IsNullOrWhiteSpace(this.ProviderTypeDescriptor))
            {
                validationMessage =
                    LanguageManager.GetLanguageItemTranslation<LanguageItems>(
                        lang => lang.DataConnectionConfigItemValidationProviderTypeDescriptorEmpty);
            }
            else if (this.GetProviderType(this.DataConnectionType, this.ProviderTypeDescriptor) == null)
            {
                var translation =
                    LanguageManager.GetLanguageItemTranslation<LanguageItems>(
                        lang => lang.DataConnectionConfigItemValidationUnknownProvider);

                // The message is formatted with the connection kind and the descriptor that could
                // not be resolved.
                validationMessage = LocalizedString.Format(translation, this.DataConnectionType,
                    this.ProviderTypeDescriptor);
            }
            else if (string.IsNullOrWhiteSpace(this.GetConnectionString()))
            {
                validationMessage =
                    LanguageManager.GetLanguageItemTranslation<LanguageItems>(lang =>
                        lang.DataConnectionConfigItemValidationConnectionStringEmpty);
            }
            else
            {
                validationMessage = null;
            }

            return validationMessage == null;
        }

        /// <summary>
        /// Checks only that DataProviderId is registered; it does not look at the stored provider
        /// itself.
        /// </summary>
        private bool IsValidKnownConnection(out ILocalizedString validationMsg)
        {
            // * Check if DataProviderID exists //
            if (this.GetDataProviderHolder(this.DataProviderId) == null)
            {

                var translation =
                    LanguageManager.GetLanguageItemTranslation<LanguageItems>(lang =>
                        lang.DataConnectionConfigItemValidationInvalidConnectionId);
                validationMsg = LocalizedString.Format(translation, this.DataProviderId);
            }

            else
            {
                validationMsg = null;
            }

            return validationMsg == null;
        }

        private IDataProvider CreateKnownConnectionDataProvider()
        {
            var dataProviderHolder = this.GetDataProviderHolder(this.DataProviderId);

            if (dataProviderHolder == null)
            {
                // IsValid reports an unknown id as a message, but this throws instead.
                throw new Exception("The DataProviderId: " + this.DataProviderId + " could not be resolved.");
            }

            return dataProviderHolder.DataProvider;
        }


        private IDataProvider CreateDataProvider()
        {
            Type dataProviderType = this.GetProviderType(this.DataConnectionType, this.ProviderTypeDescriptor);

            if (dataProviderType == null)
            {
                throw new Exception("The ProviderTypeDescriptor: " + this.ProviderTypeDescriptor + " could not be resolved.");
            }

            // Each call creates a new instance through the parameterless constructor, and
            // Activator.CreateInstance throws MissingMethodException when the type has none.
            IDataProvider dataProvider = (IDataProvider)Activator.CreateInstance(dataProviderType);

            // Init with the shared DataProviderContext runs before the connection string is
            // assigned.
            dataProvider.Init(DataProviderContext.Instance);
            dataProvider.ConnectionString = this.GetConnectionString();
            return dataProvider;
        }

        /// <summary>
        /// AddDataProvider keeps ids unique, so the first match is the only one; a null id matches
        /// a holder stored under null.
        /// </summary>
        private DataProviderHolder GetDataProviderHolder(string id)
        {
            // returns the first provider we can find that registered with the given id //
            return this._dataProviderList.Where((DataProviderHolder x) => x.DataProviderId == id).FirstOrDefault();
        }

        /// <summary>
        /// Matches the descriptor (the type's full name, or its assembly-qualified name as the
        /// editor stores it) and the connection kind against the registered types; when none is
        /// registered, the provider type of the connection kind is used (DataProviderTypeMap).
        /// Returns null when neither matches.
        /// </summary>
        private Type GetProviderType(DataConnectionTypeEnum dataConnectionType, string providerTypeDescriptor)
        {
            // Registered types win over DataProviderTypeMap. Among them, the earliest registration
            // for the kind whose FullName or AssemblyFunctions.GetFullyQualifiedName equals the
            // descriptor is returned.
            return
                this._dataProviderTypeList.Where(
                        (DataProviderTypeHolder x) => x.DataConnectionType == dataConnectionType && (x.DataProviderType.FullName == providerTypeDescriptor || AssemblyFunctions.GetFullyQualifiedName(x.DataProviderType) == providerTypeDescriptor))
                    .Select((DataProviderTypeHolder x) => x.DataProviderType)
                    .FirstOrDefault()
                ?? DataProviderTypeMap.GetProviderType(dataConnectionType, providerTypeDescriptor);
        }
    }
}
