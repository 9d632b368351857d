/*
 * Binds a byte input parameter as an OLE DB UI1 value. CreateBinding declares a status-plus-value
 * input binding whose maximum length is one UI1. GetData writes status, length and value at the
 * binding's base offset in pData. A null reference gives S_DEFAULT, DBNull gives S_ISNULL, and any
 * other value gives S_OK with its byte. ReleaseData stays empty because nothing outside the buffer
 * is produced.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Byte : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance, reachable only through this field.
        /// </summary>
        public static readonly BindService_ParamIn__Byte Instance = new BindService_ParamIn__Byte();
        private BindService_ParamIn__Byte() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_UI1 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__UI1);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_UI1 = DBTypeCode.UI1;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_UI1
                ,   Type          =  c_BindTypeID_UI1
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT, with length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.UI1(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, 0);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.UI1(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, 0);
                return;
            }

            // This is an unboxing cast, so a boxed int or sbyte throws InvalidCastException rather
            // than being narrowed. For example, a boxed int 5 fails even though 5 fits in a byte.
            DBBindDataWriter.UI1(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_UI1, (byte)ParameterData.m_Value);
        }

        /// <summary>
        /// Nothing to release; the byte lives inside pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
