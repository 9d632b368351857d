/*
 * Builds the fixed designer descriptors for eight well-known keywords and writes them into the
 * descriptor table. Each keyword has a static attribute array, created once for the type and
 * shared by every descriptor built from it. A factory for each keyword returns a writable
 * tag_property_descriptor bound to the builder type. The table key, descriptor name and
 * DisplayNameAttribute text are the same string, so designer edits reach the indexer under the
 * correct keyword.
 */
using System;
using System.ComponentModel;
using System.Collections;

using fendevio.data.oledb.structure;
using fendevio.data.oledb.core_ui;

namespace fendevio.data.oledb
{
partial class OleDbConnectionStringBuilder
{
/// <summary>
/// Source category with the provider converter. RefreshPropertiesAttribute.All makes the designer
/// re-query every property after a change, since provider properties depend on this value.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__PROVIDER__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("Provider"), 
        CoreUI_DataCategoryAttributeCache.Std_Source,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_Provider,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_OleDbProvider.AttributeInstance
    };

/// <summary>
/// String-typed, so an empty edit removes the keyword. The setter's indexer call drops provider
/// caches itself, because the RefreshOnChange overload is not used.
/// </summary>
private static PropertyDescriptor Helper__Build__PROVIDER()
{
    return new tag_property_descriptor("Provider", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__System_String, false, sm_Helper__Build__PROVIDER__Attributes);
}

/// <summary>
/// Named connection string category, with a file name editor for picking the file.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__FILE_NAME__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("File Name"), 
        CoreUI_DataCategoryAttributeCache.Std_NamedConnectionString,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_FileName,
        RefreshPropertiesAttribute.All,
        new EditorAttribute("System.Windows.Forms.Design.FileNameEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
    };

/// <summary>
/// String-typed like Provider, and changing it also drops the provider caches through the indexer.
/// </summary>
private static PropertyDescriptor Helper__Build__FILE_NAME()
{
    return new tag_property_descriptor("File Name", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__System_String, false, sm_Helper__Build__FILE_NAME__Attributes);
}

/// <summary>
/// Source category, with no converter or editor.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__DATA_SOURCE__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("Data Source"), 
        CoreUI_DataCategoryAttributeCache.Std_Source,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_DataSource,
        RefreshPropertiesAttribute.All
    };

private static PropertyDescriptor Helper__Build__DATA_SOURCE()
{
    return new tag_property_descriptor("Data Source", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__System_String, false, sm_Helper__Build__DATA_SOURCE__Attributes);
}

/// <summary>
/// Same shape as Data Source under its own description.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__LOCATION__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("Location"), 
        CoreUI_DataCategoryAttributeCache.Std_Source,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_Location,
        RefreshPropertiesAttribute.All
    };

private static PropertyDescriptor Helper__Build__LOCATION()
{
    return new tag_property_descriptor("Location", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__System_String, false, sm_Helper__Build__LOCATION__Attributes);
}

/// <summary>
/// Security category.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__PERSIST_SECURITY_INFO__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("Persist Security Info"), 
        CoreUI_DataCategoryAttributeCache.Std_Security,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_PersistSecurityInfo,
        RefreshPropertiesAttribute.All
    };

private static PropertyDescriptor Helper__Build__PERSIST_SECURITY_INFO()
{
    // Typed bool, so the designer edits it as a Boolean.
    return new tag_property_descriptor("Persist Security Info", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__System_Boolean, false, sm_Helper__Build__PERSIST_SECURITY_INFO__Attributes);
}

/// <summary>
/// Services category with the services converter for editing the value.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__OLE_DB_SERVICES__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("OLE DB Services"), 
        CoreUI_DataCategoryAttributeCache.Std_Services,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_OleDbServices,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_OleDbServices.AttributeInstance
    };

private static PropertyDescriptor Helper__Build__OLE_DB_SERVICES()
{
    // Typed int, matching the typed OleDbServices property.
    return new tag_property_descriptor("OLE DB Services", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__System_Int32, false, sm_Helper__Build__OLE_DB_SERVICES__Attributes);
}

/// <summary>
/// NetProvider category.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__NETPROV__NESTED_TRANS_RULES__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("NetProv:NestedTransRules"), 
        CoreUI_DataCategoryAttributeCache.NetProvider,
        CoreUI_DescriptionAttributeCache.NetProviderConnectionString_NestedTransRules,
        RefreshPropertiesAttribute.All
    };

private static PropertyDescriptor Helper__Build__NETPROV__NESTED_TRANS_RULES()
{
    // The property type is the nested transaction rules value type, so the designer offers that
    // type's values.
    return new tag_property_descriptor("NetProv:NestedTransRules", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__OleDbPropertiesValues_NetProvider_NestedTransRules, false, sm_Helper__Build__NETPROV__NESTED_TRANS_RULES__Attributes);
}

/// <summary>
/// NetProvider category, like the nested transaction rules entry.
/// </summary>
static private readonly Attribute[] sm_Helper__Build__NETPROV__PARAMETER_MARKER_FORMAT__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        new DisplayNameAttribute("NetProv:ParameterMarkerFormat"), 
        CoreUI_DataCategoryAttributeCache.NetProvider,
        CoreUI_DescriptionAttributeCache.NetProviderConnectionString_ParameterMarkerFormat,
        RefreshPropertiesAttribute.All
    };

private static PropertyDescriptor Helper__Build__NETPROV__PARAMETER_MARKER_FORMAT()
{
    return new tag_property_descriptor("NetProv:ParameterMarkerFormat", Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.TypeOf__System_String, false, sm_Helper__Build__NETPROV__PARAMETER_MARKER_FORMAT__Attributes);
}

/// <summary>
/// Called last from GetProperties, so these entries replace provider entries with the same keys.
/// User ID, Password and Integrated Security get no descriptor here.
/// </summary>
private static class tag_property_descriptor_builder__SYS
{
    static public void Build(OleDbConnectionStringBuilder builder, Hashtable propertyDescriptors)
    {
        propertyDescriptors["Provider"] = Helper__Build__PROVIDER();
        propertyDescriptors["File Name"] = Helper__Build__FILE_NAME();
        propertyDescriptors["Data Source"] = Helper__Build__DATA_SOURCE();
        propertyDescriptors["Location"] = Helper__Build__LOCATION();
        propertyDescriptors["Persist Security Info"] = Helper__Build__PERSIST_SECURITY_INFO();
        propertyDescriptors["OLE DB Services"] = Helper__Build__OLE_DB_SERVICES();
        propertyDescriptors["NetProv:NestedTransRules"] = Helper__Build__NETPROV__NESTED_TRANS_RULES();
        propertyDescriptors["NetProv:ParameterMarkerFormat"] = Helper__Build__NETPROV__PARAMETER_MARKER_FORMAT();
    }
}
}
}
