/*
 * Binds an input parameter whose value is a .NET byte array as BYREF|BYTES: the value slot gets a
 * pointer to a copy of the bytes kept in a separate reference-data buffer. CreateBinding works out
 * how many bytes to reserve, which is zero for null or DBNull, with alignment 1. GetData later
 * gets both buffers and works the size out again. It requires that size to equal the reservation,
 * copies the bytes at Core__obRefValue, and writes status, length and pointer. ReleaseData does
 * nothing, since nothing here is allocated.
 */
using System;


using fendevio.lib.win32;


namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.structure;
    using fendevio.lib.oledb;
    using fendevio.lib.interop;

    using fendevio.data.oledb.structure;

    internal sealed class BindService_ParamIn__ArrayByte_as_BYTES : BindService_ParamIn__ForArrayValue
    {
        /// <summary>
        /// Error source passed to the overflow and bug-check errors this class raises.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.BindService_ParamIn__ArrayByte_as_BYTES;
        public static readonly BindService_ParamIn__ArrayByte_as_BYTES Instance = new BindService_ParamIn__ArrayByte_as_BYTES();


        /// <summary>
        /// The value slot holds one pointer to the copied bytes.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_Ptr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        private const DBTypeCode c_BindTypeID_BYREF_BYTES = DBTypeCode.BYREF | DBTypeCode.BYTES; // c_cbBindTypeID == 2



        private BindService_ParamIn__ArrayByte_as_BYTES()
            : base()
        {
        }
        public override Core_Binding CreateBinding(Core_ParameterData ParameterData)
        {
            Core_Binding Result = new Core_Binding(this);

            Result.Part = DBPART.LENGTH | DBPART.STATUS | DBPART.VALUE;
            Result.ParamIO = DBPARAMIO.INPUT;
            Result.cbMaxLen = c_SizeOf_Ptr;
            Result.Type = c_BindTypeID_BYREF_BYTES;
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
                // Throws InvalidCastException for a value that is not a byte array.
                byte[] bytes = (byte[])ParameterData.m_Value;
                Result.Core__cbRefValueSize = Helper__CalcRefDataSize(bytes);
                // Bytes need no alignment in the reference buffer.
                Result.Core__cbRefValueAlign = 1;
            }

            return Result;
        }

        public override void GetData(BindService_ParamIn.tagGetDataCtx Ctx, Core_ParameterData ParameterData, Core_Binding Binding, IntPtr pData, IntPtr pRefData)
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

            byte[] bytes = (byte[])ParameterData.m_Value;

            UIntPtr cbRefValueSize = Helper__CalcRefDataSize(bytes);
            // The reserved space was sized from the value when the binding was made, so a
            // different size now raises a bug-check error rather than copying more than was
            // reserved.
            if (cbRefValueSize != Binding.Core__cbRefValueSize)
            {
                ThrowBugCheck.bind_service__different_size_of_actual_and_reserved_space_for_param_input_data(c_ErrSrcID, "GetData", "#001", ParameterData.ParameterName, Binding.iOrdinal, cbRefValueSize, Binding.Core__cbRefValueSize);
            }

            // An empty array is sent as S_OK with length zero and a null pointer, since no space
            // was reserved.
            if (Binding.Core__cbRefValueSize == UIntPtr.Zero)
            {
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_OK, UIntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                IntPtr pdst = MarshalHelper.MakePtr(pRefData, Binding.Core__obRefValue);

                // Copies exactly the reserved byte count into the reference buffer.
                DBMarshal.AlignMemory__DirectWriteMemory(pdst, bytes, Binding.Core__cbRefValueSize);
 
                // The length written is the byte count, and the pointer addresses the copy, not
                // the managed array.
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S_OK, Binding.Core__cbRefValueSize, pdst);
            }
        }

        public override void ReleaseData(BindService.tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        {
            // Nothing here
        }

        private static UIntPtr Helper__CalcRefDataSize(byte[] bytes)
        {
            UIntPtr Result;
            // When calc_mem_size returns false, the size is reported as an overflow; otherwise
            // Result holds the byte size.
            if (!Structure_ADP.calc_mem_size(bytes, out Result))
            {
                ThrowSysError.overflow_memory_size(c_ErrSrcID);
            }

            return Result;
        }
    }
}
