/*
 * Binds a double input parameter as an OLE DB R8 value. CreateBinding declares a status-plus-value
 * input binding whose maximum length is one R8. GetData writes status, length and value at the
 * binding's base offset in pData. A null reference gives S_DEFAULT with 0, DBNull gives S_ISNULL
 * with 0, and a real value gives S_OK with the double itself. ReleaseData has no work.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Double : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__Double Instance = new BindService_ParamIn__Double();
        private BindService_ParamIn__Double() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_R8 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__R8);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_R8 = DBTypeCode.R8;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_R8
                ,   Type          =  c_BindTypeID_R8
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT with length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.R8(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, 0d);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.R8(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, 0d);
                return;
            }

            // Unboxing requires an exact double: a boxed float such as 1.5f throws
            // InvalidCastException rather than being widened.
            DBBindDataWriter.R8(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_R8, (System.Double) ParameterData.m_Value);
        }

        /// <summary>
        /// Empty; the eight-byte value lives inline in pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
