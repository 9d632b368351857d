/*
 * Parses an OLE DB connection string into options, separating four system properties (provider,
 * file name and two NetProv settings) from provider properties, which are kept in a list sorted by
 * case-insensitive name. The private constructor does all parsing and validation, throwing
 * argument errors on bad values, then normalizes "OLE DB Services" and "Persist Security Info" and
 * adds defaults when they are absent. Instances come from Create, which shares them through a
 * static cache of at most 64 entries keyed by the exact connection string, evicting the least
 * recently used first. The cache pairs a dictionary with a doubly linked list threaded through the
 * instances themselves, and Create changes both only while holding the dictionary's lock.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

using fendevio.lib.com;
using fendevio.lib.structure;

using fendevio.lib.oledb;

using fendevio.data.oledb.core.dbprops_svcs.NetProvider;
using fendevio.data.oledb.core.dbprops_cvts.utils;


namespace fendevio.data.oledb.core {
internal sealed class
Core_ConnectionOptions
{
public const OleDbPropertiesValues.NetProvider.NestedTransRules
c_sys_prop_def_value__NestedTransRules
=
    OleDbPropertiesValues.NetProvider.NestedTransRules.None;

/// <summary>
/// When "OLE DB Services" is absent, this default is written into the provider list as its integer
/// text, so a non-empty connection string always lists the property.
/// </summary>
public const DBPROPVAL__OLEDBSERVICES
c_prov_prop_def_value__OleDbServices
=
    DBPROPVAL__OLEDBSERVICES._DEFAULT;

/// <summary>
/// Same role for "Persist Security Info"; false means GetUserConnectionString removes passwords
/// when the caller asks to hide them.
/// </summary>
public const bool
c_prov_prop_def_value__PersistSecurityInfo
=
    false;


#region Constructors/Finalizer.

/// <summary>
/// Any invalid property throws from the handlers below, so a half-built object never reaches the
/// cache. For null or empty input the constructor returns before creating m_provider_props, which
/// stays null, with OleDbServices at its default and PersistSecurityInfo false.
/// </summary>
private
Core_ConnectionOptions(string connectionString)
{
// Parameter value check.
// (void)

// Проинициализируем поля.

m_ConnectionString = connectionString;

// Дальнейшая инициализация может быть выполнена в конструкторе не только,
// как успешно завершенная операция. В случае неудачного завершения
// инициализации операция будет отменена - бросится ошибка в одном из
// обработчиков анализа свойств.

if ( string.IsNullOrEmpty(m_ConnectionString) )
    return;

m_provider_props =
new List<tagPropertyDataRW>();

ParameterList pars =
    Helper__BuildParamList(m_ConnectionString);

int i = 0;
int pars_size = pars.Size();
// Each pair is first checked for the deprecated spelling, then offered to the system handlers, and
// only names they reject go to the provider list; a pair named "Provider" sets
// m_sys_prop__Provider and never appears in the list, while "Data Source" is inserted there.
while ( i != pars_size ) {
    ParameterListItem par_item = pars[i];

    Helper__DetectDeprecatedPropertyName(par_item.Name);

    if ( ! Load__InstallSysProp(par_item.Name,par_item.Value) )
        Load__InstallProviderProp(par_item.Name,par_item.Value);

    ++i;
}

// ---

tagPropertyDataRW prop_item_0 =
    Helper__FindProviderPropertyByName(
        "OLE DB Services"
    );

// If absent, insert the default so the list always carries this property, and mirror it in the
// typed field.
if (prop_item_0 == null) {
    // Использовать свойство по умолчанию.
    string strVal = ((int)c_prov_prop_def_value__OleDbServices).ToString();
    Load__InstallProviderProp("OLE DB Services", strVal);
    m_prov_prop__OleDbServices = c_prov_prop_def_value__OleDbServices;
}
else {
    // If present, parse it as Int32, keeping the default when the converter yields null; a
    // non-numeric value or one that overflows Int32 throws an invalid-value argument error. The
    // stored text is then rewritten in decimal form, so GetProviderProperty returns the normalized
    // value.
    m_prov_prop__OleDbServices =
        (DBPROPVAL__OLEDBSERVICES)
        Helper__ConvertPropValueToInt32(
            "OLE DB Services",
            prop_item_0.value,
            (int)c_prov_prop_def_value__OleDbServices
        );
    prop_item_0.value =
        ((int)m_prov_prop__OleDbServices).ToString();
}

// ---

tagPropertyDataRW prop_item_1 =
    Helper__FindProviderPropertyByName(
        "Persist Security Info"
    );

// Same default-or-normalize handling for "Persist Security Info"; the early return skips the
// normalization below, which only applies to a supplied value.
if (prop_item_1 == null) {
    // Использовать дефолтное значение.
    string strVal__PersistSecurityInfo =
        Core_DBPropCvt__Utils__Boolean_to_String.Exec(
            c_prov_prop_def_value__PersistSecurityInfo
        );
    Load__InstallProviderProp(
        "Persist Security Info",
        strVal__PersistSecurityInfo
    );
    m_prov_prop__PersistSecurityInfo =
        c_prov_prop_def_value__PersistSecurityInfo;
    return;
}

// Parse errors throw, and a null result from the converter keeps false; the text is rewritten
// through the Boolean-to-string converter so every accepted spelling is stored in one form.
m_prov_prop__PersistSecurityInfo =
    Helper__ConvertPropValueToBool(
        "Persist Security Info",
        prop_item_1.value,
        c_prov_prop_def_value__PersistSecurityInfo
    );
prop_item_1.value =
    Core_DBPropCvt__Utils__Boolean_to_String.Exec(
        m_prov_prop__PersistSecurityInfo
    );
}
#endregion


#region Create

// Кеширование.
private static readonly Core_ConnectionOptions__ProviderProps_CompareByName
        sm_provider_props_comparer
=
    new Core_ConnectionOptions__ProviderProps_CompareByName()
;

/// <summary>
/// Создает объект Core_ConnectionOptions на основании строки подключения.<br/>
/// Может возвращать кешированный ранее объект.
/// </summary>
public static Core_ConnectionOptions
Create(string connectionString)
{
// ---
lock ( sm_Cache__Dictionary )
{
    // First lookup under the lock; a hit moves the entry to the head of the recency list, marking
    // it most recently used. connectionString must not be null, because Dictionary keys cannot be
    // null.
    Core_ConnectionOptions cn_opts = null;
    if ( sm_Cache__Dictionary.TryGetValue(connectionString,out cn_opts) ) {
        Helper__CacheList__BringToHead(cn_opts);
        return cn_opts;
    }
}
// ---

Core_ConnectionOptions new_cn_opts =
    new Core_ConnectionOptions(connectionString);

// ---
lock ( sm_Cache__Dictionary )
{
    // Parsing ran outside the lock, so another thread may have cached the same string in the
    // meantime; that instance is then returned and the new one dropped, keeping one cached object
    // per string.
    Core_ConnectionOptions cn_opts = null;
    if ( sm_Cache__Dictionary.TryGetValue(connectionString,out cn_opts) ) {
        Helper__CacheList__BringToHead(cn_opts);
        return cn_opts;
    }
    // Evict from the tail, the least recently used end, until there is room; with 64 entries
    // cached, one tail entry is removed before the add.
    while ( 64 <= sm_Cache__Dictionary.Count )
        Helper__Cache__Delete(sm_CacheList__Tail);

    // Adds to the dictionary and at the head of the list; evicted instances are only unlinked, so
    // objects already handed out keep working.
    Helper__Cache__Add(new_cn_opts);
}
// ---

// Именно new_cn_opts, а не cn_opts.
return new_cn_opts;
}
#endregion


//+Свойства.

#region Props__System_Level

private string m_ConnectionString;

public string
ConnectionString
{
get  {
    return m_ConnectionString;
}}


////////////////////////////////////////////////////////////////


private string m_sys_prop__Provider;

/// <summary>
/// Null when the string has no "Provider" entry; when the name repeats, the last value wins because
/// each occurrence overwrites the field.
/// </summary>
public string
Provider
{
get  {
    return m_sys_prop__Provider;
}}

private string m_sys_prop__FileName;

public string
FileName
{
get  {
    return m_sys_prop__FileName;
}}


private OleDbPropertiesValues.NetProvider.NestedTransRules
        m_sys_prop__NestedTransRules;

public OleDbPropertiesValues.NetProvider.NestedTransRules
NetProvider_NestedTransRules
{
get  {
    return m_sys_prop__NestedTransRules;
}}


/// <summary>
/// Empty values are rejected during parsing, so this is either null or non-empty.
/// </summary>
private string m_sys_prop__ParameterMarkerFormat;

public string
NetProvider_ParameterMarkerFormat
{
get  {
    return m_sys_prop__ParameterMarkerFormat;
}}


#endregion /* "Props: System Level" */
////////////////////////////////////////////////////////////////////////////////
#region Props__General

