namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Key info - defining which fields that are members of a given key.
    /// </summary>
    public class KeyInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public KeyInfo()
        {
            // Starts empty, so Fields is never null unless a caller assigns null.
            Fields = new System.Collections.Generic.List<OrmField>();
        }
        private System.Collections.Generic.IList<OrmField> _fields;

        /// <summary>
        /// The fields that are member of this key.
        /// </summary>
        public System.Collections.Generic.IList<OrmField> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
    }
}
