/*
 * Chooses the identifier builder for a connection: the double-quote builder when the connection's
 * literal info supports quoted identifiers, and the pass-through builder otherwise.
 */
namespace fendevio.data.oledb.core.engines.dbms.isc_base
{
    // ------------------------------------------------------------------------

    internal static class IscBase__EngineSvcFactories
    {
        // --------------------------------------------------------------------

        public static EngineSvc Create_CommandBuilder(ref tagEngineSvcCtx ctx)
        {
            // The DataSourceInformation filler applies the same test before publishing
            // quoted-identifier cells, so the schema row and the builder agree.
            if(!ctx.CoreConnection.Dangerous__GetDbLiterals(ctx.Connection).HasSupportForQuotedIdentifier())
                return IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d1.Create();

            return IscBase_EngineSvc__ObjectIdentifierBuilder__cn_d3.Create();
        }
    }
}