// Кэширует отдельные провайдерные свойства, также может служить для ускорения
// анализа строки подключения.
private readonly List<tagPropertyDataRW>
        m_provider_props;


/// <summary>
/// Looked up case-insensitively in the provider list; null when absent or when the connection
/// string was empty.
/// </summary>
public string
DataSource
{
get  {
    return Helper__GetProviderPropertyValue__AsString("Data Source");
}}

public string
InitCatalog
{
get  {
    return Helper__GetProviderPropertyValue__AsString("Initial Catalog");
}}

#endregion /* Props: Many */
////////////////////////////////////////////////////////////////////////////////
#region Props__Deserialized

private DBPROPVAL__OLEDBSERVICES
        m_prov_prop__OleDbServices = c_prov_prop_def_value__OleDbServices;

public
DBPROPVAL__OLEDBSERVICES
OleDbServices
{
get  {
    return m_prov_prop__OleDbServices;
}}

/// <summary>
/// Tests bit value 2 of OleDbServices: -1 has all bits set and gives true, while -4 (binary
/// ...11100) has that bit clear and gives false.
/// </summary>
public bool
Enlist
{
get  {
    // 2 - DBPROPVAL_OS_TXNENLISTMENT
    return ((int)m_prov_prop__OleDbServices & 2) == 2;
}}

