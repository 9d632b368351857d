/*
 * Provides property-grid categories whose display names come from an embedded resource table keyed
 * by the names of CoreUI_DataCategoryID members. Each attribute stores the enum member name as its
 * raw category. When the category text is first read, the framework calls GetLocalizedString,
 * which looks that name up through one shared ResourceManager. Ready-made instances sit in a
 * static cache, so properties can share them instead of building new attributes.
 */
using System.Reflection;
using System.Resources;
using System.ComponentModel;

namespace fendevio.data.oledb.core_ui
{
//=========================================================================
internal sealed class CoreUI_DataCategoryAttribute : CategoryAttribute
{
    /// <summary>
    /// The enum member name, for example "Std_Security", becomes both the raw category text and the
    /// resource key.
    /// </summary>
    public CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID id) : base( id.ToString() )
    {
    }

    /// <summary>
    /// ResourceManager.GetString returns null for a missing key, and CategoryAttribute then keeps
    /// the raw enum name as the displayed category. If the resource table itself cannot be found,
    /// GetString throws instead.
    /// </summary>
    protected override string GetLocalizedString(string value)
    {
        return CoreUI_DataCategoryResMng.Instance.GetString(value);
    }
}
//-------------------------------------------------------------------------
internal static class CoreUI_DataCategoryAttributeCache
{
    /// <summary>
    /// Each field wraps one category ID. Properties that reference the same field share one object
    /// and are grouped under the same localized heading.
    /// </summary>
    public static readonly CoreUI_DataCategoryAttribute IBProvider =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider);

        public static readonly CoreUI_DataCategoryAttribute IBProvider_DbClient =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_DbClient);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_CnCharsets =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_CnCharsets);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_CnSettings =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_CnSettings);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_IcuSupport =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_IcuSupport);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_Transaction =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_Transaction);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_DataTypes =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_DataTypes);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_MetaData =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_MetaData);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_SQL =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_SQL);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_StmtPool =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_StmtPool);
        public static readonly CoreUI_DataCategoryAttribute IBProvider_Result =
            new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.IBProvider_Result);

    /// <summary>
    /// The order and blank lines of these fields only arrange the source. The grid sorts and groups
    /// by the localized category text, not by field order.
    /// </summary>
    public static readonly CoreUI_DataCategoryAttribute Std_Source =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.Std_Source);

    public static readonly CoreUI_DataCategoryAttribute Std_NamedConnectionString =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.Std_NamedConnectionString);

    public static readonly CoreUI_DataCategoryAttribute Std_Security =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.Std_Security);
    public static readonly CoreUI_DataCategoryAttribute Std_Services =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.Std_Services);
    public static readonly CoreUI_DataCategoryAttribute Std_Data =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.Std_Data);
    public static readonly CoreUI_DataCategoryAttribute Std_Initialization =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.Std_Initialization);
    public static readonly CoreUI_DataCategoryAttribute Std_Advanced =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.Std_Advanced);

    public static readonly CoreUI_DataCategoryAttribute NetProvider =
        new CoreUI_DataCategoryAttribute(CoreUI_DataCategoryID.NetProvider);
}
//-------------------------------------------------------------------------
internal static class CoreUI_DataCategoryResMng
{
    /// <summary>
    /// The base name must match the full name of the embedded resource in the executing assembly.
    /// Otherwise every lookup throws MissingManifestResourceException instead of returning null.
    /// </summary>
    public static readonly ResourceManager Instance = new ResourceManager("fendevio.data.oledb.source.oledb_client.core_ui.attributes.CoreUI_DataCategoryID",  Assembly.GetExecutingAssembly());
}
//-------------------------------------------------------------------------
}//namespace
