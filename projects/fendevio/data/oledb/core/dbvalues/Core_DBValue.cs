/*
 * Abstract base for typed database value holders: type ID, reset, null test and boxed value.
 */
namespace fendevio.data.oledb.core.dbvalues
{
    internal abstract class Core_DBValue
    {
        public abstract Core_DBValueID GetTypeID();
        public abstract void Reset();
        public abstract bool IsDBNull();
        public abstract object GetValue();
    }
}