////////////////////////////////////////////////////////////////

private bool m_prov_prop__PersistSecurityInfo;

public bool
PersistSecurityInfo
{
get  {
    return m_prov_prop__PersistSecurityInfo;
}}

#endregion /* "Props: Deserialized" */
////////////////////////////////////////////////////////////////////////////////
#region Public Helper Methods

private static readonly string[]
sm_system_properties__all =
new string[]
{
    "Provider",
    "File Name",
    "NetProv:NestedTransRules",
    "NetProv:ParameterMarkerFormat"
};

/// <summary>
/// Subset of sm_system_properties__all; names are matched case-insensitively by
/// Helper__TestPropName.
/// </summary>
private static readonly string[]
sm_system_properties__net_provider =
new string[]
{
    "NetProv:NestedTransRules",
    "NetProv:ParameterMarkerFormat"
};

/// <summary>
/// Entries with these names are removed by GetUserConnectionString when it hides passwords.
/// </summary>
private static readonly string[]
sm_sec_sens_properties =
new string[]
{
    "Password",
    "Pswd",
    "Pwd",
    "sys_encrypt_password",
    "sep"
};

public static bool
IsNetProviderProperty(string name)
{
    return Helper__TestPropName(name,sm_system_properties__net_provider);
}

/// <summary>
/// True for the four names that Load__InstallSysProp consumes, in any letter case.
/// </summary>
public static bool
IsSystemProperty(string name)
{
    return Helper__TestPropName(name,sm_system_properties__all);
}


