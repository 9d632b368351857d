/*
 * Binds a short input parameter as an OLE DB I2 value. CreateBinding declares a status-plus-value
 * input binding whose maximum length is one I2. GetData writes status, length and value at the
 * binding's base offset in pData. A null reference gives S_DEFAULT, DBNull gives S_ISNULL, both
 * with 0 and length zero, and a real value gives S_OK with its full size. ReleaseData is empty.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Int16 : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__Int16 Instance = new BindService_ParamIn__Int16();
        private BindService_ParamIn__Int16() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_I2 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__I2);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_I2 = DBTypeCode.I2;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_I2
                ,   Type          =  c_BindTypeID_I2
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT with length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.I2(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, 0);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.I2(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, 0);
                return;
            }

            // This is an unboxing cast, so a boxed int such as 12 throws InvalidCastException even
            // though it fits in 16 bits. The caller must supply an actual short.
            DBBindDataWriter.I2(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_I2, (System.Int16) ParameterData.m_Value);
        }

        /// <summary>
        /// Nothing to release; the value is inline in pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
