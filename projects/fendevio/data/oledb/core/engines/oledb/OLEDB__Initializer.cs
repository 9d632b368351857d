namespace fendevio.data.oledb.core.engines.oledb
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591


using fendevio.data.oledb.core.engines.oledb.ibprovider;
using fendevio.data.oledb.core.engines.oledb.unknown;


internal static class OLEDB__Initializer
{

/// <summary>
/// Picks the engine by the provider's friendly name: the IBProvider engine if the name matches,
/// otherwise the generic unknown-provider engine.
/// </summary>
public static EngineSvcProvider Init(ref tagEngineSvcCtx ctx)
{
if (Helper__IsIBProvider(ctx.CoreConnection.Dangerous__GetDataSourceInfo(ctx.Connection)))
    return IBP__Initializer.Init(ref ctx);

return Unk__Initializer.Init(ref ctx);
}

//----------------------------------------------------------------

private static bool Helper__IsIBProvider(Core_DataSourceInfo DataSourceInfo)
{
// ensure that the sign of 'FENDEVIO OLE DB Provider for InterBase' is present within that string
// Otherwise, we treat the OLE DB provider as 'OleDb/Unknown'.

return DataSourceInfo.Get2__OLEDB_Provider_FriendlyName()
    .IndexOf(OLEDB__ID.sign_IBProvider, System.StringComparison.OrdinalIgnoreCase)
    >= 0;
}
}//end class


}//end namespace
