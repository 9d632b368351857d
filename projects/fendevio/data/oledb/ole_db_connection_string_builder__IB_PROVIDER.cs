/*
 * Gives typed access to provider-specific keywords held by an OleDbConnectionStringBuilder, and
 * builds property-grid descriptors for the provider's own initialization properties.
 * IBProviderProperties writes through the builder's indexer and reads with TryGetValue plus a core
 * converter, turning a missing keyword, a failed conversion or an undefined boolean into
 * exceptions built from error records. tag_property_descriptor_builder__IBP_Init switches on a
 * property's numeric ID and picks a static attribute array (category, optional description,
 * refresh mode, optional converter or file-name editor). It wraps that array in a
 * tag_property_descriptor whose type is mapped from the property's vt_type, and hands a few IDs to
 * the standard security and services builders.
 */
using System;
using System.ComponentModel;

using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.lib.oledb;

using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core_ui;
using fendevio.data.oledb.core_ui.ibprovider;
using fendevio.data.oledb.core.dbprops_cvts;

namespace fendevio.data.oledb
{
partial class OleDbConnectionStringBuilder
{
/// <summary>
/// Typed access to the provider's own initialization properties by fixed name. Reads go through
/// TryGetValue, so an unset property returns the provider default.
/// </summary>
public sealed class IBProviderProperties
{
    /// <summary>
    /// The builder that holds every keyword read or written here. Nothing is cached in this object,
    /// so two IBProviderProperties instances over the same builder always see the same values.
    /// </summary>
    readonly OleDbConnectionStringBuilder m_cnsb;

    /// <summary>
    /// Internal, so only code in this assembly creates an instance, and it must pass the builder
    /// whose keywords these properties expose.
    /// </summary>
    internal IBProviderProperties(OleDbConnectionStringBuilder cnsb)
    {
        m_cnsb = cnsb;
    }

    /// <summary>
    /// Each property pairs one fixed keyword literal for both get and set. The getter throws when
    /// the keyword is neither set nor known to the provider. The setter does no checking of its own
    /// and leaves any validation to the builder's indexer.
    /// </summary>
    public string role
    {
        get { return Helper__GetPropValue__String("role"); }
        set { m_cnsb["role"] = value; }
    }

    public string ctype
    {
        get { return Helper__GetPropValue__String("ctype"); }
        set { m_cnsb["ctype"] = value; }
    }

    public string ctype_none
    {
        get { return Helper__GetPropValue__String("ctype_none"); }
        set { m_cnsb["ctype_none"] = value; }
    }

    /// <summary>
    /// A boolean keyword. Besides the not-found and conversion errors, the getter also throws when
    /// the stored value converts to no value, so an unset flag is never read back as false. The
    /// setter stores the boxed bool through the indexer.
    /// </summary>
    public bool auto_commit
    {
        get { return Helper__GetPropValue__Boolean("auto_commit"); }
        set { m_cnsb["auto_commit"] = value; }
    }

    public string dbclient_type
    {
        get { return Helper__GetPropValue__String("dbclient_type"); }
        set { m_cnsb["dbclient_type"] = value; }
    }

    public string dbclient_library
    {
        get { return Helper__GetPropValue__String("dbclient_library"); }
        set { m_cnsb["dbclient_library"] = value; }
    }

    /// <summary>
    /// A separate keyword from dbclient_library. Reading one never falls back to the other, so each
    /// has to be set on its own.
    /// </summary>
    public string dbclient_library_64
    {
        get { return Helper__GetPropValue__String("dbclient_library_64"); }
        set { m_cnsb["dbclient_library_64"] = value; }
    }

    public string icu_library
    {
        get { return Helper__GetPropValue__String("icu_library"); }
        set { m_cnsb["icu_library"] = value; }
    }

    /// <summary>
    /// Independent of icu_library in the same way: two keywords, two lookups, no fallback between
    /// them.
    /// </summary>
    public string icu_library_64
    {
        get { return Helper__GetPropValue__String("icu_library_64"); }
        set { m_cnsb["icu_library_64"] = value; }
    }

