/*
 * Binds an input parameter of any type as an OLE DB VARIANT. Unlike the fixed-size services, it
 * writes status, length and value at their own offsets obStatus, obLength and obValue.
 * CreateBinding therefore includes the LENGTH part. GetData either zeroes the VARIANT for a null
 * reference or DBNull, or fills it from the value with MarshalHelper.WriteVariant. ReleaseData
 * then clears the VARIANT, so GetData must run before ReleaseData for the same pData.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.win32;
using fendevio.lib.oledb;
using fendevio.lib.ole_auto;
using fendevio.lib.interop;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Object : BindService_ParamIn
    {
        /// <summary>
        /// A single shared stateless instance; the private constructor prevents others.
        /// </summary>
        public static readonly BindService_ParamIn__Object Instance = new BindService_ParamIn__Object();
        private BindService_ParamIn__Object() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_VARIANT = UIntPtrUtils.ToUIntPtr((int)DBStructProps.VARIANT.SizeOf);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_VARIANT = DBTypeCode.VARIANT;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            // LENGTH is part of this binding, so obLength must point to valid space in pData
            // alongside status and value.
            return new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_VARIANT
                ,   Type          =  c_BindTypeID_VARIANT
                };
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            if(null == ParameterData.m_Value)
            {
                // A null reference is sent as S_DEFAULT.
                DBMarshal.Write__DBSTATUS(pData, Binding.obStatus, DBSTATUS.S_DEFAULT);

                DBMarshal.Write__DBLENGTH(pData, Binding.obLength, UIntPtr.Zero);

                // Zeroing leaves an empty VARIANT (VT_EMPTY) with no stale bytes. The VariantClear
                // in ReleaseData then has nothing to free.
                MemoryUtils.ZeroMemory(MarshalHelper.MakePtr(pData, Binding.obValue), c_SizeOf_VARIANT);
                return;
            }
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                // DBNull is sent as NULL, and the VARIANT is zeroed for the same reason.
                DBMarshal.Write__DBSTATUS(pData, Binding.obStatus, DBSTATUS.S_ISNULL);

                DBMarshal.Write__DBLENGTH(pData, Binding.obLength, UIntPtr.Zero);

                MemoryUtils.ZeroMemory(MarshalHelper.MakePtr(pData, Binding.obValue), c_SizeOf_VARIANT);
                return;
            }

            DBMarshal.Write__DBSTATUS(pData, Binding.obStatus, DBSTATUS.S_OK);

            // A filled VARIANT always reports its full structure size, whatever the value held
            // inside it.
            DBMarshal.Write__DBLENGTH(pData, Binding.obLength, c_SizeOf_VARIANT);

            // Any object reaches WriteVariant unchecked; whether its type can be stored in a
            // VARIANT is decided there.
            MarshalHelper.WriteVariant(pData, Binding.obValue, ParameterData.m_Value, false);
        }

        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        {
            IntPtr pVariant = MarshalHelper.MakePtr(pData, Binding.obValue);
            // This runs for every outcome of GetData: a zeroed VARIANT clears harmlessly, and a
            // filled one has its owned contents freed. The NoThrow form keeps cleanup failures
            // from escaping.
            VariantUtils.VariantClear__NoThrow(Ctx.ComApiProvider, pVariant);
        }
    }
}
