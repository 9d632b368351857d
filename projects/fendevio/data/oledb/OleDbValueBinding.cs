using System;

namespace fendevio.data.oledb
{
    /// <summary>
    /// How the value of an output parameter is bound: its OleDbType and, for an object value, the
    /// interface (or .NET type) and flags of the object the provider returns.
    /// </summary>
    public abstract class OleDbValueBinding
    {
        internal OleDbValueBinding()
        {
        }

        public abstract OleDbType OleDbType { get; }

        public abstract Guid Object_IID { get; }

        public abstract uint Object_Flags { get; }

        public abstract Type Object_Type { get; }

        public abstract void Set(OleDbType OleDbType, Guid objectIID, uint objectFlags);

        public abstract void Set(OleDbType OleDbType, Type objectType, uint objectFlags);
    }
}
