/*
 * Holds a DBID in managed form and builds one from native memory. Each public constructor fixes
 * one kind and fills only the parts that kind uses; the private one serves ReadFromNativeMemory.
 * That method reads eKind first, resolves the GUID part, rewrites pointer-GUID kinds to
 * inline-GUID kinds, and then reads the name or number that kind selects. IsEqual and ToString
 * switch on the same kinds, so both look only at the parts a kind makes meaningful.
 */
using System;
using System.Runtime.InteropServices;

using fendevio.lib.com;
using fendevio.lib.interop;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Managed copy of an OLE DB DBID (column or object identifier): a GUID, a name, a number,
    /// or a GUID with a name or a number, as eKind says. A DBID read with a GUID pointer
    /// (DBKIND_PGUID_*) is kept as the same kind with the GUID itself (DBKIND_GUID_*).
    /// </summary>
    [Serializable]
    public sealed class tagDBID
    {
        /// <summary>
        /// Parts a kind does not use keep their default values. Comparison and formatting ignore
        /// them, so two IDs that differ only there still count as equal.
        /// </summary>
        public readonly DBKINDENUM eKind;
        public readonly Guid guid;
        public readonly string name;
        public readonly uint propid;

        public tagDBID(Guid guid, uint propid)
        {
            this.eKind = DBKINDENUM.DBKIND_GUID_PROPID;
            this.guid = guid;
            this.propid = propid;
        }

        public tagDBID(Guid guid, string name)
        {
            this.eKind = DBKINDENUM.DBKIND_GUID_NAME;
            this.guid = guid;
            this.name = name;
        }

        public tagDBID(string name)
        {
            this.eKind = DBKINDENUM.DBKIND_NAME;
            this.name = name;
        }

        public tagDBID(uint propid)
        {
            this.eKind = DBKINDENUM.DBKIND_PROPID;
            this.propid = propid;
        }

        public tagDBID(Guid guid)
        {
            this.eKind = DBKINDENUM.DBKIND_GUID;
            this.guid = guid;
        }

        private tagDBID(DBKINDENUM eKind, Guid guid, string name, uint propid)
        {
            this.eKind = eKind;
            this.guid = guid;
            this.name = name;
            this.propid = propid;
        }

        /// <summary>
        /// Same kind and the same parts; names are compared exactly.
        /// </summary>
        public bool IsEqual(tagDBID x)
        {
            // A null argument is never equal, even when this instance's parts are all defaults.
            if (object.ReferenceEquals(x, null))
                return false;

            if (eKind != x.eKind)
                return false;

            switch (eKind)
            {
                case DBKINDENUM.DBKIND_GUID_NAME:
                    return guid == x.guid && string.Equals(name, x.name, StringComparison.Ordinal);

                case DBKINDENUM.DBKIND_GUID_PROPID:
                    return guid == x.guid && propid == x.propid;

                case DBKINDENUM.DBKIND_NAME:
                    return string.Equals(name, x.name, StringComparison.Ordinal);

                case DBKINDENUM.DBKIND_PROPID:
                    return propid == x.propid;

                case DBKINDENUM.DBKIND_GUID:
                    return guid == x.guid;
            }

            // Any kind not listed above makes two IDs unequal, even an instance compared with
            // itself.
            return false;
        }

        public override string ToString()
        {
            switch (eKind)
            {
                case DBKINDENUM.DBKIND_GUID_NAME:
                    // guid.ToString() gives lower-case hyphenated digits without braces, so braces
                    // and upper case are added here. For example, a GUID_NAME ID with name Col
                    // prints as the braced upper-case GUID followed by :Col.
                    return "{" + guid.ToString().ToUpper() + "}:" + name;
                case DBKINDENUM.DBKIND_GUID_PROPID:
                    return "{" + guid.ToString().ToUpper() + "}:" + propid.ToString();
                case DBKINDENUM.DBKIND_NAME:
                    return name ?? string.Empty;
                case DBKINDENUM.DBKIND_PROPID:
                    return propid.ToString();
                case DBKINDENUM.DBKIND_GUID:
                    return "{" + guid.ToString().ToUpper() + "}";
            }
            // Unknown kinds fall back to the enum member's name, or to the bare number when the
            // value has no name.
            return eKind.ToString();
        }

        /// <summary>
        /// Reads a native DBID (layout DBStructProps.DBID). An unknown eKind is an error.
        /// </summary>
        public static void ReadFromNativeMemory(IntPtr ptr, out tagDBID result)
        {
            // eKind is read first as a 32-bit value, because every later read depends on it.
            DBKINDENUM kind = (DBKINDENUM)MarshalHelper.ReadUInt32(ptr, DBStructProps.DBID.OffsetOf__eKind);

            Guid guid = Guid.Empty;
            string name = null;
            uint propid = 0;

            switch (kind)
            {
                case DBKINDENUM.DBKIND_GUID_NAME:
                case DBKINDENUM.DBKIND_GUID_PROPID:
                case DBKINDENUM.DBKIND_GUID:
                    guid = MarshalHelper.ReadGuid(ptr, DBStructProps.DBID.OffsetOf__uGuid_guid);
                    break;

                case DBKINDENUM.DBKIND_PGUID_NAME:
                case DBKINDENUM.DBKIND_PGUID_PROPID:
                {
                    // A pointer-GUID DBID holds only an address. A null address leaves the GUID at
                    // its default value instead of failing.
                    IntPtr pguid = MarshalHelper.ReadIntPtr(ptr, DBStructProps.DBID.OffsetOf__uGuid_pguid);
                    if (pguid != IntPtr.Zero)
                        guid = MarshalHelper.DirectReadGuid(pguid);
                    // The kind is rewritten to its inline counterpart because the managed copy
                    // keeps the GUID itself, not the native pointer. The result therefore stays
                    // valid after the native memory is freed.
                    kind = (kind == DBKINDENUM.DBKIND_PGUID_NAME) ? DBKINDENUM.DBKIND_GUID_NAME : DBKINDENUM.DBKIND_GUID_PROPID;
                    break;
                }

                case DBKINDENUM.DBKIND_NAME:
                case DBKINDENUM.DBKIND_PROPID:
                    break;

                default:
                {
                    t_com_error err = new t_com_error(HResultCode.E_FAIL, com_err_src_id.oledb__tagDBID, com_err_msg_id.oledb__dbid__unpack_error__unexpected_eKind__1);
                    err.push((uint)kind).raise();
                    break;
                }
            }

            // This switch sees the possibly rewritten kind. A PGUID_NAME input therefore reads its
            // name here through the GUID_NAME case.
            switch (kind)
            {
                case DBKINDENUM.DBKIND_GUID_NAME:
                case DBKINDENUM.DBKIND_NAME:
                    // The name is copied into a managed string, and a null name pointer gives a
                    // null name.
                    name = Marshal.PtrToStringUni(MarshalHelper.ReadIntPtr(ptr, DBStructProps.DBID.OffsetOf__uName_pwszName));
                    break;

                case DBKINDENUM.DBKIND_GUID_PROPID:
                case DBKINDENUM.DBKIND_PROPID:
                    propid = MarshalHelper.ReadUInt32(ptr, DBStructProps.DBID.OffsetOf__uName_ulPropid);
                    break;
            }

            result = new tagDBID(kind, guid, name, propid);
        }
    }
}