/// <summary>
/// Returns the original text when passwords are not hidden; otherwise it re-parses the text and
/// rebuilds it without password-like entries. A PersistSecurityInfo of true overrides the caller's
/// request.
/// </summary>
public string
GetUserConnectionString(bool HidePassword)
{
// Если разрешено сохранять информацию о безопасности,
// то пароль не скрывается.
if ( m_prov_prop__PersistSecurityInfo )
    HidePassword = false;

// ---

if ( ! HidePassword )
    return m_ConnectionString;

// ---

ParameterList pars =
    Helper__BuildParamList(m_ConnectionString);

// Walks backwards so erasing an entry does not shift the indices still to be visited.
int i = pars.Size();
while ( i-- != 0 )
    if ( Helper__IsPasswordProperty(pars[i].Name) )
        pars.Erase(i);

// ---

return pars.CreateText();
}


public int
GetProviderPropertyCount()
{
// Zero when the connection string was empty, since the list is then never created.
if ( m_provider_props == null )
    return 0;

return m_provider_props.Count;
}

/// <summary>
/// index must be in 0..GetProviderPropertyCount()-1; entries come in name order, and the read-only
/// base type keeps callers from changing stored values.
/// </summary>
public tagPropertyData
GetProviderProperty(int index)
{
    return m_provider_props[index];
}

#endregion /* Public Helper Methods */
//-/Свойства.

////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////
#region Helpers: Load

private static void
Helper__DetectDeprecatedPropertyName(string name)
{
// Выбросит ошибку в случае среспознавания устаревшего имени
if ( sm_provider_props_comparer.Compare(name,"NetProv: NestedTransRules") == 0 )
    Helper__ThrowArgError__DeprecatedCnStrPropertyName(
        name,
        /*actualName:*/"NetProv:NestedTransRules"
    );
}


///
/// name != null
///
private bool
Load__InstallSysProp(string name,string value)
{
// A null name is not a system property, so the caller passes it on to the provider list.
if ( name == null )
    return false;

// The match ignores case, so "provider" and "PROVIDER" both select the provider handler; unlike
// provider properties, a repeated system property overwrites the earlier value.
StringComparer comparer = StringComparer.OrdinalIgnoreCase;

// ---
if ( 0 == comparer.Compare(name,/*sys_prop__Provider*/"Provider") ) {
    Load__InstallSysProp__Provider(value);
}
else
if ( 0 == comparer.Compare(name,/*sys_prop__FileName*/"File Name") ) {
    Load__InstallSysProp__FileName(value);
}
// ---
else
if ( 0 == comparer.Compare(
        name,/*sys_prop__NetProvider_NestedTransRules*/"NetProv:NestedTransRules"
    ) )
{
    Load__InstallSysProp__NestedTransRules(value);
}
else
if ( 0 == comparer.Compare(
        name,/*sys_prop__NetProvider_ParameterMarkerFormat*/"NetProv:ParameterMarkerFormat"
    ) )
{
    Load__InstallSysProp__ParameterMarkerFormat(value);
}
else {
    // НЕ Sys-property
    return false;
}

// Sys-property
return true;
}


////////////////////////////////////////////////////////////////

private void
Load__InstallSysProp__Provider(string value)
{
m_sys_prop__Provider = value;
}

private void
Load__InstallSysProp__FileName(string value)
{
m_sys_prop__FileName = value;
}


private void
Load__InstallSysProp__NestedTransRules(string value)
{
// Any exception from the converter, not only a format error, is reported as an invalid value of
// this property, with the original kept as the inner exception.
try {
    m_sys_prop__NestedTransRules =
        Core_DBPropSvc__NetProvider__NestedTransRules.ConvertValue(value);
}
catch (Exception e_int) {
    Helper__ThrowArgError__InvalidCnPropertyValue(
        /*EPropName:NestedTransRules*/"NetProv:NestedTransRules",
        /*innerException:*/e_int
    );
}
}

