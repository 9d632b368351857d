/*
 * Binds a bool input parameter for OLE DB and writes its value into the caller's parameter buffer.
 * CreateBinding declares a status-plus-value binding of type BOOL whose maximum length is
 * c_SizeOf_BOOL. GetData later writes status, length and value at the binding's base offset in
 * pData: S_DEFAULT for a null reference, S_ISNULL for DBNull, and S_OK with the converted value
 * otherwise. ReleaseData has nothing to undo.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Boolean : BindService_ParamIn__ForSimpleValue
    {
        /// <summary>
        /// One stateless instance is shared by all bindings, and the private constructor stops any
        /// other from being created.
        /// </summary>
        public static readonly BindService_ParamIn__Boolean Instance = new BindService_ParamIn__Boolean();
        private BindService_ParamIn__Boolean() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_BOOL = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__BOOL);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_BOOL = DBTypeCode.BOOL;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_BOOL
                ,   Type          =  c_BindTypeID_BOOL
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // A null reference is sent as S_DEFAULT, with length zero and a zero value.
            if(null == ParameterData.m_Value)
            {
                DBBindDataWriter.I2(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, 0);
                return;
            }
            // DBNull is sent as a database NULL.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.I2(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, 0);
                return;
            }

            // Unboxing throws InvalidCastException unless the boxed object is exactly a bool.
            bool NewValue = (bool)ParameterData.m_Value;
            // True is written as -1, with all 16 bits set, and false as 0, which is the
            // VARIANT_BOOL convention. The value goes through the 16-bit writer.
            DBBindDataWriter.I2(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_BOOL, (short)(NewValue ? -1 : 0));
        }

        /// <summary>
        /// Empty: the value is written inline into pData, unlike the VARIANT service, which must
        /// clear what it wrote.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
