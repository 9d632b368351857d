/*
 * Binds an input parameter whose value is a .NET char array as BYREF|WSTR: the value slot gets a
 * pointer to a zero-terminated UTF-16 copy in the reference-data buffer. CreateBinding reserves (n
 * + 1) * 2 bytes, or zero for null, DBNull or an empty array, with WCHAR alignment. GetData works
 * the size out again, requires it to match the reservation, copies n chars and writes the
 * terminator. The length it reports excludes the terminator. For 3 chars it reserves 8 bytes,
 * copies 6, puts the zero at offset 6 and reports length 6. ReleaseData does nothing.
 */
using System;


using fendevio.lib.win32;


namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.interop;

    

    internal sealed class BindService_ParamIn__ArrayChar_as_WSTR : BindService_ParamIn__ForArrayValue
    {
        /// <summary>
        /// Error source passed to the overflow and bug-check errors this class raises.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.BindService_ParamIn__ArrayChar_as_WSTR;
        public static readonly BindService_ParamIn__ArrayChar_as_WSTR Instance = new BindService_ParamIn__ArrayChar_as_WSTR();


        /// <summary>
        /// The value slot holds one pointer to the copied characters.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_Ptr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        private const DBTypeCode c_BindTypeID_BYREF_WSTR = DBTypeCode.BYREF | DBTypeCode.WSTR; // c_cbBindTypeID == 2



        private BindService_ParamIn__ArrayChar_as_WSTR()
            : base()
        {
        }
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            Core_Binding Result = new Core_Binding(this);

            Result.Part = DBPART.LENGTH | DBPART.STATUS | DBPART.VALUE;
            Result.ParamIO = DBPARAMIO.INPUT;
            Result.cbMaxLen = c_SizeOf_Ptr;
            Result.Type = c_BindTypeID_BYREF_WSTR;
            // Null and DBNull carry no data, so they reserve no reference space.
            if (ParameterData.m_Value == null)
            {
                Result.Core__cbRefValueSize = UIntPtr.Zero;
            }
            else if (ParameterData.m_Value == System.DBNull.Value)
            {
                Result.Core__cbRefValueSize = UIntPtr.Zero;
            }
            else
            {
                // Throws InvalidCastException for a value that is not a char array.
                char[] chars = (char[])ParameterData.m_Value;
                Result.Core__cbRefValueSize = Helper__CalcRefDataSize(chars.Length);
                // The copy is aligned to a WCHAR boundary in the reference buffer.
                Result.Core__cbRefValueAlign = DBStructProps.SizeOf__WCHAR;
            }

            return Result;
        }

        public override unsafe void GetData(BindService_ParamIn.tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
        {
            // 'ParameterData' checks are passed via DBBindings construction only
            //
            if (ParameterData.m_Value == null)
            {
                // [null]
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_DEFAULT, UIntPtr.Zero, IntPtr.Zero);
                return;
            }

            if (ParameterData.m_Value == DBNull.Value)
            {
                // [db:null]
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_ISNULL, UIntPtr.Zero, IntPtr.Zero);
                return;
            }

            char[] chars = (char[])ParameterData.m_Value;

            UIntPtr cbRefValueSize = Helper__CalcRefDataSize(chars.Length);
            // The reserved size came from the value when the binding was made, so a different size
            // now raises a bug-check error instead of writing past the reservation.
            if (cbRefValueSize != Binding.Core__cbRefValueSize)
            {
                ThrowBugCheck.bind_service__different_size_of_actual_and_reserved_space_for_param_input_data(c_ErrSrcID, "GetData", "#001", ParameterData.ParameterName, Binding.iOrdinal, cbRefValueSize, Binding.Core__cbRefValueSize);
            }


            // An empty array is sent as S_OK with length zero and a null pointer.
            if (Binding.Core__cbRefValueSize == UIntPtr.Zero)
            {
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_OK, UIntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // A non-zero reservation is at least 4 bytes (one char plus the terminator), so
                // subtracting the 2-byte terminator cannot go below zero.
                ulong _unterminatedBufSize = UIntPtrUtils.ToNumeric(Binding.Core__cbRefValueSize) - DBStructProps.SizeOf__WCHAR;
                UIntPtr unterminatedBufSize = UIntPtrUtils.ToUIntPtr(_unterminatedBufSize);
                IntPtr pdst = MarshalHelper.MakePtr(pRefData, Binding.Core__obRefValue);

                byte* pDst = (byte*)pdst.ToPointer();

                // Pins the managed array so it cannot move during the raw copy.
                fixed (char* pSrc = chars)
                {
                    MemoryUtils.MoveMemory(pDst, pSrc, unterminatedBufSize);

                    // terminate zero
                    *(short*)(pDst + _unterminatedBufSize) = 0;
                }

                // Reports the length without the terminator, while the buffer still holds it.
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_OK, unterminatedBufSize, pdst);
            }
        }

        public override void ReleaseData(BindService.tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        {
            // Nothing here
        }

        /// <summary>
        /// Returns (cch + 1) * 2 bytes, or zero for cch == 0. Any cch of at least MaxValue / 2 is
        /// rejected first, so cch + 1 is at most MaxValue / 2 and the product fits in a UIntPtr.
        /// </summary>
        private static UIntPtr Helper__CalcRefDataSize(int cch)
        {
            if (cch == 0)
            {
                return UIntPtr.Zero;
            }

            UIntPtr Result;

            ulong c_cchMax = UIntPtrUtils.MaxValue / DBStructProps.SizeOf__WCHAR;

            uint ch_count = ToUnsigned.Exec(cch);
            if (c_cchMax <= ch_count)
            {
                ThrowSysError.overflow_memory_size(c_ErrSrcID);
            }
            ch_count += 1; // add terminal zero

            Result = UIntPtrUtils.Mult(ch_count, DBStructProps.SizeOf__WCHAR);

            return Result;
        }
    }
}
