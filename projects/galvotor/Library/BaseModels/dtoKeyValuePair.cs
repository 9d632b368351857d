/*
 * Two mutable key/value carriers, one fixed to strings and one generic over the key and value
 * types, each exposing settable Key and Value properties.
 */
namespace galvotor.Library.BaseModels
{
    public class dtoKeyValuePair
    {
        private string _Key;
        private string _Value;

        public dtoKeyValuePair()
        {
        }
        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

    }

    /// <summary>
    /// As a class rather than a struct, an instance is shared by reference, and the parameterless
    /// constructor leaves Key and Value at default(T) and default(U).
    /// </summary>
    public class dtoKeyValuePair<T, U>
    {
        private T _Key;
        private U _Value;

        public dtoKeyValuePair()
        {
        }

        /// <summary>
        /// Assigns through the properties, which store straight into the fields.
        /// </summary>
        public dtoKeyValuePair(T key, U value)
        {
            Key = key;
            Value = value;
        }
        public T Key
        {
            get { return _Key; }
            set { _Key = value; }
        }
        public U Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

    }

}
