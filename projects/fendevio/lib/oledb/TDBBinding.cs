using System;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// The object a binding asks for (DBOBJECT): the interface and the storage flags.
    /// </summary>
    public sealed class TDBBindingObject
    {
        public readonly uint Flags;
        public readonly Guid iid;

        public TDBBindingObject(uint Flags, Guid iid)
        {
            this.Flags = Flags;
            this.iid = iid;
        }

        public bool IsEqual(TDBBindingObject x)
        {
            return !object.ReferenceEquals(x, null) && Flags == x.Flags && iid == x.iid;
        }
    }

    /// <summary>
    /// Managed form of one DBBINDING, written to native memory by TDBBinding_Buffer2.
    /// </summary>
    public class TDBBinding
    {
        public nuint iOrdinal;
        public nuint obValue;
        public nuint obLength;
        public nuint obStatus;
        public TDBBindingObject BindObject;
        public DBPART Part;
        public DBMEMOWNER MemOwner;
        public DBPARAMIO ParamIO;
        public nuint cbMaxLen;
        public DBTypeCode Type;
        public byte bPrecision;
        public byte bScale;

        public bool HasValuePart() { return (Part & DBPART.VALUE) != 0; }

        public bool HasLengthPart() { return (Part & DBPART.LENGTH) != 0; }

        public bool HasStatusPart() { return (Part & DBPART.STATUS) != 0; }

        /// <summary>
        /// All fields equal, the bound objects included.
        /// </summary>
        public bool IsEqual(TDBBinding x)
        {
            if (object.ReferenceEquals(x, null))
                return false;

            if (iOrdinal != x.iOrdinal || obValue != x.obValue || obLength != x.obLength || obStatus != x.obStatus)
                return false;

            if (Part != x.Part || MemOwner != x.MemOwner || ParamIO != x.ParamIO || cbMaxLen != x.cbMaxLen)
                return false;

            if (Type != x.Type || bPrecision != x.bPrecision || bScale != x.bScale)
                return false;

            if (BindObject == null)
                return x.BindObject == null;

            return BindObject.IsEqual(x.BindObject);
        }

        /// <summary>
        /// Consistency check for debug asserts: at least one part, only known part and direction
        /// bits, a known memory owner.
        /// </summary>
        public static bool Debug__IsBindingValid(TDBBinding binding)
        {
            if (binding == null)
                return false;

            const DBPART c_all_parts = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;

            if (binding.Part == DBPART.INVALID || (binding.Part & ~c_all_parts) != 0)
                return false;

            if ((binding.ParamIO & ~(DBPARAMIO.INPUT | DBPARAMIO.OUTPUT)) != 0)
                return false;

            if (binding.MemOwner != DBMEMOWNER.CLIENTOWNED && binding.MemOwner != DBMEMOWNER.PROVIDEROWNED)
                return false;

            return true;
        }
    }
}
