/*
 * Binds a single char input parameter as a by-reference wide string. CreateBinding makes the value
 * part pointer-sized. For a real character it also asks for a reference area of two WCHARs,
 * aligned to WCHAR. GetData writes the character and a terminating '\0' into that area inside
 * pRefData and stores a pointer to it as the value. Only a real character gets reference space.
 * CreateBinding must therefore see the same null, DBNull or char state that GetData later sees.
 */
using System;
using fendevio.lib.structure;
using fendevio.lib.interop;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.bind_services
{
    internal sealed class BindService_ParamIn__Char : BindService_ParamIn__ForSimpleValue
    {
        public static readonly BindService_ParamIn__Char Instance = new BindService_ParamIn__Char();
        private BindService_ParamIn__Char() { }

        //===============================================
        //[CVT]
        //===============================================
        private static readonly UIntPtr c_SizeOf_Ptr     = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        /// <summary>
        /// The length reported to the provider: one character, excluding the terminator.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_OneChar = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__WCHAR);
        /// <summary>
        /// The bytes reserved in the reference area: the character plus its '\0'.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_TwoChar = UIntPtrUtils.ToUIntPtr(2 * DBStructProps.SizeOf__WCHAR);

        //===============================================
        //[BIND]
        //===============================================
        private const DBTypeCode c_BindTypeID_BYREF_WSTR = DBTypeCode.BYREF_WSTR;

        //===============================================
        //[BIND.SERVICE]
        //===============================================
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            var Binding = new Core_Binding(this)
                {
                    Part          =  DBPART.STATUS | DBPART.VALUE
                ,   ParamIO       =  DBPARAMIO.INPUT
                ,   cbMaxLen      =  c_SizeOf_Ptr
                ,   Type          =  c_BindTypeID_BYREF_WSTR
                };

            //[CVT]
            //(
            if (null == ParameterData.m_Value)
            {
                // No reference area is needed, because GetData writes only a zero pointer for a
                // null reference.
                Binding.Core__cbRefValueSize  =  UIntPtr.Zero;
            }
            else
            if (System.DBNull.Value == ParameterData.m_Value)
            {
                Binding.Core__cbRefValueSize  =  UIntPtr.Zero;
            }
            else
            {
                Binding.Core__cbRefValueSize  =  c_SizeOf_TwoChar;
                // Aligning to WCHAR keeps the two-character write on a WCHAR boundary inside
                // pRefData.
                Binding.Core__cbRefValueAlign =  DBStructProps.SizeOf__WCHAR;
            }
            //)

            return Binding;
        }

        public override void GetData(tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            if (null == ParameterData.m_Value)
            {
                // A null reference is sent as S_DEFAULT with a zero pointer.
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, IntPtr.Zero);
                return;
            }

            // DBNull is sent as NULL with a zero pointer.
            if(System.DBNull.Value == ParameterData.m_Value)
            {
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, IntPtr.Zero);
                return;
            }

            // Points into pRefData at the offset Core__obRefValue, which must have room for the
            // two WCHARs requested in CreateBinding.
            IntPtr pNewData = MarshalHelper.MakePtr(pRefData, Binding.Core__obRefValue);
            DBMarshal.AlignMemory__DirectWriteTwoChar(pNewData, (char) ParameterData.m_Value, '\0');
            // For example, 'A' is stored as 'A' followed by '\0' and reported with the length of
            // one WCHAR, so the terminator is not counted.
            DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_OK, c_SizeOf_OneChar, pNewData);
        }

        /// <summary>
        /// Nothing to free: the characters sit in the reference area supplied by the caller.
        /// </summary>
        public override void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        { }
    }
}