private void
Load__InstallSysProp__ParameterMarkerFormat(string value)
{
// An empty value is rejected, while null is stored as is.
if ( value != null  &&  value.Length == 0 ) {
    Helper__ThrowArgError__InvalidCnPropertyValue(
        /*EPropName:ParameterMarkerFormat*/"NetProv:ParameterMarkerFormat",
        /*innerException:*/null
    );
}

m_sys_prop__ParameterMarkerFormat = value;
}

////////////////////////////////////////////////////////////////

private void
Load__InstallProviderProp(string name,string value)
{
// Searches the sorted list case-insensitively; inserting at the returned position keeps the name
// order that later lookups rely on.
SearchResult<int> search =
LowerSearch.Exec(
    m_provider_props,
    name,
    sm_provider_props_comparer
);
// A name already present is ignored, so for a repeated provider property the first occurrence
// wins; "Data Source=a;data source=b" keeps a.
if ( ! search.result ) {
    m_provider_props.Insert(
        search.position,
        new tagPropertyDataRW(name,value)
    );
}
}

#endregion /* Helpers: Load */
////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////
#region Helper Methods

private string
Helper__GetProviderPropertyValue__AsString(string name)
{
    tagPropertyDataRW prop = Helper__FindProviderPropertyByName(name);
    if (prop == null)
        return null;
    return prop.value;
}

private tagPropertyDataRW
Helper__FindProviderPropertyByName(string name)
{
// A null list means an empty connection string, so every lookup reports absence.
if ( m_provider_props == null )
    return null;

SearchResult<int> search =
LowerSearch.Exec(
    m_provider_props,
    name,
    sm_provider_props_comparer
);

if ( ! search.result )
    return null;

return m_provider_props[search.position];
}

#endregion /* Helper Methods */
////////////////////////////////////////////////////////////////////////////////
#region Helpers: Static

private static int
Helper__ConvertPropValueToInt32(
    string propName,
    string strValue,
    int defValue
)
{
// r starts at the default and is replaced only when the converter returns a value.
int r = defValue;

// FormatException and OverflowException become invalid-value argument errors naming the property;
// other exceptions pass through.
try {
    int? val = Core_DBPropCvt__Utils__String_to_Int32.Exec(strValue);
    if ( val != null )
        r = val.Value;
}
catch (FormatException e_int) {
    Helper__ThrowArgError__InvalidCnPropertyValue(propName,e_int);
}
catch (OverflowException e_int) {
    Helper__ThrowArgError__InvalidCnPropertyValue(propName,e_int);
}

return r;
}

private static bool
Helper__ConvertPropValueToBool(
    string propName,
    string strValue,
    bool defValue
)
{
bool r = defValue;

// Only FormatException is translated here; other exceptions from the Boolean converter pass
// through unchanged.
try {
    bool? val = Core_DBPropCvt__Utils__String_to_Boolean.Exec(strValue);
    if ( val != null )
        r = val.Value;
}
catch (FormatException e_int) {
    Helper__ThrowArgError__InvalidCnPropertyValue(propName,e_int);
}

return r;
}

////////////////////////////////////////////////////////////////

private static bool
Helper__IsPasswordProperty(string name)
{
return Helper__TestPropName(name,sm_sec_sens_properties);
}

////////////////////////////////////////////////////////////////

private static ParameterList
Helper__BuildParamList(string ConnectionString)
{
    return new ParameterList(ConnectionString);
}

private static bool
Helper__TestPropName(string propName,string[] propNames)
{
// Linear case-insensitive scan over a short fixed array.
foreach ( string name in propNames )
    if ( 0 == sm_provider_props_comparer.Compare(propName,name) )
        return true;
return false;
}
#endregion /* Helpers: Static */
////////////////////////////////////////////////////////////////////////////////
#region Helpers: Static - MainProcESEO

