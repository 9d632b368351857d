/*
 * Binds a DateTime input parameter as an OLE DB DBTIMESTAMP structure. CreateBinding declares a
 * status-plus-value input binding sized to the whole structure. GetData writes status, length and
 * a timestamp at the binding's base offset in pData. A null reference gives S_DEFAULT and DBNull
 * gives S_ISNULL, both with the empty structure and length zero. A real value gives S_OK with the
 * timestamp built by tagDBTIMESTAMP.Create.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__DateTime : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__DateTime Instance = new BindService_ParamIn__DateTime();
        private BindService_ParamIn__DateTime() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_DBTIMESTAMP = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIMESTAMP.SizeOf);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_DBTIMESTAMP = DBTypeCode.DBTIMESTAMP;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_DBTIMESTAMP
                ,   Type          =  c_BindTypeID_DBTIMESTAMP
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT with an empty timestamp and length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.DBTIMESTAMP(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, tagDBTIMESTAMP.Empty);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.DBTIMESTAMP(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, tagDBTIMESTAMP.Empty);
                return;
            }

            //[CE.DATETIME_MAX]
            //(
            var NewValue = tagDBTIMESTAMP.Create((DateTime) ParameterData.m_Value);
            // The conversion above unboxes m_Value, so anything other than a boxed DateTime throws
            // InvalidCastException before anything is written to pData. On success the whole
            // structure is written with its full size as the length.
            DBBindDataWriter.DBTIMESTAMP(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_DBTIMESTAMP, NewValue);
            //)
        }

        /// <summary>
        /// Empty, since the timestamp is a fixed-size structure held inline in pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