    public string named_param_prefix
    {
        get { return Helper__GetPropValue__String("named_param_prefix"); }
        set { m_cnsb["named_param_prefix"] = value; }
    }

    /// <summary>
    /// Follows the same read path as auto_commit, so an undefined value throws here too instead of
    /// giving false.
    /// </summary>
    public bool nested_trans
    {
        get { return Helper__GetPropValue__Boolean("nested_trans"); }
        set { m_cnsb["nested_trans"] = value; }
    }

    /// <summary>
    /// Throws when neither a value nor a provider default exists, and raises any
    /// InvalidCastException again with the property name and both types.
    /// </summary>
    private string Helper__GetPropValue__String(string propName)
    {
        object prop_value;
        // Execution only gets past this block when the keyword was found, because the not-found
        // helper does not return. The conversion below therefore always works on a value the
        // builder supplied.
        if(!m_cnsb.TryGetValue(propName, out prop_value))
        {
            Helper__ThrowArgError__InitPropNotFound(propName);
        }

        // Initialized because the compiler needs a definite value after the try/catch, and the
        // catch path assigns nothing.
        string value = null;
        try
        {
            // Only InvalidCastException is caught and rewrapped. Any other exception from the
            // converter reaches the caller unchanged, unlike the boolean reader below.
            value = Core_DBPropCvt__ToString.Exec(prop_value);
        }
        catch (InvalidCastException e)
        {
            // prop_value cannot be null here, because a null value would not have thrown a cast
            // exception.
            Helper__ThrowError__CantConvertValue(e, propName, prop_value.GetType(), Structure_TypeCache.TypeOf__System_String);
        }

        return value;
    }

    private bool Helper__GetPropValue__Boolean(string propName)
    {
        object prop_value;
        if(!m_cnsb.TryGetValue(propName, out prop_value))
        {
            Helper__ThrowArgError__InitPropNotFound(propName);
        }

        // A nullable bool lets the converter report "no value" separately from false, which the
        // check after the catch relies on.
        bool? value = null;
        try
        {
            // Every exception type is caught here, not just cast errors. All of them are reported
            // as a conversion failure that names the property, the stored value's runtime type and
            // System.Boolean.
            value = Core_DBPropCvt__ToBoolean.Exec(prop_value);
        }
        catch (Exception e)
        {
            Helper__ThrowError__CantConvertValue(e, propName, prop_value.GetType(), Structure_TypeCache.TypeOf__System_Boolean);
        }

        // A value that converts to "no value" is reported as undefined rather than treated as
        // false.
        if(!value.HasValue)
        {
            Helper__ThrowError__PropValueNotDef(propName);
        }

        // Reached only with a value present, since the undefined case raises its error above.
        return value.Value;
    }

    /// <summary>
    /// Always throws: invalid operation when no Provider is set, otherwise not-supported, naming
    /// the provider.
    /// </summary>
    private void Helper__ThrowArgError__InitPropNotFound(string propName)
    {
        // The Provider keyword is read at the time of the failure, so the error reflects whatever
        // provider is set right now.
        string provider = m_cnsb.Provider;
        // Example: with no Provider set, reading role gives an invalid-operation error with one
        // argument, "role". With a Provider set, it gives a not-supported error
        // (DB_E_NOTSUPPORTED) whose arguments are pushed in the order provider name, then "role".
        if(string.IsNullOrEmpty(provider))
        {
            Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.OleDbConnectionStringBuilder, ErrMessageID.cnsb_err__unknown_init_property__prov_not_defined__1);
            err.push(propName);
            ThrowSysError.invalid_operation(err);
        }

        Core_ExceptionRecord err2 = new Core_ExceptionRecord(HResultCode.DB_E_NOTSUPPORTED, ErrSourceID.OleDbConnectionStringBuilder, ErrMessageID.cnsb_err__init_prop_not_support_by_prov__2);
        err2.push(provider).push(propName);
        ThrowSysError.not_supported(err2);
    }

