/*
 * Binding service that asks the provider only for a column's length and status, without its value.
 * GetStatus and GetLength read those two fields from a row buffer at the offsets stored in the
 * binding. No value is bound, so ReleaseData has nothing to free.
 */
using System;

using fendevio.lib.oledb;

using fendevio.data.oledb.core.dbvalues;

using DB = fendevio.lib.oledb.DBMarshal;

using tagReadFromBufferCtx = fendevio.data.oledb.core.bind_services.BindService_ColumnGet.tagReadFromBufferCtx;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ColumnGet__Length : BindService
    {
        /// <summary>
        /// A singlton instance of this class.
        /// </summary>
        public static readonly BindService_ColumnGet__Length Instance
            = new BindService_ColumnGet__Length();

        private BindService_ColumnGet__Length()
        {
        }

        /// <summary>
        /// Only LENGTH and STATUS are requested, so no cbMaxLen is set.
        /// </summary>
        public Core_Binding CreateBinding(DBTypeCode    BindingType)
        {
            return new Core_Binding(this)
            {
                Part    = DBPART.LENGTH | DBPART.STATUS,
                Type    = BindingType,
            };
        }

        public DBSTATUS GetStatus(Core_Binding Binding, nint pData)
        {
            return DB.Read__DBSTATUS(pData, Binding.obStatus);
        }

        /// <summary>
        /// Returns the length the provider wrote, read at the binding's length offset within the
        /// buffer at pData.
        /// </summary>
        public nuint GetLength(Core_Binding Binding, nint pData)
        {
            return DB.Read__DBLENGTH(pData, Binding.obLength);
        }

        /// <summary>
        /// Nothing to release, because the buffer holds only a length and a status.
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
