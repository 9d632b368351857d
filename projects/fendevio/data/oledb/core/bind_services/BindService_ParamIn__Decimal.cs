/*
 * Binds a System.Decimal input parameter as an OLE DB DECIMAL value. CreateBinding declares a
 * status-plus-value input binding sized to the DECIMAL structure. GetData writes status, length
 * and value at the binding's base offset in pData. A null reference is sent as S_DEFAULT, DBNull
 * as S_ISNULL, and a real value as S_OK with the full structure size. ReleaseData is empty for
 * this type.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Decimal : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__Decimal Instance = new BindService_ParamIn__Decimal();
        private BindService_ParamIn__Decimal() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_DECIMAL = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DECIMAL.SizeOf);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_DECIMAL = DBTypeCode.DECIMAL;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_DECIMAL
                ,   Type          =  c_BindTypeID_DECIMAL
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT, with decimal zero written and length zero.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.DECIMAL(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, System.Decimal.Zero);
                return;
            }
            // DBNull is sent as NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.DECIMAL(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, System.Decimal.Zero);
                return;
            }

            // Unboxing requires a boxed decimal. A boxed double or int, for example 1.5d or 7,
            // throws InvalidCastException instead of being converted.
            DBBindDataWriter.DECIMAL(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_DECIMAL, (System.Decimal) ParameterData.m_Value);
        }

        /// <summary>
        /// Nothing to release; the decimal is stored inline in pData.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
