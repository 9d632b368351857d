/*
 * Serializable string-keyed entry that holds any object as its value; a value type stored in Value
 * is boxed.
 */
using System;

namespace galvotor.Library.BaseObjects
{
    /// <summary>
    /// Runtime serialization of an instance also requires that whatever object sits in Value is
    /// serializable.
    /// </summary>
    [Serializable()]
    public class DictionaryObject:IDictionaryObject
    {
        private string _Key;
        private object _Value;

        public DictionaryObject()
        {
        }
        public DictionaryObject(string key, object value)
        {
            _Key = key;
            _Value = value;
        }
        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

    }
}
