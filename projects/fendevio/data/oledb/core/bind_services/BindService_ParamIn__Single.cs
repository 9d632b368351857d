/*
 * Binds a float input parameter as an OLE DB R4 value. CreateBinding declares a status-plus-value
 * input binding whose maximum length is one R4. GetData writes status, length and value at the
 * binding's base offset in pData. A null reference gives S_DEFAULT, DBNull gives S_ISNULL, both
 * with 0f and length zero, and a real value gives S_OK with its full size. ReleaseData is empty.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Single : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__Single Instance = new BindService_ParamIn__Single();
        private BindService_ParamIn__Single() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_R4 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__R4);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_R4 = DBTypeCode.R4;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_R4
                ,   Type          =  c_BindTypeID_R4
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT with length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.R4(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, 0f);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.R4(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, 0f);
                return;
            }

            // Unboxing requires an exact float: a boxed double such as 2.5d throws
            // InvalidCastException rather than being narrowed.
            DBBindDataWriter.R4(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_R4, (System.Single) ParameterData.m_Value);
        }

        /// <summary>
        /// Nothing to release; the four-byte value lives inline in pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
