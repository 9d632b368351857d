/*
 * Singleton converter context that finds a converter by asking the source type's service for one
 * that targets the destination type.
 */
namespace fendevio.data.oledb.core.dbvalues
{
    internal class Core_DBValueCvtCtx_Std : Core_DBValueCvtCtx
    {
        private Core_DBValueCvtCtx_Std()
        {
        }

        public override Core_DBValueCvt GetConverterTo
        (
            Core_DBValueID SrcTypeID,
            Core_DBValueID DestTypeID
        )
        {
            var svc = Core_DBValueSvcs.GetService(SrcTypeID);
            // A source type with no service yields null rather than an exception.
            if (svc == null)
            {
                return null;
            }

            return svc.GetConverterTo(DestTypeID);
        }

        public static readonly Core_DBValueCvtCtx_Std Instance = new Core_DBValueCvtCtx_Std();
    }
}
