/*
 * Abstract lookup of a converter between two value type IDs.
 */
namespace fendevio.data.oledb.core.dbvalues
{
    internal abstract class Core_DBValueCvtCtx
    {
        public abstract Core_DBValueCvt GetConverterTo(Core_DBValueID SrcTypeID, Core_DBValueID DestTypeID);
    }
}
