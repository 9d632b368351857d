/*
 * Binding service that asks the provider only for a column's status. GetStatus reads that status
 * from a row buffer at the binding's status offset, and nothing is allocated for the binding, so
 * ReleaseData does nothing.
 */
using System;

using fendevio.lib.oledb;

using fendevio.data.oledb.core.dbvalues;
using fendevio.lib.interop;
using fendevio.lib.com;

using DB = fendevio.lib.oledb.DBMarshal;

using tagReadFromBufferCtx = fendevio.data.oledb.core.bind_services.BindService_ColumnGet.tagReadFromBufferCtx;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ColumnGet__StatusOnly : BindService
    {
        /// <summary>
        /// A singlton instance of this class.
        /// </summary>
        public static readonly BindService_ColumnGet__StatusOnly Instance
            = new BindService_ColumnGet__StatusOnly();

        private BindService_ColumnGet__StatusOnly()
        {
        }

        /// <summary>
        /// Requests only the status part, so no value, length or cbMaxLen is bound.
        /// </summary>
        public Core_Binding CreateBinding(DBTypeCode    BindingType)
        {
            return new Core_Binding(this)
            {
                Part = DBPART.STATUS,
                Type = BindingType,
            };
        }

        public DBSTATUS GetStatus(Core_Binding Binding, nint pData)
        {
            return DB.Read__DBSTATUS(pData, Binding.obStatus);
        }

        /// <summary>
        /// Nothing to release, because only the status is in the buffer.
        /// </summary>
        public override void ReleaseData(
            BindService.tagReleaseDataCtx   Ctx,
            Core_Binding                    Binding,
            nint                            pData)
        {
        }

        [System.Diagnostics.Conditional("DEBUG")]
        void Debug__CheckBinding(Core_Binding Binding)
        {
        }
    }
}
