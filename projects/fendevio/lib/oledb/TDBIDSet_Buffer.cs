/*
 * Owns the DBID array that IColumnsRowset.GetAvailableColumns returns, keeping the array pointer
 * in the SafeHandle's handle and the entry count in m_cDBIDs. Create fills both and disposes the
 * instance if the call throws. ReleaseHandle frees the array through the provider's CoTaskMemFree.
 * Validity depends on the count alone, so a zero count frees nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace fendevio.lib.oledb {
    using com;
    using structure;
    using threading;
    public sealed class TDBIDSet_Buffer :SafeHandle {
        private IComApiProvider m_ComApiProvider;
        private nuint
            m_cDBIDs;//UIntPtr.Zero
        private TDBIDSet_Buffer(IComApiProvider comApiProvider)
            :base(System.IntPtr.Zero,ownsHandle:true)
        {
            m_ComApiProvider =comApiProvider;
        }
        public static TDBIDSet_Buffer Create(t_com_call_ctx call_ctx,IColumnsRowset pColumnsRowset) {
            TDBIDSet_Buffer DBIDSet_Buffer =null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                DBIDSet_Buffer =new TDBIDSet_Buffer(call_ctx.ComApiProvider);
                RuntimeHelpers.PrepareConstrainedRegions();
                try{}finally {
                    // The out values go straight into the fields inside a finally, which a thread
                    // abort does not interrupt.
                    pColumnsRowset.GetAvailableColumns(call_ctx,out DBIDSet_Buffer.m_cDBIDs,out DBIDSet_Buffer.handle);
                }
            }
            catch {
                if(DBIDSet_Buffer != null) {
                    DBIDSet_Buffer.Dispose();
                }
                throw;
            }
            return(DBIDSet_Buffer);
        }
        /// <summary>
        /// Returns the count as the provider gave it; the array address itself is reachable through
        /// SafeHandle.DangerousGetHandle.
        /// </summary>
        public nuint Dangerous__GetCount() {
            return(m_cDBIDs);
        }
        public override bool IsInvalid {
            get {
                return(m_cDBIDs == UIntPtr.Zero);
            }
        }
        protected override bool ReleaseHandle() {
          //Release Resources
            {
                // Clearing the count first means any later call frees nothing.
                nuint cIDs =InterlockedHelper.Exchange(ref m_cDBIDs,UIntPtr.Zero);
                if(cIDs != UIntPtr.Zero) {
                    System.IntPtr pDBIDs =InterlockedHelper.Exchange(ref handle,System.IntPtr.Zero);
                    if(pDBIDs != System.IntPtr.Zero) {
                        m_ComApiProvider.CoTaskMemFree(pDBIDs);
                    }
                }//-IF
            }//-CustomAction
            return(true);
        }
    }
}
