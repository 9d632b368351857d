/*
 * Exposes the builder's NetProv keywords as typed properties. Getters read the builder's sys
 * property values, and setters go through its indexer, so removal on null, provider restart and
 * keyword registration all apply.
 */
using fendevio.lib.structure;

using fendevio.data.oledb.core;

namespace fendevio.data.oledb
{
partial class OleDbConnectionStringBuilder
{
public sealed class NetProviderProperties
{
    readonly OleDbConnectionStringBuilder m_cnsb;

    internal NetProviderProperties(OleDbConnectionStringBuilder cnsb)
    {
        m_cnsb = cnsb;
    }

    public OleDbPropertiesValues.NetProvider.NestedTransRules NestedTransRules
    {
        get { return m_cnsb.m_sys_prop__NetProvider_NestedTransRules.typed_value; }
        set { m_cnsb[m_cnsb.m_sys_prop__NetProvider_NestedTransRules.name] = value; }
    }

    public string ParameterMarkerFormat
    {
        get { return m_cnsb.m_sys_prop__NetProvider_ParameterMarkerFormat.typed_value; }
        set { m_cnsb[m_cnsb.m_sys_prop__NetProvider_ParameterMarkerFormat.name] = value; }
    }
}

}
}
