/*
 * Builds the engine service provider for this engine family and registers two services in it: the
 * DataSourceInformation schema-row filler and the identifier builder.
 */
using fendevio.data.oledb.core.engines.std_impl;

namespace fendevio.data.oledb.core.engines.dbms.isc_base
{
    // ------------------------------------------------------------------------

    internal static class IscBase__Initializer
    {
        // --------------------------------------------------------------------

        public static EngineSvcProvider Init(ref tagEngineSvcCtx ctx)
        {
            var svcProvider = new StdImpl_EngineSvcProvider(null);

            svcProvider.RegSvc(EngineSvcID.EngineSvc__FillSchemaRow__DataSourceInformation, IscBase_EngineSvc__FillSchemaRow__DataSourceInformation.Create());

            // The builder is chosen here, once, from the connection in ctx, and that instance
            // stays registered in this provider.
            svcProvider.RegSvc(EngineSvcID.EngineSvc__ObjectIdentifierBuilder, IscBase__EngineSvcFactories.Create_CommandBuilder(ref ctx));

            return svcProvider;
        }
    }
}
