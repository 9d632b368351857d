/*
 * Builds property-grid descriptors for standard OLE DB initialization properties chosen by numeric
 * ID, and decides whether the user ID and password entries are read-only. Build switches on the ID
 * and pairs the property with a static attribute array. The security and services builders are
 * public so the provider-specific builder can reuse them. The read-only state comes from
 * Helper__UseIntegratedAuth, which checks the provider's own integrated-security property found
 * through the builder's by-ID table, then the literal keyword. Only a non-blank string other than
 * none turns it on.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;

using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.lib.oledb;

using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core_ui;

namespace fendevio.data.oledb
{
partial class OleDbConnectionStringBuilder
{
/// <summary>
/// Builds descriptors for standard OLE DB initialization IDs. Build returns null for unlisted IDs,
/// and the caller then drops the property from the grid.
/// </summary>
private static class tag_property_descriptor_builder__STD_Init
{
    static private readonly Attribute[] sm_Build__Security__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Security,
        RefreshPropertiesAttribute.All
    };

    /// <summary>
    /// Public so the provider builder can route its own IDs here. The read-only flag is always
    /// false.
    /// </summary>
    static public tag_property_descriptor Build__Security(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Build__Security__Attributes);
    }

    static private readonly Attribute[] sm_Build__Services__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Services,
        RefreshPropertiesAttribute.All
    };

    /// <summary>
    /// Differs from Build__Security in its category and in the trailing true. That flag is also
    /// passed by the integrated-security and advanced builders and marks values whose change
    /// rebuilds the descriptors.
    /// </summary>
    static public tag_property_descriptor Build__Services(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Build__Services__Attributes, true);
    }

    /// <summary>
    /// The builder is used only for the password and user-ID IDs, whose read-only state depends on
    /// the current keywords.
    /// </summary>
    static public tag_property_descriptor Build(OleDbConnectionStringBuilder builder, TDBPropertyInfo propertyInfo)
    {
        switch (propertyInfo.id.id)
        {
            case 9: return Helper__Build__AUTH_PASSWORD(builder, propertyInfo);
            case 12: return Helper__Build__AUTH_USERID(builder, propertyInfo);
            case 7: return Helper__Build__AUTH_INTEGRATED(propertyInfo);
            // These four security IDs get the plain security descriptor, without a description and
            // never read-only.
            case 5:
            case 6:
            case 8:
            case 10:
                return Build__Security(propertyInfo);
            case 233: return Helper__Build__CATALOG(propertyInfo);
            // Two IDs share the Source category without a description.
            case 59:
            case 62:
                return Helper__Build__Source(propertyInfo);
            // Seven IDs go to the advanced descriptor, which also passes the trailing true.
            case 61: 
            case 63:
            case 65:
            case 160:
            case 186:
            case 270:
            case 271:
                return Helper__Build__Advanced(propertyInfo);
            default:
            return null;
        }
    }

    /// <summary>
    /// PasswordPropertyTextAttribute.Yes tells the property grid to mask the value.
    /// </summary>
    static private readonly Attribute[] sm_Helper__Build__AUTH_PASSWORD__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        PasswordPropertyTextAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Security,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_Password,
        RefreshPropertiesAttribute.All
    };

    /// <summary>
    /// User ID and Password are shown read-only while integrated security is in effect.
    /// </summary>
    static private tag_property_descriptor Helper__Build__AUTH_PASSWORD(OleDbConnectionStringBuilder builder, TDBPropertyInfo propertyInfo)
    {
        // Read-only is evaluated once, when the descriptor is built. It stays as it is until the
        // descriptors are rebuilt, which the integrated-security descriptor triggers.
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), Helper__UseIntegratedAuth(builder), sm_Helper__Build__AUTH_PASSWORD__Attributes);
    }

    static private readonly Attribute[] sm_Helper__Build__AUTH_USERID__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Security,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_UserID,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__AUTH_USERID(OleDbConnectionStringBuilder builder, TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), Helper__UseIntegratedAuth(builder), sm_Helper__Build__AUTH_USERID__Attributes);
    }

    static private readonly Attribute[] sm_Helper__Build__AUTH_INTEGRATED__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Security,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_IntegratedSecurity,
        RefreshPropertiesAttribute.All,
        CoreUI_Converter_IntegratedAuth.AttributeInstance
    };

    static private tag_property_descriptor Helper__Build__AUTH_INTEGRATED(TDBPropertyInfo propertyInfo)
    {
        // When this value changes, the descriptors are cleared, so the read-only state of User ID
        // and Password is recomputed.
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__AUTH_INTEGRATED__Attributes, true);
    }

    static private readonly Attribute[] sm_Helper__Build__CATALOG__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Source,
        CoreUI_DescriptionAttributeCache.OleDbConnectionString_InitialCatalog,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__CATALOG(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__CATALOG__Attributes);
    }

    static private readonly Attribute[] sm_Helper__Build__Source__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Source,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__Source(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__Source__Attributes);
    }

    static private readonly Attribute[] sm_Helper__Build__Advanced__Attributes = 
    new Attribute[] 
    { 
        BrowsableAttribute.Yes,
        CoreUI_DataCategoryAttributeCache.Std_Advanced,
        RefreshPropertiesAttribute.All
    };

    static private tag_property_descriptor Helper__Build__Advanced(TDBPropertyInfo propertyInfo)
    {
        return new tag_property_descriptor(propertyInfo.name, Structure_TypeCache.TypeOf__OleDbConnectionStringBuilder, Structure_TypeCache.MapVarType(propertyInfo.vt_type), false, sm_Helper__Build__Advanced__Attributes, true);
    }

    /// <summary>
    /// Checks the provider's own integrated-security property name first, then the literal system
    /// keyword.
    /// </summary>
    static private bool Helper__UseIntegratedAuth(OleDbConnectionStringBuilder builder)
    {
        // The literal keyword is consulted only when the provider's own property is absent, unset
        // or off.
        if(Helper__UseIntegratedAuth_s1(builder))
        {
            return true;
        }

        if(Helper__UseIntegratedAuth_s2(builder))
        {
            return true;
        }

        return false;
    }

    static private bool Helper__UseIntegratedAuth_s1(OleDbConnectionStringBuilder builder)
    {
        // With no provider property table, the check moves on to the literal keyword.
        if(builder.m_provider_props__by_id == null)
        {
            return false;
        }

        // search_result.result tells whether the integrated-security ID was found, and position
        // indexes the matching entry.
        var search_result = LowerSearch.Exec(builder.m_provider_props__by_id, Core_OleDbPropID.Init.IntegratedSecurity, sm_cmp_by_id);
        if(!search_result.result)
        {
            return false;
        }

        TDBPropertyInfo propInfo = builder.m_provider_props__by_id[search_result.position];
        // Values are stored under names, not IDs, so the provider's name for the property is used
        // as the keyword to look up.
        return Helper__UseIntegratedAuth_check_value(builder, propInfo.name);
    }

    static private bool Helper__UseIntegratedAuth_s2(OleDbConnectionStringBuilder builder)
    {
        return Helper__UseIntegratedAuth_check_value(builder, "Integrated Security");
    }

    /// <summary>
    /// Only a string value counts: a missing, non-string, blank or "none" value, in any letter
    /// case, means integrated security is off.
    /// </summary>
    static private bool Helper__UseIntegratedAuth_check_value(OleDbConnectionStringBuilder builder, string propName)
    {
        object prop_value = null;
        if(!builder.TryGetValue(propName, out prop_value))
        {
            return false;
        }

        // A non-string value, such as a boxed bool true, counts as off.
        string s = prop_value as string;
        if(s == null)
        {
            return false;
        }

        // Example: " SSPI " trims to "SSPI" and counts as on. " None " trims to "None", which
        // matches "none" ignoring case, so it counts as off.
        s = s.Trim();
        if(s.Length == 0)
        {
            return false;
        }

        if(StringComparer.OrdinalIgnoreCase.Compare(s, "none") == 0)
        {
            return false;
        }

        return true;
    }
}
}
}
