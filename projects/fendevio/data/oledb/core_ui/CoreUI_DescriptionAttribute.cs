/*
 * Provides property-grid descriptions whose text is loaded from an embedded resource table keyed
 * by the names of CoreUI_DescriptionID members. Unlike a plain DescriptionAttribute, the text is
 * not stored. Each read of Description does a fresh lookup, so the result follows the UI culture
 * that is current when the grid asks. A static cache holds one shared attribute per description
 * ID, and a separate holder owns the ResourceManager that every lookup uses.
 */
using System.Reflection;
using System.Resources;
using System.ComponentModel;

namespace fendevio.data.oledb.core_ui
{
//=========================================================================
internal sealed class CoreUI_DescriptionAttribute : DescriptionAttribute
{
    /// <summary>
    /// The base parameterless constructor runs, so the base description value stays empty. Only the
    /// stored key matters, because Description is overridden.
    /// </summary>
    public CoreUI_DescriptionAttribute(CoreUI_DescriptionID  id)
    {
        m_ResMsgID = id.ToString();
    }

    public override string Description
    {
        // ResourceManager.GetString uses CurrentUICulture and returns null when the key is absent.
        // A missing entry therefore shows no description, not the key name. A missing resource
        // table throws instead.
        get { return CoreUI_DescriptionResMng.Instance.GetString(m_ResMsgID);  }
    }

    /// <summary>
    /// Holds the enum member name, for example "OleDbConnectionString_Password", which is the exact
    /// resource key that is looked up.
    /// </summary>
    private readonly string m_ResMsgID;
}
//-------------------------------------------------------------------------
internal static class CoreUI_DescriptionAttributeCache
{
    /// <summary>
    /// Each cached field is built from the ID of the same name, so the key used at lookup matches
    /// the field name. A new field needs a matching enum member and a resource entry with that
    /// member's name.
    /// </summary>
    public static readonly CoreUI_DescriptionAttribute NetProviderConnectionString_NestedTransRules =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.NetProviderConnectionString_NestedTransRules);
    public static readonly CoreUI_DescriptionAttribute NetProviderConnectionString_ParameterMarkerFormat =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.NetProviderConnectionString_ParameterMarkerFormat);

    /// <summary>
    /// Fields are grouped by key prefix: OleDbConnectionString_* here and
    /// IBProviderConnectionString_* below. The prefix is part of the resource key, so renaming an
    /// enum member breaks its lookup until the resource entry is renamed too.
    /// </summary>
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_Provider =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_Provider);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_FileName =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_FileName);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_DataSource =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_DataSource);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_Location =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_Location);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_OleDbServices  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_OleDbServices);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_PersistSecurityInfo  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_PersistSecurityInfo);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_UserID =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_UserID);
    /// <summary>
    /// Like every other entry, this supplies only the description text of a property. Nothing here
    /// reads or holds a property value.
    /// </summary>
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_Password =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_Password);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_IntegratedSecurity =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_IntegratedSecurity);
    public static readonly CoreUI_DescriptionAttribute OleDbConnectionString_InitialCatalog =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.OleDbConnectionString_InitialCatalog);

    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_UnicodeMode  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_UnicodeMode);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_CType  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_CType);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_CTypeUser  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_CTypeUser);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_CTypeNone =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_CTypeNone);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_IcuLibrary =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_IcuLibrary);
    /// <summary>
    /// The 64-suffixed IDs are separate keys. Their descriptions need their own resource entries,
    /// even when the text is the same as for the unsuffixed ID.
    /// </summary>
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_IcuLibrary64 =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_IcuLibrary64);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_DbClientType  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_DbClientType);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_DbClientLibrary =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_DbClientLibrary);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_DbClientLibrary64 =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_DbClientLibrary64);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteProtocol =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteProtocol);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteWireCrypt =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteWireCrypt);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteAuth =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteAuth);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteProtocolType  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteProtocolType);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteWireCompression  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteWireCompression);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteWireCompressionType  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteWireCompressionType);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteWireCompressionLibrary =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteWireCompressionLibrary);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_RemoteWireCompressionLibrary64 =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_RemoteWireCompressionLibrary64);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_ArrayRwMode =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_ArrayRwMode);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_WCharsInUtf8Symbol=
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_WCharsInUtf8Symbol);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_GuidRules =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_GuidRules);

    /// <summary>
    /// This group uses the same key prefix as the one above. The blank line only separates fields
    /// in the source and has no effect at run time.
    /// </summary>
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_SchemaRestrictions  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_SchemaRestrictions);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_FirstWeekDay  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_FirstWeekDay);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_NestedTrans  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_NestedTrans);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_InnerTrans =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_InnerTrans);
    public static readonly CoreUI_DescriptionAttribute IBProviderConnectionString_AutoCommit  =
        new CoreUI_DescriptionAttribute(CoreUI_DescriptionID.IBProviderConnectionString_AutoCommit);
}
//-------------------------------------------------------------------------
internal static class CoreUI_DescriptionResMng
{
    /// <summary>
    /// One ResourceManager is shared by all description attributes. It caches the resource sets it
    /// loads, so repeated reads of Description do not reload the table. The base name must match
    /// the embedded resource's full name, or lookups throw.
    /// </summary>
    public static readonly ResourceManager Instance =
        new ResourceManager("fendevio.data.oledb.source.oledb_client.core_ui.attributes.CoreUI_DescriptionID",
          Assembly.GetExecutingAssembly());
}
//-------------------------------------------------------------------------
}//namespace
