using System;

namespace fendevio.lib.com
{
    /// <summary>
    /// Layout (offsets and sizes in bytes) of the OLE Automation structures that are read and written
    /// as raw memory. The values come from the provider for the bitness of the process.
    /// </summary>
    public static class ComStructProps
    {
        public sealed class tagSAFEARRAYBOUND
        {
            public ushort OffsetOf__cElements;
            public ushort OffsetOf__lLbound;
            public ushort SizeOf;
        }

        public sealed class tagSAFEARRAY
        {
            public ushort OffsetOf__cDims;
            public ushort OffsetOf__fFeatures;
            public ushort OffsetOf__cbElements;
            public ushort OffsetOf__cLocks;
            public ushort OffsetOf__pvData;
            public ushort OffsetOf__rgsabound;
            public ushort SizeOf;
        }

        public static readonly tagSAFEARRAYBOUND SAFEARRAYBOUND;
        public static readonly tagSAFEARRAY SAFEARRAY;

        static ComStructProps()
        {
            TComStructProps_Provider provider = Helper__CreateProvider();

            SAFEARRAYBOUND = provider.Get_SAFEARRAYBOUND();
            SAFEARRAY = provider.Get_SAFEARRAY();
        }

        /// <summary>
        /// Only the 64-bit layout is known; any other pointer size is an error.
        /// </summary>
        private static TComStructProps_Provider Helper__CreateProvider()
        {
            if (IntPtr.Size == 8)
                return new TComStructProps_Provider__win64();

            t_com_error err = new t_com_error(HResultCode.E_FAIL, com_err_src_id.TComStructProps_Data, com_err_msg_id.unsupported_size_of_IntPtr_1);
            err.push(IntPtr.Size).raise();
            return null;
        }
    }

    /// <summary>
    /// OLE Automation structures - layout for 64-bit platforms.
    /// </summary>
    internal sealed class TComStructProps_Provider__win64 : TComStructProps_Provider
    {
        public ComStructProps.tagSAFEARRAYBOUND Get_SAFEARRAYBOUND() { ComStructProps.tagSAFEARRAYBOUND desc = new ComStructProps.tagSAFEARRAYBOUND(); desc.OffsetOf__cElements = 0; desc.OffsetOf__lLbound = 4; desc.SizeOf = 8; return desc; }

        public ComStructProps.tagSAFEARRAY Get_SAFEARRAY() { ComStructProps.tagSAFEARRAY desc = new ComStructProps.tagSAFEARRAY(); desc.OffsetOf__cDims = 0; desc.OffsetOf__fFeatures = 2; desc.OffsetOf__cbElements = 4; desc.OffsetOf__cLocks = 8; desc.OffsetOf__pvData = 16; desc.OffsetOf__rgsabound = 24; desc.SizeOf = 32; return desc; }
    }
}
