using System;

using fendevio.lib.com;
using fendevio.lib.interop;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Managed copy of an OLE DB ERRORINFO (basic information of one error record).
    /// </summary>
    [Serializable]
    public struct tagERRORINFO
    {
        public HResultCode hrError;
        public uint dwMinor;
        public Guid clsid;
        public Guid iid;
        public int dispid;

        /// <summary>
        /// Reads a native ERRORINFO (layout DBStructProps.ERRORINFO).
        /// </summary>
        public static void ReadFromNativeMemory(IntPtr ptr, out tagERRORINFO result)
        {
            result.hrError = (HResultCode)MarshalHelper.ReadInt32(ptr, DBStructProps.ERRORINFO.OffsetOf__hrError);
            result.dwMinor = MarshalHelper.ReadUInt32(ptr, DBStructProps.ERRORINFO.OffsetOf__dwMinor);
            result.clsid = MarshalHelper.ReadGuid(ptr, DBStructProps.ERRORINFO.OffsetOf__clsid);
            result.iid = MarshalHelper.ReadGuid(ptr, DBStructProps.ERRORINFO.OffsetOf__iid);
            result.dispid = MarshalHelper.ReadInt32(ptr, DBStructProps.ERRORINFO.OffsetOf__dispid);
        }
    }
}
