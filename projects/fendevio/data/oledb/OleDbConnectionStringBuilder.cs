/*
 * Builds OLE DB connection strings on top of DbConnectionStringBuilder. The well-known keywords
 * are kept in typed sys properties, and every keyword is also kept in the base key/value store.
 * Writes go through the indexer. It updates the matching sys property, mirrors the value into the
 * base store and records the keyword in a sorted keyword cache. Once Provider or File Name is set,
 * reads that need provider data create that provider through the COM API provider and read its
 * initialization property descriptions and current values. They cache these sorted by id and by
 * name for Keys, ContainsKey, TryGetValue defaults and designer descriptors. Setting or resetting
 * a keyword flagged for restart drops those caches, so the next read rebuilds them.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;

using fendevio.lib.structure;
using fendevio.lib.com;
using HResultCode_Extensions = fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core_ui;
using fendevio.data.oledb.core.dbprops_cvts;
using fendevio.data.oledb.core.dbprops_svcs.NetProvider;
using fendevio.data.oledb.core.sdk.ibprovider;

namespace fendevio.data.oledb
{
public sealed partial class OleDbConnectionStringBuilder : DbConnectionStringBuilder
{
/// <summary>
/// Error source passed along whenever this class raises an error.
/// </summary>
private const ErrSourceID c_ErrSrcID = ErrSourceID.OleDbConnectionStringBuilder;

/// <summary>
/// COM entry point used to create the provider and resolve file names. The public constructors take
/// NativeComApiProvider.Instance, and the factory methods take one supplied by the caller.
/// </summary>
private readonly IComApiProvider m_ComApiProvider;

/// <summary>
/// Typed holders for the well-known keywords. Each carries its keyword name, flags and default
/// value, and the public properties read their values directly from them.
/// </summary>
private readonly tag_sys_property__string m_sys_prop__Provider;
private readonly tag_sys_property__string m_sys_prop__FileName;
private readonly tag_sys_property__NetProvider_NestedTransRules m_sys_prop__NetProvider_NestedTransRules;
private readonly tag_sys_property__string m_sys_prop__NetProvider_ParameterMarkerFormat;
private readonly tag_sys_property__string m_sys_prop__DataSource;
private readonly tag_sys_property__string m_sys_prop__Location;
private readonly tag_sys_property__bool m_sys_prop__PersistSecurityInfo;
private readonly tag_sys_property__string m_sys_prop__UserID;
private readonly tag_sys_property__string m_sys_prop__Password;
private readonly tag_sys_property__string m_sys_prop__IntegratedSecurity;
private readonly tag_sys_property__int m_sys_prop__OleDbServices;

/// <summary>
/// Every sys property, sorted by name in the constructor so that Helper__GetSysProperty can search
/// it with sm_cmp_by_name.
/// </summary>
private readonly List<tag_sys_property> m_sys_props;

/// <summary>
/// Provider init property descriptions sorted by name for keyword lookups. The list is null until
/// loaded, after a restart, and when loading found nothing.
/// </summary>
private List<TDBPropertyInfo> m_provider_props__by_name;
/// <summary>
/// The same entries sorted by property id, assigned together with the by-name list.
/// </summary>
private List<TDBPropertyInfo> m_provider_props__by_id;
/// <summary>
/// Sorted cache of the keywords reported by Keys and ContainsKey. Null means not built, and
/// Helper__LoadKnownKeywords builds it on demand.
/// </summary>
private List<string> m_known_keywords;

static private readonly tag_comparer_by_name sm_cmp_by_name = new tag_comparer_by_name();
static private readonly Core_PropertyComparer_ByID sm_cmp_by_id = Core_PropertyComparer_ByID.Instance;

/// <summary>
/// Shared constructor body, and the tag only selects this overload. Provider, File Name and
/// NetProv:ParameterMarkerFormat are created with the flags that drop provider caches on set and
/// reset. The always_visible keywords stay listed in Keys without a stored value, and Password and
/// Integrated Security get can_be_empty.
/// </summary>
private OleDbConnectionStringBuilder(tagBaseCnstr tag)
{
m_sys_prop__Provider = new tag_sys_property__string("Provider", sys_property_flags.need_restart_provider__on_set | sys_property_flags.need_restart_provider__on_reset | sys_property_flags.always_visible, null);
m_sys_prop__FileName = new tag_sys_property__string("File Name", sys_property_flags.need_restart_provider__on_set | sys_property_flags.need_restart_provider__on_reset | sys_property_flags.always_visible, null);
m_sys_prop__NetProvider_NestedTransRules = new tag_sys_property__NetProvider_NestedTransRules(sys_property_flags.always_visible);
m_sys_prop__NetProvider_ParameterMarkerFormat = new tag_sys_property__string("NetProv:ParameterMarkerFormat", sys_property_flags.need_restart_provider__on_set | sys_property_flags.need_restart_provider__on_reset | sys_property_flags.always_visible, null);
m_sys_prop__DataSource = new tag_sys_property__string("Data Source", 0, null);
m_sys_prop__Location = new tag_sys_property__string("Location", 0, null);
m_sys_prop__PersistSecurityInfo = new tag_sys_property__bool("Persist Security Info", 0, false);
m_sys_prop__UserID = new tag_sys_property__string("User ID", 0, null);
m_sys_prop__Password = new tag_sys_property__string("Password", sys_property_flags.can_be_empty, null);
m_sys_prop__IntegratedSecurity = new tag_sys_property__string("Integrated Security", sys_property_flags.can_be_empty, null);
m_sys_prop__OleDbServices = new tag_sys_property__int("OLE DB Services", sys_property_flags.always_visible, -13);

m_sys_props = new List<tag_sys_property>() 
    { 
        m_sys_prop__Provider, 
        m_sys_prop__FileName, 
        m_sys_prop__NetProvider_NestedTransRules, 
        m_sys_prop__NetProvider_ParameterMarkerFormat, 
        m_sys_prop__DataSource, 
        m_sys_prop__Location, 
        m_sys_prop__PersistSecurityInfo, 
        m_sys_prop__UserID, 
        m_sys_prop__Password, 
        m_sys_prop__IntegratedSecurity,
        m_sys_prop__OleDbServices
    };
// The sort is required, because every lookup in m_sys_props is a search that expects name order.
m_sys_props.Sort(sm_cmp_by_name);
}

public OleDbConnectionStringBuilder() : this(default(tagBaseCnstr))
{
    m_ComApiProvider = NativeComApiProvider.Instance;
}

/// <summary>
/// A null or empty string leaves the builder empty. Any other string is parsed through the
/// ConnectionString setter.
/// </summary>
public OleDbConnectionStringBuilder(string connectionString) : this(default(tagBaseCnstr))
{
    m_ComApiProvider = fendevio.lib.com.NativeComApiProvider.Instance;
    if(!string.IsNullOrEmpty(connectionString))
    {
        ConnectionString = connectionString;
    }
}

/// <summary>
/// Constructor used only by the factory methods. It stores the given COM API provider instead of
/// the native one.
/// </summary>
private OleDbConnectionStringBuilder(tagFactoryCnstr tag, IComApiProvider comApiProvider) : this(default(tagBaseCnstr))
{
    m_ComApiProvider = comApiProvider;
}

/// <summary>
/// Stores the COM API provider, then parses connectionString if it is not null or empty.
/// </summary>
private OleDbConnectionStringBuilder(tagFactoryCnstr tag, IComApiProvider comApiProvider, string connectionString) : this(default(tagBaseCnstr))
{
    m_ComApiProvider = comApiProvider;
    if (!string.IsNullOrEmpty(connectionString))
    {
        ConnectionString = connectionString;
    }
}

/// <summary>
/// Same as the default constructor but with a COM API provider supplied by the caller. A null
/// provider is rejected with an argument-null error.
/// </summary>
public static OleDbConnectionStringBuilder CreateWithComApiProvider(IComApiProvider comApiProvider)
{
    if (comApiProvider == null)
    {
        ThrowSysError.argument_is_null(c_ErrSrcID, "CreateWithComApiProvider", "comApiProvider");
    }

    return new OleDbConnectionStringBuilder(default(tagFactoryCnstr), comApiProvider);
}

/// <summary>
/// Null check as above, then the string is parsed the same way as in the public string constructor.
/// </summary>
public static OleDbConnectionStringBuilder CreateWithComApiProvider(IComApiProvider comApiProvider, string connectionString)
{
    if (comApiProvider == null)
    {
        ThrowSysError.argument_is_null(c_ErrSrcID, "CreateWithComApiProvider", "comApiProvider");
    }

    return new OleDbConnectionStringBuilder(default(tagFactoryCnstr), comApiProvider, connectionString);
}

/// <summary>
/// Null names are rejected before the check is delegated to Core_ConnectionOptions.
/// </summary>
public static bool IsNetProviderProperty(string name)
{
    Helper__Check__ArgumentIsNotNull(name, "IsNetProviderProperty", "name");

    return Core_ConnectionOptions.IsNetProviderProperty(name);
}

public IComApiProvider ComApiProvider
{
    get
    {
        return m_ComApiProvider;
    }
}

/// <summary>
/// The getter reads the typed sys value. The setter goes through the indexer, so removal on null,
/// provider restart and keyword registration all happen. The typed properties below follow the same
/// pattern.
/// </summary>
[Browsable(false)]
public string Provider
{
    get 
    {
        return m_sys_prop__Provider.typed_value;
    }
    set 
    {
        this[m_sys_prop__Provider.name] = value;
    }
}

[Browsable(false)]
public string FileName
{
    get 
    {
        return m_sys_prop__FileName.typed_value;
    }
    set 
    {
        this[m_sys_prop__FileName.name] = value;
    }
}

[Browsable(false)]
public string DataSource
{
    get 
    {
        return m_sys_prop__DataSource.typed_value;
    }
    set 
    {
        this[m_sys_prop__DataSource.name] = value;
    }
}

[Browsable(false)]
public string Location
{
    get 
    {
        return m_sys_prop__Location.typed_value;
    }
    set
    {
        this[m_sys_prop__Location.name] = value;
    }
}

/// <summary>
/// A bool is never null, so this setter never takes the indexer's null-removal path. The sys
/// property can still turn inactive and cause removal.
/// </summary>
[Browsable(false)]
public bool PersistSecurityInfo
{
    get 
    {
        return m_sys_prop__PersistSecurityInfo.typed_value;
    }
    set 
    {
        this[m_sys_prop__PersistSecurityInfo.name] = value;
    }
}

[Browsable(false)]
public string UserID
{
    get 
    {
        return m_sys_prop__UserID.typed_value;
    }
    set 
    {
        this[m_sys_prop__UserID.name] = value;
    }
}

[Browsable(false)]
public string Password
{
    get 
    {
        return m_sys_prop__Password.typed_value;
    }
    set 
    {
        this[m_sys_prop__Password.name] = value;
    }
}

[Browsable(false)]
public string IntegratedSecurity
{
    get
    {
        return m_sys_prop__IntegratedSecurity.typed_value;
    }
    set 
    {
        this[m_sys_prop__IntegratedSecurity.name] = value;
    }
}

/// <summary>
/// As with the bool property, a boxed int is never null when it reaches the indexer.
/// </summary>
[Browsable(false)]
public int OleDbServices
{
    get 
    {
        return m_sys_prop__OleDbServices.typed_value;
    }
    set 
    {
        this[m_sys_prop__OleDbServices.name] = value;
    }
}

/// <summary>
/// Created lazily. If two threads race, Interlocked.CompareExchange keeps the first stored instance
/// and both callers return that one.
/// </summary>
private NetProviderProperties m_NetProviderProperties;

[Browsable(false)]
public NetProviderProperties NetProvider
{
    get 
    {
        if(m_NetProviderProperties == null)
        {
            Interlocked.CompareExchange(ref m_NetProviderProperties, new NetProviderProperties(this), null);
        }

        return m_NetProviderProperties;
    }
}

/// <summary>
/// Same lazy, race-tolerant creation as NetProvider.
/// </summary>
private IBProviderProperties m_IBProviderProperties;

[Browsable(false)]
public IBProviderProperties IBProvider
{
    get 
    {
        if(m_IBProviderProperties == null)
        {
            Interlocked.CompareExchange(ref m_IBProviderProperties, new IBProviderProperties(this), null);
        }

        return m_IBProviderProperties;
    }
}

/// <summary>
/// Clears the base store, resets each sys property to its default and drops the provider and
/// keyword caches. The next read rebuilds those caches.
/// </summary>
public override void Clear()
{
    base.Clear();
    for(int i=0, count=m_sys_props.Count; i!=count ; ++i)
    {
        m_sys_props[i].reset_value();
    }
    
    Helper__RestartProvider();
}

/// <summary>
/// Returns false without touching the sys properties when the base store lacks the keyword.
/// Otherwise it resets the matching sys property and restarts the provider only if that property is
/// flagged for it. The keyword is then dropped from the cache unless it must stay listed.
/// </summary>
public override bool Remove(string keyword)
{
    Helper__Check__ArgumentIsNotNull(keyword, "Remove", "keyword");

    if(!base.Remove(keyword))
    {
        return false;
    }

    tag_sys_property sys_prop = Helper__GetSysProperty(keyword);
    if(sys_prop != null)
    {
        sys_prop.reset_value();
        if (sys_prop.need_restart_provider__on_reset)
        {
            Helper__RestartProvider();
        }
    }

    Helper__UnregKeyword(keyword);

    return true;
}

/// <summary>
/// A keyword counts when it appears in Keys even without a stored value, for example an
/// always-visible sys keyword or a provider init property. Any other keyword is checked in the base
/// store.
/// </summary>
public override bool ContainsKey(string keyword)
{
    Helper__Check__ArgumentIsNotNull(keyword, "ContainsKey", "keyword");

    // Building the cache may create the provider to read its init properties.
    Helper__LoadKnownKeywords();
    if(LowerSearch.Exec(m_known_keywords, keyword, sm_cmp_by_name).result)
    {
        return true;
    }

    return base.ContainsKey(keyword);
}

/// <summary>
/// Read-only view over the cached list itself. Later registrations show through it until the cache
/// is dropped and rebuilt as a new list.
/// </summary>
public override ICollection Keys 
{
    get
    {
        Helper__LoadKnownKeywords();
        return new ReadOnlyCollection<string>(m_known_keywords);
    }
}

public override object this [ string keyword ]
{
    get
    {
        // Returns what TryGetValue finds. An unknown keyword raises an invalid-argument error
        // naming it.
        Helper__Check__ArgumentIsNotNull(keyword, "get_Item", "keyword");

        object value = null;
        if(TryGetValue(keyword, out value))
        {
            return value;
        }

        Helper__ThrowArgError__UnkInitProperty(keyword);

        return null;
    }
    set
    {
        Helper__Check__ArgumentIsNotNull(keyword, "set_Item", "keyword");

        // Null means removal, so assigning null never stores a value.
        if (value == null)
        {
            Remove(keyword);
        }
        else
        {
            tag_sys_property sys_prop = Helper__GetSysProperty(keyword);
            if(sys_prop != null)
            {
                // The sys property takes the value first. If it then reports itself inactive, the
                // keyword is removed from the base store instead of stored.
                sys_prop.value = value;
                if(!sys_prop.active)
                {
                    Remove(keyword);
                    return;
                }

                // Drops caches built for the previous Provider, File Name or parameter marker
                // format. They are rebuilt on the next read.
                if(sys_prop.need_restart_provider__on_set)
                {
                    Helper__RestartProvider();
                }
            }

            // Any exception from the base store is raised again as a failed-to-set error naming
            // the keyword.
            try
            {
                base[keyword] = value;
            }
            catch(Exception e)
            {
                Helper__ThrowError__FailedToSetNewValue(keyword, e);
            }

            // Reached only after a successful store, so a rejected value never appears in Keys.
            Helper__RegKeyword(keyword);
        }
    }
}

/// <summary>
/// Lookup order is sys property, then base store, then the provider's default for an init property.
/// A sys keyword always yields true with its current typed value, even if it was never set.
/// </summary>
public override bool TryGetValue(string keyword, out object value)
{
    Helper__Check__ArgumentIsNotNull(keyword, "TryGetValue", "keyword");

    value = null;

    tag_sys_property sys_prop = Helper__GetSysProperty(keyword);
    if(sys_prop != null)
    {
        value = sys_prop.value;
        return true;
    }

    if(base.TryGetValue(keyword, out value))
    {
        return true;
    }

    // enable_load is true, so a lookup of an unknown keyword can create the provider and load its
    // info.
    TDBPropertyInfo provider_prop = Helper__GetProviderProperty(keyword, true);
    if(provider_prop != null)
    {
        value = provider_prop.default_value;
        return true;
    }

    return false;
}

/// <summary>
/// Designer descriptors are built per call, one for each loaded provider init property, followed by
/// the fixed sys descriptors.
/// </summary>
protected override void GetProperties(Hashtable propertyDescriptors)
{
    Helper__LoadProviderInfo();
    if(m_provider_props__by_name != null)
    {
        Attribute[] Attributes = null;

        for (int i=0, count=m_provider_props__by_name.Count; i!=count ; ++i)
        {
            TDBPropertyInfo propertyInfo = m_provider_props__by_name[i];

            PropertyDescriptor propertyDescriptor = null;
            // The standard init set is handled by the STD builder. When it returns null, that
            // property gets no descriptor at all.
            if (propertyInfo.id.guid == StdPropID.Init.PROPSET)
            {
                propertyDescriptor = tag_property_descriptor_builder__STD_Init.Build(this, propertyInfo);
                if (propertyDescriptor != null)
                {
                    propertyDescriptors[propertyInfo.name] = propertyDescriptor;
                }
            }
            else
            {
                // IBP init properties try their own builder first and fall back to the generic
                // descriptor when it returns null.
                if(propertyInfo.id.guid == IBP_DBPROPSET.INIT.ID)
                {
                    propertyDescriptor = tag_property_descriptor_builder__IBP_Init.Build(propertyInfo);
                }
                if(propertyDescriptor == null)
                {
                    // Built at most once per call and shared by all generic descriptors. Its
                    // category is the Provider value at the time of the call.
                    if (Attributes == null)
                    {
                        Attributes = new Attribute[] 
                        { 
                            BrowsableAttribute.Yes,
                            new CategoryAttribute(Provider), 
                            RefreshPropertiesAttribute.All
                        };
                    }
                    // Writable descriptor whose type is mapped from the property's OLE DB variant
                    // type.
                    propertyDescriptor = new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, Attributes);
                }
                propertyDescriptors[propertyInfo.name] = propertyDescriptor;
            }
        }
    }

    // Added last, so the sys descriptors replace any provider entry that has the same key.
    tag_property_descriptor_builder__SYS.Build(this, propertyDescriptors);
}

/// <summary>
/// Also drops the keyword cache, since both depend on the current provider.
/// </summary>
private void ClearPropertyDescriptors()
{
    base.ClearPropertyDescriptors();
    m_known_keywords = null;
}

/// <summary>
/// Both lists go together. The next Helper__LoadProviderInfo call reloads them from the provider.
/// </summary>
private void ClearProviderProperties()
{
    m_provider_props__by_name = null;
    m_provider_props__by_id = null;
}

/// <summary>
/// Returns null for a keyword that is not a sys property.
/// </summary>
private tag_sys_property Helper__GetSysProperty(string keyword)
{
    var search_result = LowerSearch.Exec(m_sys_props, keyword, sm_cmp_by_name);
    if(!search_result.result)
    {
        return null;
    }

    return m_sys_props[search_result.position];
}

/// <summary>
/// Drops descriptors, keywords and provider info together, so no cache keeps data from a previous
/// provider.
/// </summary>
private void Helper__RestartProvider()
{
    ClearPropertyDescriptors();
    ClearProviderProperties();
}

/// <summary>
/// Does nothing while the cache is unbuilt, since building it picks up the keyword anyway.
/// Inserting at the search position keeps name order and skips duplicates.
/// </summary>
private void Helper__RegKeyword(string keyword)
{
    if(m_known_keywords == null)
    {
        return;
    }

    var search_result = LowerSearch.Exec(m_known_keywords, keyword, sm_cmp_by_name);
    if(search_result.result)
    {
        return;
    }

    try
    {
        m_known_keywords.Insert(search_result.position, keyword);
    }
    catch
    {
        // After a failed insert the cache contents are uncertain, so it is dropped and rebuilt on
        // the next read.
        m_known_keywords = null;
        throw;
    }
}

private void Helper__UnregKeyword(string keyword)
{
    if(m_known_keywords == null)
    {
        return;
    }

    // Keywords that Keys must always list are left in place.
    if(!Helper__CanUnregKeyword(keyword))
    {
        return;
    }

    var search_result = LowerSearch.Exec(m_known_keywords, keyword, sm_cmp_by_name);
    if(!search_result.result)
    {
        return;
    }

    m_known_keywords.RemoveAt(search_result.position);
}

/// <summary>
/// Provider init properties and always-visible sys keywords stay listed after removal. enable_load
/// is false, so this check only consults an already loaded list and never creates the provider.
/// </summary>
private bool Helper__CanUnregKeyword(string keyword)
{
    if(Helper__GetProviderProperty(keyword, false) != null)
    {
        return false;
    }

    tag_sys_property sys_prop = Helper__GetSysProperty(keyword);
    if(sys_prop != null && sys_prop.always_visible)
    {
        return false;
    }

    return true;
}

/// <summary>
/// With enable_load false and nothing loaded, this returns null instead of creating the provider.
/// </summary>
private TDBPropertyInfo Helper__GetProviderProperty(string keyword, bool enable_load)
{
    if(enable_load)
    {
        Helper__LoadProviderInfo();
    }

    if(m_provider_props__by_name == null)
    {
        return null;
    }

    var search_result = LowerSearch.Exec(m_provider_props__by_name, keyword, sm_cmp_by_name);
    if(!search_result.result)
    {
        return null;
    }

    return m_provider_props__by_name[search_result.position];
}

/// <summary>
/// Loads at most once per cache lifetime. It resolves the provider id, demands execute permission
/// and creates the provider in-process. It then loads File Name into it if set, queries
/// IDBProperties and reads the init property descriptions sorted by id. Finally it validates them,
/// reads their current values as defaults and copies them sorted by name.
/// </summary>
private void Helper__LoadProviderInfo()
{
    if(m_provider_props__by_name != null)
    {
        return;
    }

    object providerProgID = Helper__GetProviderProgID();
    // With neither Provider nor a resolvable File Name there is nothing to load, and the caches
    // stay null.
    if(providerProgID == null)
    {
        return;
    }

    OleDbPermission.Demand_Execute();

    using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
    {
        t_com_ptr spDataSource = null;
        IDBProperties pIDBProperties = null;
        TDBPropInfoSet_Buffer propInfoSets = null;

        // OleDbException and t_com_error from any step are swallowed, so the caches stay null and
        // a later call retries. Other exceptions propagate.
        try
        {
            spDataSource = Helper__TryCreateProvider(call_ctx, providerProgID);
            if(spDataSource != null)
            {
                Helper__LoadFile(call_ctx, spDataSource);

                pIDBProperties = Helper__QueryIDBProperties(spDataSource);

                propInfoSets = Helper__GetInitPropInfoSets(call_ctx, pIDBProperties);

                List<TDBPropertyInfo> props_by_id = propInfoSets.GetValues();
                // An empty description set also leaves both caches null, so the next access tries
                // again.
                if(props_by_id.Count != 0)
                {
                    props_by_id.Sort(sm_cmp_by_id);

                    Helper__LoadInitPropValues(call_ctx, pIDBProperties, props_by_id);

                    List<TDBPropertyInfo> props_by_name = new List<TDBPropertyInfo>(props_by_id);
                    props_by_name.Sort(sm_cmp_by_name);

                    m_provider_props__by_name = props_by_name;
                    m_provider_props__by_id = props_by_id;
                }
            }
        }
        catch(OleDbException)
        {
        }
        catch(t_com_error)
        {
        }
        finally
        {
            // Released in reverse order of acquisition, on success and on failure alike.
            DisposeUtils.Exec(propInfoSets);
            DisposeUtils.Exec(pIDBProperties);
            DisposeUtils.Exec(spDataSource);
        }
    }
}

/// <summary>
/// Returns the Provider string when it is set, else a Guid resolved from File Name, boxed as
/// object. If Provider is empty and File Name resolves, the result is that CLSID. A failed
/// resolution or an empty File Name gives null.
/// </summary>
private object Helper__GetProviderProgID()
{
    if(!string.IsNullOrEmpty(m_sys_prop__Provider.typed_value))
    {
        return m_sys_prop__Provider.typed_value;
    }

    if(string.IsNullOrEmpty(m_sys_prop__FileName.typed_value))
    {
        return null;
    }

    Guid clsid = Guid.Empty;

    using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
    {
        if(HResultCode_Extensions.HResultCode_Methods.failed(ClsidUtils.FilenameToClsid(call_ctx, m_sys_prop__FileName.typed_value, out clsid)))
        {
            return null;
        }
    }

    return clsid;
}

/// <summary>
/// Creates the provider as an in-process server. On a failed HRESULT or an invalid pointer, any
/// partial result is disposed and null is returned.
/// </summary>
private static t_com_ptr Helper__TryCreateProvider(t_com_call_ctx_std call_ctx, object ProviderProgID)
{
    t_com_ptr spDataSource = null;

    if(HResultCode_Extensions.HResultCode_Methods.failed(ObjectUtils.CreateInstance(call_ctx, ProviderProgID, ClsCtxCode.INPROC_SERVER, out spDataSource)) || spDataSource.IsInvalid)
    {
        DisposeUtils.Exec(spDataSource);
        return null;
    }

    return spDataSource;
}

/// <summary>
/// Returns false when File Name is empty or the provider has no usable IPersistFile. Otherwise it
/// returns whether the read-only Load succeeded.
/// </summary>
private bool Helper__LoadFile(t_com_call_ctx call_ctx, t_com_ptr spDataSource)
{
    if(string.IsNullOrEmpty(m_sys_prop__FileName.typed_value))
    {
        return false;
    }

    HResultCode hr;

    using(IPersistFile pPersistFile = IPersistFile.FromComponent(spDataSource, out hr))
    {
        if(HResultCode_Extensions.HResultCode_Methods.failed(hr))
        {
            return false;
        }

        if(pPersistFile.IsInvalid)
        {
            return false;
        }

        hr = pPersistFile.Load(call_ctx, m_sys_prop__FileName.typed_value, StorageMode.READ);
    }

    return HResultCode_Extensions.HResultCode_Methods.succeeded(hr);
}

/// <summary>
/// Throws instead of returning null, disposing the wrapper before raising the error.
/// </summary>
private static IDBProperties Helper__QueryIDBProperties(t_com_ptr_wrapper spUnk)
{
    HResultCode hr;

    IDBProperties pIDBProperties = IDBProperties.FromComponent(spUnk, out hr);

    if(HResultCode_Extensions.HResultCode_Methods.failed(hr))
    {
        DisposeUtils.Exec(pIDBProperties);
        ThrowError.CantQueryInterface(c_ErrSrcID, "IDBProperties", hr);
    }

    if(pIDBProperties.IsInvalid)
    {
        DisposeUtils.Exec(pIDBProperties);
        ThrowError.QueryInterfaceReturnNullPtr(c_ErrSrcID, "IDBProperties", hr);
    }

    return pIDBProperties;
}

/// <summary>
/// Requests descriptions for all init properties. The id set is disposed here, and the returned
/// info buffer belongs to the caller.
/// </summary>
private static TDBPropInfoSet_Buffer Helper__GetInitPropInfoSets(t_com_call_ctx_std call_ctx, IDBProperties pIDBProperties)
{
    TDBPropInfoSet_Buffer propInfoSets;

    using(TDBPropIDSet_Buffer propIDSet = TDBPropIDSet_Buffer.Create(StdPropID.DBINITALL))
    {
        propInfoSets = TDBPropInfoSet_Buffer.Create(call_ctx, pIDBProperties, propIDSet);

        // On failure the info buffer is disposed before the provider error is raised.
        if(HResultCode_Extensions.HResultCode_Methods.oledb_failed(call_ctx.ResultErrorCode))
        {
            DisposeUtils.Exec(propInfoSets);
            ThrowError.ProviderError(call_ctx, c_ErrSrcID, ErrMessageID.prop_err__failed_to_load_init_prop_info_0);
        }
    }

    return propInfoSets;
}

/// <summary>
/// Expects the list sorted by id, because the duplicate check compares only neighbours. Each
/// description must be supported and carry DBINITIALIZE, and any violation throws.
/// </summary>
private void Helper__LoadInitPropValues(t_com_call_ctx_std call_ctx, IDBProperties pIDBProperties, List<TDBPropertyInfo> PropDescriptions_ByID)
{
    for(int i=0, count=PropDescriptions_ByID.Count; i!=count; ++i)
    {
        TDBPropertyInfo propInfo = PropDescriptions_ByID[i];

        if(propInfo.flags == DBPROPFLAGS.NOTSUPPORTED)
        {
            ThrowError.InterfaceMethodReturnTheNotSupportedProperty(c_ErrSrcID, "IDBProperties", "GetPropertyInfo", propInfo.name, propInfo.id);
        }

        if((propInfo.flags & DBPROPFLAGS.DBINITIALIZE) != DBPROPFLAGS.DBINITIALIZE)
        {
            ThrowError.GotInitPropertyWithUnexpectedFlags(c_ErrSrcID, propInfo.name, propInfo.id, propInfo.flags);
        }

        if(i != 0 && PropDescriptions_ByID[i - 1].id == propInfo.id)
        {
            ThrowError.InterfaceMethodReturnEqualOleDbPropertyIDs(c_ErrSrcID, "IDBProperties", "GetPropertyInfo", propInfo.id);
        }
    }

    // The window handle and prompt entries are removed before values are read, so they get no
    // default, keyword or descriptor.
    Helper__ExcludeNotUsedProperty(PropDescriptions_ByID, Core_OleDbPropID.Init.WindowHandle);
    Helper__ExcludeNotUsedProperty(PropDescriptions_ByID, Core_OleDbPropID.Init.Prompt);

    // The id set covers only the descriptions still in the list.
    using(TDBPropIDSet_Buffer propIDSet = TDBPropIDSet_Buffer.Create(PropDescriptions_ByID))
    {
        Helper__LoadInitPropValues(call_ctx, pIDBProperties, PropDescriptions_ByID, propIDSet);
    }
}

/// <summary>
/// The search is by id, so the list must already be sorted by id, as the caller ensures.
/// </summary>
private void Helper__ExcludeNotUsedProperty(List<TDBPropertyInfo> PropDescriptions_ByID, TDBPropertyID propID)
{
    var search_result = LowerSearch.Exec(PropDescriptions_ByID, propID, sm_cmp_by_id);
    if(!search_result.result)
    {
        return;
    }

    PropDescriptions_ByID.RemoveAt(search_result.position);
}

private void Helper__LoadInitPropValues(t_com_call_ctx_std call_ctx, IDBProperties pIDBProperties, List<TDBPropertyInfo> PropDescriptions_ByID, TDBPropIDSet_Buffer pPropIDSet)
{
    // Reads the current values for the id set. A failed OLE DB result raises a provider error.
    using(TDBPropertySet_Buffer propSets = TDBPropertySet_Buffer.Create(call_ctx, pIDBProperties, pPropIDSet))
    {
        if(HResultCode_Extensions.HResultCode_Methods.oledb_failed(call_ctx.ResultErrorCode))
        {
            ThrowError.ProviderError(call_ctx, c_ErrSrcID, ErrMessageID.prop_err__failed_to_load_init_prop_values_0);
        }

        Helper__LoadInitPropValues(PropDescriptions_ByID, propSets);
    }
}

private void Helper__LoadInitPropValues(List<TDBPropertyInfo> PropDescriptions_ByID, TDBPropertySet_Buffer pPropSets)
{
    // Values are sorted by id. Each must have OK status, be unique and match a description, and
    // its value becomes that description's default_value.
    List<TDBProperty> props = pPropSets.GetValues();

    props.Sort(sm_cmp_by_id);

    for(int i=0, count=props.Count; i!=count; ++i)
    {
        TDBProperty prop = props[i];

        if(prop.status != DBPROPSTATUS.OK)
        {
            ThrowError.GotBadStatusOfInitPropValue(c_ErrSrcID, prop.id, prop.status);
        }

        if(i != 0 && props[i - 1].id == prop.id)
        {
            ThrowError.InterfaceMethodReturnEqualOleDbPropertyIDs(c_ErrSrcID, "IDBProperties", "GetProperties", prop.id);
        }

        var search_result = LowerSearch.Exec(PropDescriptions_ByID, prop.id, sm_cmp_by_id);
        if(!search_result.result)
        {
            ThrowError.InterfaceMethodReturnUnexpectedOleDbProperty(c_ErrSrcID, "IDBProperties", "GetProperties", prop.id);
        }

        PropDescriptions_ByID[search_result.position].default_value = prop.value;
    }

    // Every value is unique and matches a description, so fewer values than descriptions means
    // some description got none. With 12 descriptions and 10 values, the first description lacking
    // a value is reported together with the missing count 2.
    if(props.Count < PropDescriptions_ByID.Count)
    {
        for(int i=0, count=PropDescriptions_ByID.Count; i!=count; ++i)
        {
            TDBPropertyInfo propInfo = PropDescriptions_ByID[i];

            if(!LowerSearch.Exec(props, propInfo.id, sm_cmp_by_id).result)
            {
                OleDbException oleDbException = new OleDbException(HResultCode.E_FAIL, c_ErrSrcID, ErrMessageID.prop_err__provider_not_return_values_for_some_init_props_4);
                oleDbException.push(propInfo.name).push(propInfo.id.guid).push(propInfo.id.id).push(PropDescriptions_ByID.Count - props.Count).raise();
            }
        }
    }
}

/// <summary>
/// Builds the cache once from always-visible sys keywords, then provider init property names, then
/// the keywords in the base store. Helper__RegKeyword keeps the list sorted and drops duplicates.
/// </summary>
private void Helper__LoadKnownKeywords()
{
    if(m_known_keywords != null)
    {
        return;
    }

    try
    {
        // The list must exist before registering, because Helper__RegKeyword does nothing while
        // the cache is null.
        m_known_keywords = new List<string>(128);

        for(int i=0, count=m_sys_props.Count; i!=count; ++i)
        {
            tag_sys_property sys_prop = m_sys_props[i];
            if(sys_prop.always_visible)
            {
                Helper__RegKeyword(sys_prop.name);
            }
        }

        Helper__LoadProviderInfo();

        if(m_provider_props__by_name != null)
        {
            for(int i=0, count=m_provider_props__by_name.Count; i!=count; ++i)
            {
                Helper__RegKeyword(m_provider_props__by_name[i].name);
            }
        }

        foreach(string keyword in base.Keys)
        {
            Helper__RegKeyword(keyword);
        }
    }
    catch
    {
        // A half-built cache is dropped so that the next call starts over.
        m_known_keywords = null;
        throw;
    }
}

static private void Helper__Check__ArgumentIsNotNull(object value, string method_name, string argument_name)
{
    if (value == null)
    {
        ThrowSysError.argument_is_null(c_ErrSrcID, method_name, argument_name);
    }
}

/// <summary>
/// Builds an E_INVALIDARG record with the keyword as its message argument and raises it for the
/// keyword argument.
/// </summary>
static private void Helper__ThrowArgError__UnkInitProperty(string keyword)
{
    Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, c_ErrSrcID, ErrMessageID.cnsb_err__unknown_init_property_1);
    err.push(keyword);
    ThrowSysError.invalid_arg(err, "keyword");
}

/// <summary>
/// Same record shape as above, but the original exception from the base store is passed along.
/// </summary>
static private void Helper__ThrowError__FailedToSetNewValue(string keyword, Exception baseExc)
{
    Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, c_ErrSrcID, ErrMessageID.cnsb_err__failed_to_set_new_prop_value_1);
    err.push(keyword);
    ThrowSysError.invalid_arg(err, baseExc);
}
}
}