    /// <summary>
    /// Static because it needs only the property name. It uses E_FAIL and the invalid-operation
    /// path, like the no-provider case above.
    /// </summary>
    static private void Helper__ThrowError__PropValueNotDef(string propName)
    {
        Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.OleDbConnectionStringBuilder, ErrMessageID.cnsb_err__prop_value_not_def_1);
        err.push_object(propName);
        ThrowSysError.invalid_operation(err);
    }

    static private void Helper__ThrowError__CantConvertValue(Exception baseExc, string propName, Type valueType, Type desiredType)
    {
        // The original exception is passed to the new OleDbException. Three arguments then follow
        // in order: property name, full name of the stored value's type, full name of the target
        // type. Example: auto_commit holding a string the converter rejects yields "auto_commit",
        // "System.String", "System.Boolean".
        OleDbException oleDbException = new OleDbException(baseExc);
        oleDbException.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnectionStringBuilder, ErrMessageID.cnsb_err__failed_to_convert_prop_value_between_types_3);
        oleDbException.push(propName).push(valueType.FullName).push(desiredType.FullName);
        oleDbException.raise();
    }
}

/// <summary>
/// Maps IDs in the provider's own initialization property set to grid categories, descriptions and
/// editors; any unlisted ID gets the generic provider category.
/// </summary>
private static class tag_property_descriptor_builder__IBP_Init
{
    /// <summary>
    /// The numbers here are read only within the provider's own property set. ID 9, for example,
    /// lands in the transaction group here, while the standard builder sends 9 to its password
    /// descriptor. Callers must pick the builder that matches the property's set.
    /// </summary>
    static public tag_property_descriptor Build(TDBPropertyInfo propertyInfo)
    {
        // Case order does not matter, and C# rejects a repeated case label. Each ID can therefore
        // belong to only one group, and moving an ID means removing it from its old group.
        switch (propertyInfo.id.id)
        {
            // These IDs reuse the standard security category.
            case 3:
            case 5:
            // These get the plain standard security descriptor: never read-only, and without the
            // integrated-security check that the standard builder applies to its own user-ID and
            // password IDs.
            return tag_property_descriptor_builder__STD_Init.Build__Security(propertyInfo);
            // The plain and _64 library IDs share the DbClient category and the file-name editor,
            // but each has its own description.
            case 48: return Helper__Build__DBCLIENT_LIBRARY(propertyInfo);
            case 86: return Helper__Build__DBCLIENT_LIBRARY_64(propertyInfo);
            case 61:
            // Two IDs share the DbClient category with no description, converter or editor.
            case 96: return Helper__Build__DbClient(propertyInfo);
            // The remote group below all sits in the DbClient category. Each entry differs only in
            // its description and in its converter, or editor for the compression library pair.
            case 90: return Helper__Build__REMOTE_PROTOCOL(propertyInfo);
            case 91: return Helper__Build__REMOTE_WIRE_CRYPT(propertyInfo);
            case 92: return Helper__Build__REMOTE_AUTH(propertyInfo);
            case 89: return Helper__Build__REMOTE_PROTOCOL_TYPE(propertyInfo);
            case 93: return Helper__Build__REMOTE_WIRE_COMPRESSION(propertyInfo);
            case 128: return Helper__Build__REMOTE_WIRE_COMPRESSION_TYPE(propertyInfo);
            case 94: return Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY(propertyInfo);
            case 95: return Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY_64(propertyInfo);
            case 49: return Helper__Build__DBCLIENT_TYPE(propertyInfo);
            // The CnCharsets group: UNICODE_MODE has no converter, CTYPE uses the server
            // converter, and CTYPE_NONE and CTYPE_USER both use the user converter.
            case 18: return Helper__Build__UNICODE_MODE(propertyInfo);
            case 1: return Helper__Build__CTYPE(propertyInfo);
            case 63: return Helper__Build__CTYPE_NONE(propertyInfo);
            case 62: return Helper__Build__CTYPE_USER(propertyInfo);
            case 4:
            case 6:
            case 7:
            case 54:
            // Four IDs share the CnSettings category without a description.
            return Helper__Build__CnSettings(propertyInfo);
            case 60: return Helper__Build__ICU_LIBRARY(propertyInfo);
            case 87: return Helper__Build__ICU_LIBRARY_64(propertyInfo);
            // These three transaction IDs carry their own descriptions. The eight grouped
            // transaction IDs below share the category without one.
            case 8: return Helper__Build__AUTO_COMMIT(propertyInfo);
            case 13: return Helper__Build__INNER_TRANS(propertyInfo);
            case 31: return Helper__Build__NESTED_TRANS(propertyInfo);
            case 9:
            case 28:
            case 29:
            case 35:
            case 53:
            case 79:
            case 80:
            case 81:
            // Eight IDs, all routed to the shared transaction descriptor.
            return Helper__Build__Transaction(propertyInfo);
            case 14:
            case 55:
            case 57:
            case 58:
            case 59:
            case 64:
            case 65:
            case 74:
            case 75:
            case 98:
            // Ten IDs share the DataTypes category with no description. The three DataTypes IDs
            // after them have their own entries.
            return Helper__Build__DataTypes(propertyInfo);
            // Of the three described DataTypes entries, only ARRAY_RW_MODE also carries a
            // converter.
            case 97: return Helper__Build__ARRAY_RW_MODE(propertyInfo);
            case 101: return Helper__Build__WCHARS_IN_UTF8_SYMBOL(propertyInfo);
            case 103: return Helper__Build__GUID_RULES(propertyInfo);
            case 15:
            case 51:
            case 88:
            case 104:
            // Four IDs share the MetaData category. SCHEMA_RESTRICTIONS is the only metadata entry
            // with a description and a converter.
            return Helper__Build__MetaData(propertyInfo);
            case 102: return Helper__Build__SCHEMA_RESTRICTIONS(propertyInfo);
            case 16:
            case 17:
            case 21:
            case 22:
            case 24:
            case 25:
            case 26:
            case 34:
            case 50:
            case 76:
            case 82:
            case 83:
            // Twelve IDs share the SQL category with no description.
            return Helper__Build__SQL(propertyInfo);
            case 66:
            case 67:
            case 68:
            // Three IDs share the StmtPool category, and the next two share Result.
            return Helper__Build__StmtPool(propertyInfo);
            case 73:
            case 77:
            return Helper__Build__Result(propertyInfo);
            // These IDs reuse the standard services builder, which refreshes the grid after a
            // change.
            case 56:
            case 85:
            // These two go to the standard services builder, whose descriptor passes the extra
            // true argument that none of this class's own builders pass.
            return tag_property_descriptor_builder__STD_Init.Build__Services(propertyInfo);
            // Falls in the generic provider category like the default, but adds a description and
            // a converter.
            case 52: return Helper__Build__FIRST_WEEK_DAY(propertyInfo);
        }

        // Any ID not matched above gets the generic descriptor. Every path here builds a new
        // descriptor, so this method never returns null, unlike the standard builder's Build.
        return Helper__Build__default(propertyInfo);
    }