//+ArgCheck

private static void
Helper__ThrowArgError__DeprecatedCnStrPropertyName(
    string deprecatedName,
    string actualName
)
{
// Builds an E_INVALIDARG record whose two arguments, pushed in this order, are the deprecated name
// and the current name, then raises it as an invalid argument named connectionString.
Core_ExceptionRecord er =
    new Core_ExceptionRecord(
        HResultCode.E_INVALIDARG,
            ErrSourceID.OleDbConnection,
            ErrMessageID.prop_err__deprecated_cn_str_property_name_2
    );

er.push(deprecatedName);
er.push(actualName);

    ThrowSysError.invalid_arg(
        er,
        /*argName:*/"connectionString"
    );
}

private static void
Helper__ThrowArgError__InvalidCnPropertyValue(
    string PropertyName,
    Exception innerException
)
{
// Same record with one argument, the property name, and the caught exception, which may be null,
// as the inner exception.
Core_ExceptionRecord er =
    new Core_ExceptionRecord(
        HResultCode.E_INVALIDARG,
            ErrSourceID.OleDbConnection,
            ErrMessageID.prop_err__invalid_cn_str_prop_value_1
    );

er.push(PropertyName);

    ThrowSysError.invalid_arg(
        er,
        /*innerException:*/innerException
    );
}

////////////////////////////////////////////////////////////////

//-/ArgCheck

#endregion /* Helpers: Static - MainProcESEO */
////////////////////////////////////////////////////////////////////////////////
#region Helpers: Static - ConnectionOptionsCache

private Core_ConnectionOptions m_CacheList_Prev;
private Core_ConnectionOptions m_CacheList_Next;

/// <summary>
/// Keyed by the exact connection string, so strings that differ only in case or spacing are cached
/// separately.
/// </summary>
private static
Dictionary<string,Core_ConnectionOptions>
        sm_Cache__Dictionary
=
    new Dictionary<string,Core_ConnectionOptions>(64)
;

/// <summary>
/// Head is the most recently used entry and Tail the least; both are null exactly when the cache is
/// empty.
/// </summary>
private static Core_ConnectionOptions sm_CacheList__Head = null;
private static Core_ConnectionOptions sm_CacheList__Tail = null;


private static void
Helper__Cache__Add(Core_ConnectionOptions node)
{
// Parameter value check.
// (void)

RuntimeHelpers.PrepareConstrainedRegions();
// Doing the work in the finally block of a constrained region keeps a thread abort from landing
// between the dictionary update and the list update, so the two stay in step.
try  { }
finally  {
    sm_Cache__Dictionary.Add(node.ConnectionString,node);
    Helper__CacheList__PushFront__CER(node);
}
}

private static void
Helper__Cache__Delete(Core_ConnectionOptions node)
{
// Parameter value check.
// (void)

RuntimeHelpers.PrepareConstrainedRegions();
// Same constrained pattern for removal, keeping the dictionary and the list consistent.
try  { }
finally  {
    sm_Cache__Dictionary.Remove(node.ConnectionString);
    Helper__CacheList__Remove__CER(node);
}
}


private static void
Helper__CacheList__BringToHead(Core_ConnectionOptions node)
{
// Parameter value check.
// (void)

RuntimeHelpers.PrepareConstrainedRegions();
try  { }
finally  {
    // A node already at the head needs no move; any other node is unlinked and reinserted at the
    // front.
    if ( !object.ReferenceEquals(node,sm_CacheList__Head) ) {
        Helper__CacheList__Remove__CER(node);
        Helper__CacheList__PushFront__CER(node);
    }
}
}

