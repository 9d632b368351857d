/*
 * Holds string constants for identifying the provider. OLEDB__Initializer searches the provider's
 * friendly name for sign_IBProvider, ignoring case.
 */
namespace fendevio.data.oledb.core.engines.oledb
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591


internal static class OLEDB__ID
{
public static readonly string
    Unknown  = "Unknown";

public static readonly string
    sign_IBProvider = "FENDEVIO OLE DB Provider for InterBase";
}//end class


}//end namespace