    /// <summary>
    /// One array instance is shared by every descriptor built with it, so changing an element would
    /// change all of them. The generic entry has a category but no description, converter or
    /// editor.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__default__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__default(TDBPropertyInfo propertyInfo)
    {
        // Every builder in this class follows this shape: property name, the builder type as
        // owner, the .NET type mapped from vt_type, false for read-only, and the group's attribute
        // array. None of them passes the trailing true that some standard builders add.
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__default__Attributes);
    }

    /// <summary>
    /// Adds a description and the shared file-name editor attribute to the DbClient category.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__DBCLIENT_LIBRARY__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_DbClientLibrary,
        RefreshPropertiesAttribute.All,
        CoreUI_FileNameEditorAttributeHelper.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__DBCLIENT_LIBRARY(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__DBCLIENT_LIBRARY__Attributes);
    }

    /// <summary>
    /// Same category and editor as the plain library entry. It needs its own array only because its
    /// description differs.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__DBCLIENT_LIBRARY_64__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_DbClientLibrary64,
        RefreshPropertiesAttribute.All,
        CoreUI_FileNameEditorAttributeHelper.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__DBCLIENT_LIBRARY_64(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__DBCLIENT_LIBRARY_64__Attributes);
    }

    /// <summary>
    /// Shared by two IDs: category and refresh only.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__DbClient__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__DbClient(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__DbClient__Attributes);
    }

    /// <summary>
    /// Adds the DbClientType converter attribute along with the description.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__DBCLIENT_TYPE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_DbClientType,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_DbClientType.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__DBCLIENT_TYPE(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__DBCLIENT_TYPE__Attributes);
    }

    /// <summary>
    /// Remote protocol: DbClient category, its own description, refresh, and its own converter
    /// attribute.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__REMOTE_PROTOCOL__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteProtocol,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_RemoteProtocol.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_PROTOCOL(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_PROTOCOL__Attributes);
    }

    /// <summary>
    /// Same layout as the protocol entry, with the wire-encryption description and converter.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__REMOTE_WIRE_CRYPT__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteWireCrypt,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_RemoteWireCrypt.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_WIRE_CRYPT(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_WIRE_CRYPT__Attributes);
    }

    /// <summary>
    /// Same layout again, with the authentication description and converter.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__REMOTE_AUTH__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteAuth,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_RemoteAuth.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_AUTH(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_AUTH__Attributes);
    }

    /// <summary>
    /// The protocol-type entry keeps the same layout, with its own description and converter.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__REMOTE_PROTOCOL_TYPE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteProtocolType,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_RemoteProtocolType.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_PROTOCOL_TYPE(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_PROTOCOL_TYPE__Attributes);
    }

    /// <summary>
    /// Wire-compression entry: its own description and converter. The next array adds a converter
    /// for the compression type.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__REMOTE_WIRE_COMPRESSION__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteWireCompression,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_RemoteWireCompression.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_WIRE_COMPRESSION(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_WIRE_COMPRESSION__Attributes);
    }

    static private readonly Attribute[] sm_Helper__Build__REMOTE_WIRE_COMPRESSION_TYPE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteWireCompressionType,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_RemoteWireCompressionType.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_WIRE_COMPRESSION_TYPE(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_WIRE_COMPRESSION_TYPE__Attributes);
    }

    /// <summary>
    /// The compression library pair uses the file-name editor instead of a converter, matching the
    /// client library entries.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteWireCompressionLibrary,
        RefreshPropertiesAttribute.All,
        CoreUI_FileNameEditorAttributeHelper.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY__Attributes);
    }

    /// <summary>
    /// The _64 counterpart differs only in its description.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY_64__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DbClient,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_RemoteWireCompressionLibrary64,
        RefreshPropertiesAttribute.All,
        CoreUI_FileNameEditorAttributeHelper.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY_64(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__REMOTE_WIRE_COMPRESSION_LIBRARY_64__Attributes);
    }

    /// <summary>
    /// The only CnCharsets entry without a converter.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__UNICODE_MODE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_CnCharsets,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_UnicodeMode,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__UNICODE_MODE(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__UNICODE_MODE__Attributes);
    }

    /// <summary>
    /// Uses the server converter, unlike CTYPE_NONE and CTYPE_USER, which share the user converter.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__CTYPE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_CnCharsets,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_CType,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_CType__server.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__CTYPE(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__CTYPE__Attributes);
    }

    /// <summary>
    /// Shares the user converter with CTYPE_USER. The two arrays differ only in description.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__CTYPE_NONE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_CnCharsets,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_CTypeNone,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_CType__user.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__CTYPE_NONE(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__CTYPE_NONE__Attributes);
    }

    static private readonly Attribute[] sm_Helper__Build__CTYPE_USER__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_CnCharsets,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_CTypeUser,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_CType__user.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__CTYPE_USER(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__CTYPE_USER__Attributes);
    }

    /// <summary>
    /// ICU entries have their own IcuSupport category plus the file-name editor. The plain and _64
    /// arrays differ only in description.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__ICU_LIBRARY__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_IcuSupport,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_IcuLibrary,
        RefreshPropertiesAttribute.All,
        CoreUI_FileNameEditorAttributeHelper.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__ICU_LIBRARY(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__ICU_LIBRARY__Attributes);
    }

    static private readonly Attribute[] sm_Helper__Build__ICU_LIBRARY_64__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_IcuSupport,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_IcuLibrary64,
        RefreshPropertiesAttribute.All,
        CoreUI_FileNameEditorAttributeHelper.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__ICU_LIBRARY_64(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__ICU_LIBRARY_64__Attributes);
    }

    /// <summary>
    /// Transaction category with a description and no converter. AUTO_COMMIT, INNER_TRANS and
    /// NESTED_TRANS each keep their own array only because their descriptions differ.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__AUTO_COMMIT = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_Transaction,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_AutoCommit,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__AUTO_COMMIT(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__AUTO_COMMIT);
    }

    static private readonly Attribute[] sm_Helper__Build__INNER_TRANS = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_Transaction,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_InnerTrans,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__INNER_TRANS(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__INNER_TRANS);
    }

    static private readonly Attribute[] sm_Helper__Build__NESTED_TRANS = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_Transaction,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_NestedTrans,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__NESTED_TRANS(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__NESTED_TRANS);
    }

    /// <summary>
    /// Shared by the eight grouped transaction IDs, none of which has a description.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__Transaction__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_Transaction,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__Transaction(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__Transaction__Attributes);
    }

    /// <summary>
    /// Shared by ten DataTypes IDs.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__DataTypes__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DataTypes,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__DataTypes(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__DataTypes__Attributes);
    }

    /// <summary>
    /// DataTypes entry with both a description and a converter attribute.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__ARRAY_RW_MODE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DataTypes,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_ArrayRwMode,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_ArrayRwMode.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__ARRAY_RW_MODE(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__ARRAY_RW_MODE__Attributes);
    }

    /// <summary>
    /// DataTypes entry with a description only.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__WCHARS_IN_UTF8_SYMBOL__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DataTypes,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_WCharsInUtf8Symbol,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__WCHARS_IN_UTF8_SYMBOL(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__WCHARS_IN_UTF8_SYMBOL__Attributes);
    }

    /// <summary>
    /// Another DataTypes entry with a description only.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__GUID_RULES__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_DataTypes,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_GuidRules,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__GUID_RULES(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__GUID_RULES__Attributes);
    }

    /// <summary>
    /// Shared by four MetaData IDs.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__MetaData__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_MetaData,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__MetaData(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__MetaData__Attributes);
    }

    /// <summary>
    /// MetaData entry with a description and a converter.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__SCHEMA_RESTRICTIONS__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_MetaData,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_SchemaRestrictions,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_SchemaRestrictions.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__SCHEMA_RESTRICTIONS(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__SCHEMA_RESTRICTIONS__Attributes);
    }

    /// <summary>
    /// Shared by twelve SQL IDs.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__SQL__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_SQL,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__SQL(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__SQL__Attributes);
    }

    /// <summary>
    /// Shared by three statement-pool IDs.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__StmtPool__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_StmtPool,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__StmtPool(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__StmtPool__Attributes);
    }

    /// <summary>
    /// Shared by two Result IDs.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__Result__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_Result,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__Result(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__Result__Attributes);
    }

    /// <summary>
    /// Shared by four CnSettings IDs.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__CnSettings__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider_CnSettings,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__CnSettings(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__CnSettings__Attributes);
    }

    /// <summary>
    /// Uses the same generic provider category as the default entry, and adds a description and the
    /// first-week-day converter.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__FIRST_WEEK_DAY__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.IBProvider,
        CoreUI_DescriptionAttributeCache.IBProviderConnectionString_FirstWeekDay,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_FirstWeekDay.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__FIRST_WEEK_DAY(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__FIRST_WEEK_DAY__Attributes);
    }
}
}
}