private static void
Helper__CacheList__Remove__CER(Core_ConnectionOptions node)
{
// Parameter value check.
// (void)

if ( object.ReferenceEquals(sm_CacheList__Head,node) ) {
    // The node is the only element, so the list becomes empty.
    if ( object.ReferenceEquals(sm_CacheList__Tail,node) ) {
        sm_CacheList__Head = null;
        sm_CacheList__Tail = null;
    }
    else {
        // The node is the head and has successors, so its next node becomes the new head.
        Core_ConnectionOptions next = node.m_CacheList_Next;
        next.m_CacheList_Prev = null;
        sm_CacheList__Head = next;
    }
}
else
if ( object.ReferenceEquals(sm_CacheList__Tail,node) ) {
    // The node is the tail, so its predecessor becomes the new tail.
    Core_ConnectionOptions prev = node.m_CacheList_Prev;
    prev.m_CacheList_Next = null;
    sm_CacheList__Tail = prev;
}
else {
    // The node is in the middle, so its neighbours are linked to each other.
    node.m_CacheList_Prev.m_CacheList_Next = node.m_CacheList_Next;
    node.m_CacheList_Next.m_CacheList_Prev = node.m_CacheList_Prev;
}

// ---

node.m_CacheList_Prev = null;
// Links are cleared so a removed node can be pushed again; PushFront relies on a pushed node
// having null links.
node.m_CacheList_Next = null;
}

private static void
Helper__CacheList__PushFront__CER(Core_ConnectionOptions node)
{
// Parameter value check.
// (void)

if ( sm_CacheList__Head == null ) {
    sm_CacheList__Head = node;
    sm_CacheList__Tail = node;
}
else {
    // In a non-empty list the node goes before the current head; its own Prev is already null,
    // either from a new object or from Remove__CER.
    node.m_CacheList_Next = sm_CacheList__Head;
    sm_CacheList__Head.m_CacheList_Prev = node;
    sm_CacheList__Head = node;
}
}


#endregion /* Helpers: Static - ConnectionOptionsCache */
////////////////////////////////////////////////////////////////////////////////
#region Helpers: Static

private sealed class
Core_ConnectionOptions__ProviderProps_CompareByName :
IComparer2<tagPropertyDataRW,string>
{
/// <summary>
/// Ordinal and case-insensitive, used both for list order and for every name test in this class, so
/// sorting and lookups agree.
/// </summary>
private static readonly StringComparer
        sm_cmp = StringComparer.OrdinalIgnoreCase;

public
int
Compare(tagPropertyDataRW data1,tagPropertyDataRW data2)
{
    return Compare(data1.name,data2.name);
}

public
int
Compare(tagPropertyDataRW data,string name)
{
    return Compare(data.name,name);
}

public
int
Compare(string name,tagPropertyDataRW data)
{
    return Compare(name,data.name);
}

public
int
Compare(string name1,string name2)
{
    return sm_cmp.Compare(name1,name2);
}

} /* class: Core_ConnectionOptions__ProviderProps_CompareByName */

#endregion /* Helpers: Static */
////////////////////////////////////////////////////////////////////////////////
#region Helper internal types.

///
/// Хранит подключенные параметры, определенные пользователем.
///
public class
tagPropertyData
{
protected readonly string m_name;
protected string m_value;

protected
tagPropertyData(string name,string value)
{
    m_name = name;
    m_value = value;
}

public string name
    {get { return m_name; }}

public string value
    {get { return m_value; }}

} /* class: tagPropertyData */


private sealed class
tagPropertyDataRW : tagPropertyData
{
public
tagPropertyDataRW(string name,string value) : base(name,value)
{
}

/// <summary>
/// Hides the base read-only value with a setter, which the constructor uses to write normalized
/// values back into the list.
/// </summary>
public new string value
    {get{ return m_value; } set{ m_value = value; }}

} /* class: tagPropertyDataRW */

#endregion
////////////////////////////////////////////////////////////////////////////////
}; /* class: Core_ConnectionOptions */


} /* namespace */
