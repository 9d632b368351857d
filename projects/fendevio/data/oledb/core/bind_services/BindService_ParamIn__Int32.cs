/*
 * Binds an int input parameter as an OLE DB I4 value. CreateBinding declares a status-plus-value
 * input binding whose maximum length is one I4. GetData writes status, length and value at the
 * binding's base offset in pData. A null reference gives S_DEFAULT, DBNull gives S_ISNULL, both
 * with 0 and length zero, and a real value gives S_OK with its full size. ReleaseData is empty.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Int32 : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__Int32 Instance = new BindService_ParamIn__Int32();
        private BindService_ParamIn__Int32() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_I4 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__I4);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_I4 = DBTypeCode.I4;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_I4
                ,   Type          =  c_BindTypeID_I4
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT with length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.I4(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, 0);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.I4(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, 0);
                return;
            }

            // This is an unboxing cast: a boxed short or long, such as 12L, throws
            // InvalidCastException instead of being converted to 32 bits.
            DBBindDataWriter.I4(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_I4, (System.Int32) ParameterData.m_Value);
        }

        /// <summary>
        /// Nothing to release; the value is inline in pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
