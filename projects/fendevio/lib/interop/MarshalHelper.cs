/*
 * Reads and writes primitive values, pointers, Guids, COM VARIANTs, marshaled structures and
 * strings at raw unmanaged addresses. Most kinds of value have a DirectRead or DirectWrite method
 * that works on the address as given, plus four overloads that take an offset as UInt16, UInt32,
 * UIntPtr or Int32, build the address with MakePtr and then call it. The multi-byte integer and
 * floating-point helpers test the low address bits through PtrToTestNum and use the widest
 * accesses that stay aligned, splitting an unaligned value into byte and 16-bit pieces. The
 * primitive, pointer and Guid helpers catch NullReferenceException and rethrow it as
 * AccessViolationException; structures, VARIANTs and strings go through the Marshal class. The
 * class holds no state besides two read-only size fields, so its methods can be called in any
 * order.
 */
using fendevio.lib.structure;
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.interop
{
    [SecurityCritical]
    public static class MarshalHelper
    {
        /// <summary>
        /// Stores a pointer-sized value at ptr. The mask sizeof(void*) - 1 is 7 in a 64-bit process
        /// and 3 in a 32-bit one, so the single store runs only when the address is a multiple of
        /// the pointer size. For example, address 0x1004 in a 64-bit process gives 0x1004 &amp; 7 =
        /// 4 and takes the byte loop instead.
        /// </summary>
        unsafe static public void DirectWritePtr(IntPtr ptr, void* value)
        {
            try
            {
                // A byte pointer lets the unaligned branch step one byte at a time, and the
                // aligned branch reinterprets the same address as byte** for one full-width store.
                byte* pv = ((byte*)ptr.ToPointer());

                // when the pointer is natural aligned, we can write it
                // without loop. this will be little effective if the
                // pointer is 4-bytes aligned
                if ((((PtrToTestNum(pv)) & ((ulong)(sizeof(void*) - 1)))) == 0)
                {
                    *((byte**)pv) = (byte*)value;
                    return;
                }
                else
                {
                    // value is a by-value parameter held as a local, so its address can be taken
                    // without fixed. Its bytes are copied in memory order, so the result matches
                    // the aligned store on either byte order.
                    byte* vptr = (byte*)&value;
                    // Source and destination advance together, and the loop stops after exactly
                    // sizeof(void*) bytes: 8 in a 64-bit process, 4 in a 32-bit one.
                    for (uint i = 0; i != sizeof(void*); i++, pv++, vptr++)
                        *pv = *vptr;
                    return;
                }
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException raised by the pointer access is replaced with a new
                // AccessViolationException that has no inner exception, so the original exception
                // and its stack trace are not kept. Every other helper with this catch does the
                // same.
                throw new AccessViolationException();
            }
        }

        /// <summary>
        /// A single byte has no alignment requirement, so the one-byte helpers store or load
        /// directly, with no branch.
        /// </summary>
        unsafe static public void DirectWriteInt8(IntPtr ptr, sbyte value)
        {
            try
            {
                *((sbyte*)ptr.ToPointer()) = value;
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        /// <summary>
        /// Each group of four offset overloads differs only in the offset type passed to MakePtr.
        /// An int literal such as 4 binds to the Int32 overload, while a ushort variable picks the
        /// UInt16 one, whose offsets reach at most 65535.
        /// </summary>
        static public void WriteInt8(IntPtr ptr, UInt16 offset, SByte value)
        {
            DirectWriteInt8(MakePtr(ptr, offset), value);
        }

        static public void WriteInt8(IntPtr ptr, UInt32 offset, SByte value)
        {
            DirectWriteInt8(MakePtr(ptr, offset), value);
        }

        static public void WriteInt8(IntPtr ptr, UIntPtr offset, SByte value)
        {
            DirectWriteInt8(MakePtr(ptr, offset), value);
        }

        static public void WriteInt8(IntPtr ptr, Int32 offset, SByte value)
        {
            DirectWriteInt8(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Stores two bytes at ptr. An even address gets one 16-bit store; an odd one, such as
        /// 0x3001, gets two single-byte stores that copy value's bytes in memory order.
        /// </summary>
        unsafe static public void DirectWriteInt16(IntPtr ptr, Int16 value)
        {
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 2, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((Int16*)p) = value;
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    ((byte*)p)[1] = ((byte*)&value)[1];
                    return;
                }
            }
            catch (NullReferenceException)
            {
                // Same translation of NullReferenceException as in DirectWritePtr.
                throw new AccessViolationException();
            }
        }

        static public void WriteInt16(IntPtr ptr, UInt16 offset, Int16 value)
        {
            DirectWriteInt16(MakePtr(ptr, offset), value);
        }

        static public void WriteInt16(IntPtr ptr, UInt32 offset, Int16 value)
        {
            DirectWriteInt16(MakePtr(ptr, offset), value);
        }

        static public void WriteInt16(IntPtr ptr, UIntPtr offset, Int16 value)
        {
            DirectWriteInt16(MakePtr(ptr, offset), value);
        }

        static public void WriteInt16(IntPtr ptr, Int32 offset, Int16 value)
        {
            DirectWriteInt16(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Each branch copies the same byte positions from value to the destination, so the stored
        /// bytes equal those of a whole 32-bit store, whatever the machine's byte order.
        /// </summary>
        unsafe static public void DirectWriteInt32(IntPtr ptr, Int32 value)
        {
            try
            {
                // There are three cases, chosen by the low two address bits. Remainder 0 means one
                // 32-bit store. Remainder 2 means two 16-bit stores at p and p + 2. An odd address
                // means a byte at p, a 16-bit store at the even address p + 1 and a byte at p + 3.
                // For 0x2003, both & 3 and & 1 are nonzero, so the last case runs and its 16-bit
                // piece lands on 0x2004.
                void* p = ptr.ToPointer();

                // when alignment is 4, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)p) = value;
                    return;
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)p) = *((UInt16*)&value);
                    *((UInt16*)(((byte*)p) + 2)) = *((UInt16*)(((byte*)&value) + 2));
                    // This case runs only when the address is 2 more than a multiple of 4, so both
                    // 16-bit halves above were aligned.
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    *((UInt16*)(((byte*)p) + 1)) = *((UInt16*)(((byte*)&value) + 1));
                    ((byte*)p)[3] = ((byte*)&value)[3];
                    // In the odd case, byte, 16-bit piece and byte together cover offsets 0 to 3
                    // exactly once.
                    return;
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        static public void WriteInt32(IntPtr ptr, UInt16 offset, Int32 value)
        {
            DirectWriteInt32(MakePtr(ptr, offset), value);
        }

        static public void WriteInt32(IntPtr ptr, UInt32 offset, Int32 value)
        {
            DirectWriteInt32(MakePtr(ptr, offset), value);
        }

        static public void WriteInt32(IntPtr ptr, UIntPtr offset, Int32 value)
        {
            DirectWriteInt32(MakePtr(ptr, offset), value);
        }

        static public void WriteInt32(IntPtr ptr, Int32 offset, Int32 value)
        {
            DirectWriteInt32(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// There are four cases, chosen by the low three address bits and tried widest first. In
        /// every case each piece stays aligned to its own size.
        /// </summary>
        unsafe static public void DirectWriteInt64(IntPtr ptr, Int64 value)
        {
            try
            {
                // For address 0x1006, 0x1006 & 7 = 6 and 0x1006 & 3 = 2, so the third case runs.
                // It stores 16 bits at 0x1006, 32 bits at 0x1008 and 16 bits at 0x100C; that last
                // target is written as the Int16 pointer plus 3, which is six bytes past p.
                void* p = ptr.ToPointer();

                // when alignment is 8, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 7) == 0)
                {
                    *((Int64*)p) = value;
                    return;
                }
                // when alignment is 4, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)p) = *((Int32*)&value);
                    *((Int32*)(((byte*)p) + 4)) = *((Int32*)(((byte*)&value) + 4));
                    // Both 32-bit halves were aligned here, because the address is a multiple of
                    // 4.
                    return;
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)p) = *((UInt16*)&value);
                    *((Int32*)(((byte*)p) + 2)) = *((Int32*)(((byte*)&value) + 2));
                    *((UInt16*)(((Int16*)p) + 3)) = *((UInt16*)(((Int16*)&value) + 3));
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    *((UInt16*)(((byte*)p) + 1)) = *((UInt16*)(((byte*)&value) + 1));
                    *((UInt16*)(((byte*)p) + 3)) = *((UInt16*)(((byte*)&value) + 3));
                    *((UInt16*)(((byte*)p) + 5)) = *((UInt16*)(((byte*)&value) + 5));
                    ((byte*)p)[7] = ((byte*)&value)[7];
                    // The odd case writes one byte, three 16-bit pieces at the even addresses p +
                    // 1, p + 3 and p + 5, and the byte at p + 7, covering all eight bytes once.
                    return;
                }
            }
            catch (NullReferenceException)
            {
                // Same NullReferenceException translation as the other helpers.
                throw new AccessViolationException();
            }
        }

        static public void WriteInt64(IntPtr ptr, UInt16 offset, Int64 value)
        {
            DirectWriteInt64(MakePtr(ptr, offset), value);
        }

        static public void WriteInt64(IntPtr ptr, UInt32 offset, Int64 value)
        {
            DirectWriteInt64(MakePtr(ptr, offset), value);
        }

        static public void WriteInt64(IntPtr ptr, UIntPtr offset, Int64 value)
        {
            DirectWriteInt64(MakePtr(ptr, offset), value);
        }

        static public void WriteInt64(IntPtr ptr, Int32 offset, Int64 value)
        {
            DirectWriteInt64(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// One-byte store like DirectWriteInt8, for an unsigned value.
        /// </summary>
        unsafe static public void DirectWriteUInt8(IntPtr ptr, Byte value)
        {
            try
            {
                *((Byte*)ptr.ToPointer()) = value;
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        static public void WriteUInt8(IntPtr ptr, UInt16 offset, Byte value)
        {
            DirectWriteUInt8(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt8(IntPtr ptr, UInt32 offset, Byte value)
        {
            DirectWriteUInt8(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt8(IntPtr ptr, UIntPtr offset, Byte value)
        {
            DirectWriteUInt8(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt8(IntPtr ptr, Int32 offset, Byte value)
        {
            DirectWriteUInt8(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Same two-way split as DirectWriteInt16, applied to an unsigned value.
        /// </summary>
        unsafe static public void DirectWriteUInt16(IntPtr ptr, UInt16 value)
        {
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 2, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)p) = value;
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    ((byte*)p)[1] = ((byte*)&value)[1];
                    return;
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        static public void WriteUInt16(IntPtr ptr, UInt16 offset, UInt16 value)
        {
            DirectWriteUInt16(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt16(IntPtr ptr, UInt32 offset, UInt16 value)
        {
            DirectWriteUInt16(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt16(IntPtr ptr, UIntPtr offset, UInt16 value)
        {
            DirectWriteUInt16(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt16(IntPtr ptr, Int32 offset, UInt16 value)
        {
            DirectWriteUInt16(MakePtr(ptr, offset), value);
        }

        unsafe static public void DirectWriteUInt32(IntPtr ptr, UInt32 value)
        {
            try
            {
                // In the aligned case the value goes through an (Int32) cast, which keeps the same
                // 32 bits in an unchecked context, the C# default. 0xFFFFFFFF, for instance, is
                // stored as -1, which is the same four 0xFF bytes.
                void* p = ptr.ToPointer();

                // when alignment is 4, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)p) = (Int32)value;
                    return;
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)p) = *((UInt16*)&value);
                    *((UInt16*)(((byte*)p) + 2)) = *((UInt16*)(((byte*)&value) + 2));
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    *((UInt16*)(((byte*)p) + 1)) = *((UInt16*)(((byte*)&value) + 1));
                    ((byte*)p)[3] = ((byte*)&value)[3];
                    return;
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        /// <summary>
        /// These overloads are extension methods, so they can also be called as
        /// ptr.WriteUInt32(offset, value); most other Write overloads are not.
        /// </summary>
        static public void WriteUInt32(this IntPtr ptr, UInt16 offset, UInt32 value)
        {
            DirectWriteUInt32(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt32(this IntPtr ptr, UInt32 offset, UInt32 value)
        {
            DirectWriteUInt32(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt32(this IntPtr ptr, UIntPtr offset, UInt32 value)
        {
            DirectWriteUInt32(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt32(this IntPtr ptr, Int32 offset, UInt32 value)
        {
            DirectWriteUInt32(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Same four-case split as DirectWriteInt64. The aligned store uses an (Int64) cast, which
        /// keeps all 64 bits unchanged in an unchecked context.
        /// </summary>
        unsafe static public void DirectWriteUInt64(IntPtr ptr, UInt64 value)
        {
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 8, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 7) == 0)
                {
                    *((Int64*)p) = (Int64)value;
                    return;
                }
                // when alignment is 4, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)p) = *((Int32*)&value);
                    *((Int32*)(((byte*)p) + 4)) = *((Int32*)(((byte*)&value) + 4));
                    return;
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)p) = *((UInt16*)&value);
                    *((Int32*)(((byte*)p) + 2)) = *((Int32*)(((byte*)&value) + 2));
                    *((UInt16*)(((Int16*)p) + 3)) = *((UInt16*)(((Int16*)&value) + 3));
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    *((UInt16*)(((byte*)p) + 1)) = *((UInt16*)(((byte*)&value) + 1));
                    *((UInt16*)(((byte*)p) + 3)) = *((UInt16*)(((byte*)&value) + 3));
                    *((UInt16*)(((byte*)p) + 5)) = *((UInt16*)(((byte*)&value) + 5));
                    ((byte*)p)[7] = ((byte*)&value)[7];
                    return;
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        static public void WriteUInt64(IntPtr ptr, UInt16 offset, UInt64 value)
        {
            DirectWriteUInt64(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt64(IntPtr ptr, UInt32 offset, UInt64 value)
        {
            DirectWriteUInt64(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt64(IntPtr ptr, UIntPtr offset, UInt64 value)
        {
            DirectWriteUInt64(MakePtr(ptr, offset), value);
        }

        static public void WriteUInt64(IntPtr ptr, Int32 offset, UInt64 value)
        {
            DirectWriteUInt64(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Converts the IntPtr to void* and defers to DirectWritePtr, so the alignment test and the
        /// width written follow the pointer size of the running process.
        /// </summary>
        static unsafe public void DirectWriteIntPtr(this IntPtr ptr, IntPtr value)
        {
            DirectWritePtr(ptr, value.ToPointer());
        }

        static public void WriteIntPtr(IntPtr ptr, UInt16 offset, IntPtr value)
        {
            DirectWriteIntPtr(MakePtr(ptr, offset), value);
        }

        static public void WriteIntPtr(IntPtr ptr, UInt32 offset, IntPtr value)
        {
            DirectWriteIntPtr(MakePtr(ptr, offset), value);
        }

        static public void WriteIntPtr(IntPtr ptr, UIntPtr offset, IntPtr value)
        {
            DirectWriteIntPtr(MakePtr(ptr, offset), value);
        }

        static public void WriteIntPtr(IntPtr ptr, Int32 offset, IntPtr value)
        {
            DirectWriteIntPtr(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Counterpart of DirectWriteIntPtr for an unsigned pointer-sized value. As an extension
        /// method it can be called as address.DirectWriteUIntPtr(value).
        /// </summary>
        static unsafe public void DirectWriteUIntPtr(this IntPtr ptr, UIntPtr value)
        {
            DirectWritePtr(ptr, value.ToPointer());
        }

        /// <summary>
        /// Offset overloads of DirectWriteUIntPtr, also usable as extension methods on the base
        /// address.
        /// </summary>
        static public void WriteUIntPtr(this IntPtr ptr, UInt16 offset, UIntPtr value)
        {
            DirectWriteUIntPtr(MakePtr(ptr, offset), value);
        }

        static public void WriteUIntPtr(this IntPtr ptr, UInt32 offset, UIntPtr value)
        {
            DirectWriteUIntPtr(MakePtr(ptr, offset), value);
        }

        static public void WriteUIntPtr(this IntPtr ptr, UIntPtr offset, UIntPtr value)
        {
            DirectWriteUIntPtr(MakePtr(ptr, offset), value);
        }

        static public void WriteUIntPtr(this IntPtr ptr, Int32 offset, UIntPtr value)
        {
            DirectWriteUIntPtr(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Splits a float exactly as DirectWriteInt32 splits an int. In the unaligned cases its
        /// bits are copied through integer pointers rather than as a float value.
        /// </summary>
        unsafe static public void DirectWriteSingle(IntPtr ptr, Single value)
        {
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 4, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Single*)p) = value;
                    return;
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)p) = *((UInt16*)&value);
                    *((UInt16*)(((byte*)p) + 2)) = *((UInt16*)(((byte*)&value) + 2));
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    *((UInt16*)(((byte*)p) + 1)) = *((UInt16*)(((byte*)&value) + 1));
                    ((byte*)p)[3] = ((byte*)&value)[3];
                    return;
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        static public void WriteSingle(IntPtr ptr, UInt16 offset, Single value)
        {
            DirectWriteSingle(MakePtr(ptr, offset), value);
        }

        static public void WriteSingle(IntPtr ptr, UInt32 offset, Single value)
        {
            DirectWriteSingle(MakePtr(ptr, offset), value);
        }

        static public void WriteSingle(IntPtr ptr, UIntPtr offset, Single value)
        {
            DirectWriteSingle(MakePtr(ptr, offset), value);
        }

        static public void WriteSingle(IntPtr ptr, Int32 offset, Single value)
        {
            DirectWriteSingle(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Same four-case split as DirectWriteInt64 for a double; the unaligned pieces are copied
        /// through integer pointers.
        /// </summary>
        unsafe static public void DirectWriteDouble(IntPtr ptr, Double value)
        {
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 8, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 7) == 0)
                {
                    *((Double*)p) = value;
                    return;
                }
                // when alignment is 4, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)p) = *((Int32*)&value);
                    *((Int32*)(((byte*)p) + 4)) = *((Int32*)(((byte*)&value) + 4));
                    return;
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)p) = *((UInt16*)&value);
                    *((Int32*)(((byte*)p) + 2)) = *((Int32*)(((byte*)&value) + 2));
                    *((UInt16*)(((Int16*)p) + 3)) = *((UInt16*)(((Int16*)&value) + 3));
                    return;
                }
                else
                {
                    *((byte*)p) = *((byte*)&value);
                    *((UInt16*)(((byte*)p) + 1)) = *((UInt16*)(((byte*)&value) + 1));
                    *((UInt16*)(((byte*)p) + 3)) = *((UInt16*)(((byte*)&value) + 3));
                    *((UInt16*)(((byte*)p) + 5)) = *((UInt16*)(((byte*)&value) + 5));
                    ((byte*)p)[7] = ((byte*)&value)[7];
                    return;
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        static public void WriteDouble(IntPtr ptr, UInt16 offset, Double value)
        {
            DirectWriteDouble(MakePtr(ptr, offset), value);
        }

        static public void WriteDouble(IntPtr ptr, UInt32 offset, Double value)
        {
            DirectWriteDouble(MakePtr(ptr, offset), value);
        }

        static public void WriteDouble(IntPtr ptr, UIntPtr offset, Double value)
        {
            DirectWriteDouble(MakePtr(ptr, offset), value);
        }

        static public void WriteDouble(IntPtr ptr, Int32 offset, Double value)
        {
            DirectWriteDouble(MakePtr(ptr, offset), value);
        }

        /// <summary>
        /// Marshals a managed object into unmanaged memory at ptr using its marshaling layout, so
        /// the caller must provide at least Marshal.SizeOf of that type in bytes there. With
        /// fDeleteOld true, Marshal.StructureToPtr first destroys what the destination already
        /// holds, such as strings or VARIANTs it allocated. Pass false for memory that was never
        /// initialized.
        /// </summary>
        static public void DirectWriteStructureToPtr(IntPtr ptr, object structure, bool fDeleteOld)
        {
            // PrepareConstrainedRegions followed by an empty try makes the finally block a
            // constrained execution region, where the .NET Framework does not inject a thread
            // abort, so the marshaling is not cut off partway.
            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                Marshal.StructureToPtr(structure, ptr, fDeleteOld);
            }
        }

        /// <summary>
        /// Offset forms of DirectWriteStructureToPtr. They take the destination first and the
        /// structure second, the reverse of Marshal.StructureToPtr's argument order.
        /// </summary>
        static public void StructureToPtr(IntPtr ptr, UInt16 offset, object structure, bool fDeleteOld)
        {
            DirectWriteStructureToPtr(MakePtr(ptr, offset), structure, fDeleteOld);
        }

        static public void StructureToPtr(IntPtr ptr, UInt32 offset, object structure, bool fDeleteOld)
        {
            DirectWriteStructureToPtr(MakePtr(ptr, offset), structure, fDeleteOld);
        }

        static public void StructureToPtr(IntPtr ptr, UIntPtr offset, object structure, bool fDeleteOld)
        {
            DirectWriteStructureToPtr(MakePtr(ptr, offset), structure, fDeleteOld);
        }

        static public void StructureToPtr(IntPtr ptr, Int32 offset, object structure, bool fDeleteOld)
        {
            DirectWriteStructureToPtr(MakePtr(ptr, offset), structure, fDeleteOld);
        }

        /// <summary>
        /// Copies the 16-byte Guid from its parameter to ptr with win32.MemoryUtils.MoveMemory,
        /// with no alignment branch; the length 16 equals SizeOf_GUID.
        /// </summary>
        unsafe static public void DirectWriteGuid(IntPtr ptr, Guid guid)
        {
            try
            {
                // &guid needs no fixed because guid is a by-value parameter. The bytes copied are
                // the Guid's own in-memory field layout.
                win32.MemoryUtils.MoveMemory(ptr.ToPointer(), &guid, (UIntPtr)16);
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        static public void WriteGuid(IntPtr ptr, UInt16 offset, Guid guid)
        {
            DirectWriteGuid(MakePtr(ptr, offset), guid);
        }

        static public void WriteGuid(IntPtr ptr, UInt32 offset, Guid guid)
        {
            DirectWriteGuid(MakePtr(ptr, offset), guid);
        }

        static public void WriteGuid(IntPtr ptr, UIntPtr offset, Guid guid)
        {
            DirectWriteGuid(MakePtr(ptr, offset), guid);
        }

        static public void WriteGuid(IntPtr ptr, Int32 offset, Guid guid)
        {
            DirectWriteGuid(MakePtr(ptr, offset), guid);
        }

        /// <summary>
        /// Wrapper struct whose only field is marshaled as UnmanagedType.Struct, which for an
        /// object field means a COM VARIANT. Marshaling the wrapper therefore reads or writes
        /// exactly one VARIANT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct tagVariant
        {
            [MarshalAs(UnmanagedType.Struct)]
            public object value;

            /// <summary>
            /// Used by DirectWriteVariant to place an arbitrary value in the wrapper before
            /// marshaling.
            /// </summary>
            public tagVariant(object v)
            {
                value = v;
            }
        }

        /// <summary>
        /// The unmanaged size of the wrapper is the VARIANT size, 16 bytes in a 32-bit process and
        /// 24 in a 64-bit one. That is also the distance between consecutive VARIANTs in an array.
        /// </summary>
        static public readonly int SizeOf_VARIANT = Marshal.SizeOf(typeof(tagVariant));
        /// <summary>
        /// Equals 16, the number of bytes DirectWriteGuid and DirectReadGuid copy.
        /// </summary>
        static public readonly int SizeOf_GUID = Marshal.SizeOf(typeof(Guid));

        /// <summary>
        /// Writes value as a VARIANT by marshaling a tagVariant, so the VARIANT type follows the
        /// runtime type of value: an int becomes VT_I4 and null becomes VT_EMPTY. When fDeleteOld
        /// is true, the VARIANT already at ptr is destroyed first.
        /// </summary>
        static public void DirectWriteVariant(IntPtr ptr, object value, bool fDeleteOld)
        {
            DirectWriteStructureToPtr(ptr, new tagVariant(value), fDeleteOld);
        }

        /// <summary>
        /// Offset forms of DirectWriteVariant; the destination must have room for SizeOf_VARIANT
        /// bytes past the offset.
        /// </summary>
        static public void WriteVariant(IntPtr ptr, UInt16 offset, object value, bool fDeleteOld)
        {
            DirectWriteVariant(MakePtr(ptr, offset), value, fDeleteOld);
        }

        static public void WriteVariant(IntPtr ptr, UInt32 offset, object value, bool fDeleteOld)
        {
            DirectWriteVariant(MakePtr(ptr, offset), value, fDeleteOld);
        }

        static public void WriteVariant(IntPtr ptr, UIntPtr offset, object value, bool fDeleteOld)
        {
            DirectWriteVariant(MakePtr(ptr, offset), value, fDeleteOld);
        }

        static public void WriteVariant(IntPtr ptr, Int32 offset, object value, bool fDeleteOld)
        {
            DirectWriteVariant(MakePtr(ptr, offset), value, fDeleteOld);
        }

        /// <summary>
        /// Reverse of DirectWritePtr: one pointer-sized load when the address is a multiple of
        /// sizeof(void*), otherwise a byte-by-byte copy into ret. It takes a void* rather than an
        /// IntPtr, and DirectReadIntPtr and DirectReadUIntPtr adapt it.
        /// </summary>
        unsafe static public void* DirectReadPtr(void* ptr)
        {
            // ret starts at zero. On success either the single load or the loop overwrites every
            // byte, so that zero never reaches the caller.
            void* ret = (void*)0;
            try
            {
                // when the pointer is natural aligned, we can read it
                // without loop. this will be little effective if the
                // pointer is 4-bytes aligned
                if ((((PtrToTestNum(ptr)) & ((ulong)(sizeof(void*) - 1)))) == 0)
                {
                    ret = *((void**)ptr);
                }
                else
                {
                    byte* pp = (byte*)ptr;
                    // Copying into ret's own bytes in memory order rebuilds the same value an
                    // aligned load would return.
                    byte* vptr = (byte*)&ret;
                    // Only the source pointer advances inside the loop body, through pp++. The
                    // destination advances in the loop header, and the count stops at
                    // sizeof(void*).
                    for (uint i = 0; i != sizeof(void*); i++, vptr++)
                        *vptr = *(pp++);
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        /// <summary>
        /// One-byte read with no alignment test, like DirectWriteInt8.
        /// </summary>
        unsafe static public sbyte DirectReadInt8(IntPtr ptr)
        {
            sbyte ret = 0;
            try
            {
                ret = (*((sbyte*)ptr.ToPointer()));
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        /// <summary>
        /// The Read overloads follow the Write pattern: MakePtr forms ptr plus offset, then the
        /// Direct reader performs the access.
        /// </summary>
        public static SByte ReadInt8(IntPtr ptr, UInt16 offset)
        {
            return DirectReadInt8(MakePtr(ptr, offset));
        }

        public static SByte ReadInt8(IntPtr ptr, UInt32 offset)
        {
            return DirectReadInt8(MakePtr(ptr, offset));
        }

        public static SByte ReadInt8(IntPtr ptr, UIntPtr offset)
        {
            return DirectReadInt8(MakePtr(ptr, offset));
        }

        public static SByte ReadInt8(IntPtr ptr, int offset)
        {
            return DirectReadInt8(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Reads two bytes: one 16-bit load at an even address, otherwise both bytes copied into
        /// ret in memory order.
        /// </summary>
        unsafe static public Int16 DirectReadInt16(IntPtr ptr)
        {
            Int16 ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 2, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 1) == 0)
                {
                    ret = *((Int16*)p);
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    ((byte*)(&ret))[1] = ((byte*)p)[1];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        /// <summary>
        /// Extension overloads, callable as ptr.ReadInt16(offset).
        /// </summary>
        public static Int16 ReadInt16(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadInt16(MakePtr(ptr, offset));
        }

        public static Int16 ReadInt16(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadInt16(MakePtr(ptr, offset));
        }

        public static Int16 ReadInt16(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadInt16(MakePtr(ptr, offset));
        }

        public static Int16 ReadInt16(this IntPtr ptr, int offset)
        {
            return DirectReadInt16(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Three-way split mirroring DirectWriteInt32. At an address 2 more than a multiple of 4,
        /// two 16-bit loads fill ret's halves; at an odd one, the middle 16-bit piece comes from
        /// the even address p + 1. Also callable as address.DirectReadInt32().
        /// </summary>
        unsafe static public Int32 DirectReadInt32(this IntPtr ptr)
        {
            Int32 ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 4, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 3) == 0)
                {
                    ret = *((Int32*)p);
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)(&ret)) = *((UInt16*)p);
                    ((UInt16*)(&ret))[1] = ((UInt16*)p)[1];
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    *((UInt16*)(((byte*)(&ret)) + 1)) = *((UInt16*)(((byte*)p) + 1));
                    ((byte*)(&ret))[3] = ((byte*)p)[3];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static Int32 ReadInt32(IntPtr ptr, UInt16 offset)
        {
            return DirectReadInt32(MakePtr(ptr, offset));
        }

        public static Int32 ReadInt32(IntPtr ptr, UInt32 offset)
        {
            return DirectReadInt32(MakePtr(ptr, offset));
        }

        public static Int32 ReadInt32(IntPtr ptr, UIntPtr offset)
        {
            return DirectReadInt32(MakePtr(ptr, offset));
        }

        public static Int32 ReadInt32(IntPtr ptr, int offset)
        {
            return DirectReadInt32(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Same four cases as DirectWriteInt64, in the read direction. Address 0x2004 gives 0x2004
        /// &amp; 7 = 4 and 0x2004 &amp; 3 = 0, so two aligned 32-bit loads fill ret's first and
        /// second four bytes in memory order.
        /// </summary>
        unsafe static public Int64 DirectReadInt64(IntPtr ptr)
        {
            Int64 ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 8, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 7) == 0)
                {
                    ret = *((Int64*)p);
                }
                // when alignment is 4, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)(&ret)) = *((Int32*)p);
                    ((Int32*)(&ret))[1] = ((Int32*)p)[1];
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)(&ret)) = *((UInt16*)p);
                    *((Int32*)(((byte*)(&ret)) + 2)) = *((Int32*)(((byte*)p) + 2));
                    *((UInt16*)(((Int16*)(&ret)) + 3)) = *((UInt16*)(((Int16*)p) + 3));
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    *((UInt16*)(((byte*)(&ret)) + 1)) = *((UInt16*)(((byte*)p) + 1));
                    *((UInt16*)(((byte*)(&ret)) + 3)) = *((UInt16*)(((byte*)p) + 3));
                    *((UInt16*)(((byte*)(&ret)) + 5)) = *((UInt16*)(((byte*)p) + 5));
                    ((byte*)(&ret))[7] = ((byte*)p)[7];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static Int64 ReadInt64(IntPtr ptr, UInt16 offset)
        {
            return DirectReadInt64(MakePtr(ptr, offset));
        }

        public static Int64 ReadInt64(IntPtr ptr, UInt32 offset)
        {
            return DirectReadInt64(MakePtr(ptr, offset));
        }

        public static Int64 ReadInt64(IntPtr ptr, UIntPtr offset)
        {
            return DirectReadInt64(MakePtr(ptr, offset));
        }

        public static Int64 ReadInt64(IntPtr ptr, int offset)
        {
            return DirectReadInt64(MakePtr(ptr, offset));
        }

        /// <summary>
        /// One-byte unsigned read with no alignment test.
        /// </summary>
        unsafe static public Byte DirectReadUInt8(IntPtr ptr)
        {
            Byte ret = 0;
            try
            {
                ret = (*((Byte*)ptr.ToPointer()));
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static Byte ReadUInt8(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadUInt8(MakePtr(ptr, offset));
        }

        public static Byte ReadUInt8(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadUInt8(MakePtr(ptr, offset));
        }

        public static Byte ReadUInt8(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadUInt8(MakePtr(ptr, offset));
        }

        public static Byte ReadUInt8(this IntPtr ptr, int offset)
        {
            return DirectReadUInt8(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Unlike the other readers, this one casts the pointer straight to UInt16 for its test.
        /// That truncation keeps bit 0, the only bit tested, so the branch taken is the same as
        /// with PtrToTestNum.
        /// </summary>
        unsafe static public UInt16 DirectReadUInt16(IntPtr ptr)
        {
            UInt16 ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 2, we can use multi-byte instruction
                if (((UInt16)p & 1) == 0)
                {
                    ret = *((UInt16*)p);
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    ((byte*)(&ret))[1] = ((byte*)p)[1];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static UInt16 ReadUInt16(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadUInt16(MakePtr(ptr, offset));
        }

        public static UInt16 ReadUInt16(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadUInt16(MakePtr(ptr, offset));
        }

        public static UInt16 ReadUInt16(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadUInt16(MakePtr(ptr, offset));
        }

        public static UInt16 ReadUInt16(this IntPtr ptr, int offset)
        {
            return DirectReadUInt16(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Unsigned counterpart of DirectReadInt32 with the same three cases. As an extension it
        /// can be called as address.DirectReadUInt32().
        /// </summary>
        unsafe static public UInt32 DirectReadUInt32(this IntPtr ptr)
        {
            UInt32 ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 4, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 3) == 0)
                {
                    ret = *((UInt32*)p);
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)(&ret)) = *((UInt16*)p);
                    ((UInt16*)(&ret))[1] = ((UInt16*)p)[1];
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    *((UInt16*)(((byte*)(&ret)) + 1)) = *((UInt16*)(((byte*)p) + 1));
                    ((byte*)(&ret))[3] = ((byte*)p)[3];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static UInt32 ReadUInt32(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadUInt32(MakePtr(ptr, offset));
        }

        public static UInt32 ReadUInt32(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadUInt32(MakePtr(ptr, offset));
        }

        public static UInt32 ReadUInt32(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadUInt32(MakePtr(ptr, offset));
        }

        public static UInt32 ReadUInt32(this IntPtr ptr, int offset)
        {
            return DirectReadUInt32(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Same four cases as DirectReadInt64. The aligned branch loads an Int64 and casts it to
        /// UInt64, which keeps the bits in an unchecked context.
        /// </summary>
        unsafe static public UInt64 DirectReadUInt64(IntPtr ptr)
        {
            UInt64 ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 8, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 7) == 0)
                {
                    ret = (UInt64)(*((Int64*)p));
                }
                // when alignment is 4, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)(&ret)) = *((Int32*)p);
                    ((Int32*)(&ret))[1] = ((Int32*)p)[1];
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)(&ret)) = *((UInt16*)p);
                    *((Int32*)(((byte*)(&ret)) + 2)) = *((Int32*)(((byte*)p) + 2));
                    *((UInt16*)(((Int16*)(&ret)) + 3)) = *((UInt16*)(((Int16*)p) + 3));
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    *((UInt16*)(((byte*)(&ret)) + 1)) = *((UInt16*)(((byte*)p) + 1));
                    *((UInt16*)(((byte*)(&ret)) + 3)) = *((UInt16*)(((byte*)p) + 3));
                    *((UInt16*)(((byte*)(&ret)) + 5)) = *((UInt16*)(((byte*)p) + 5));
                    ((byte*)(&ret))[7] = ((byte*)p)[7];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static UInt64 ReadUInt64(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadUInt64(MakePtr(ptr, offset));
        }

        public static UInt64 ReadUInt64(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadUInt64(MakePtr(ptr, offset));
        }

        public static UInt64 ReadUInt64(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadUInt64(MakePtr(ptr, offset));
        }

        public static UInt64 ReadUInt64(this IntPtr ptr, int offset)
        {
            return DirectReadUInt64(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Adapts DirectReadPtr to IntPtr. The value read has the width of the running process: 8
        /// bytes in 64-bit, 4 in 32-bit.
        /// </summary>
        unsafe public static IntPtr DirectReadIntPtr(this IntPtr ptr)
        {
            return (IntPtr)DirectReadPtr(ptr.ToPointer());
        }

        public static IntPtr ReadIntPtr(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadIntPtr(MakePtr(ptr, offset));
        }

        public static IntPtr ReadIntPtr(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadIntPtr(MakePtr(ptr, offset));
        }

        public static IntPtr ReadIntPtr(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadIntPtr(MakePtr(ptr, offset));
        }

        public static IntPtr ReadIntPtr(this IntPtr ptr, Int32 offset)
        {
            return DirectReadIntPtr(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Same pointer-sized read as DirectReadIntPtr, returned as UIntPtr.
        /// </summary>
        unsafe public static UIntPtr DirectReadUIntPtr(this IntPtr ptr)
        {
            return (UIntPtr)DirectReadPtr(ptr.ToPointer());
        }

        public static UIntPtr ReadUIntPtr(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadUIntPtr(MakePtr(ptr, offset));
        }

        public static UIntPtr ReadUIntPtr(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadUIntPtr(MakePtr(ptr, offset));
        }

        public static UIntPtr ReadUIntPtr(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadUIntPtr(MakePtr(ptr, offset));
        }

        public static UIntPtr ReadUIntPtr(this IntPtr ptr, Int32 offset)
        {
            return DirectReadUIntPtr(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Three-way split like DirectReadInt32. The unaligned cases assemble the float's bits in
        /// ret through integer pointers.
        /// </summary>
        unsafe static public Single DirectReadSingle(IntPtr ptr)
        {
            Single ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 4, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 3) == 0)
                {
                    ret = *((Single*)p);
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)(&ret)) = *((UInt16*)p);
                    ((UInt16*)(&ret))[1] = ((UInt16*)p)[1];
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    *((UInt16*)(((byte*)(&ret)) + 1)) = *((UInt16*)(((byte*)p) + 1));
                    ((byte*)(&ret))[3] = ((byte*)p)[3];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static Single ReadSingle(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadSingle(MakePtr(ptr, offset));
        }

        public static Single ReadSingle(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadSingle(MakePtr(ptr, offset));
        }

        public static Single ReadSingle(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadSingle(MakePtr(ptr, offset));
        }

        public static Single ReadSingle(this IntPtr ptr, Int32 offset)
        {
            return DirectReadSingle(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Four-way split like DirectReadInt64. The unaligned cases assemble the double's bits in
        /// ret through integer pointers.
        /// </summary>
        unsafe static public Double DirectReadDouble(IntPtr ptr)
        {
            Double ret = 0;
            try
            {
                void* p = ptr.ToPointer();

                // when alignment is 8, we can use multi-byte instruction
                if ((PtrToTestNum(p) & 7) == 0)
                {
                    ret = *((Double*)p);
                }
                // when alignment is 4, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 3) == 0)
                {
                    *((Int32*)(&ret)) = *((Int32*)p);
                    ((Int32*)(&ret))[1] = ((Int32*)p)[1];
                }
                // when alignment is 2, we can use multi-byte instruction
                else if ((PtrToTestNum(p) & 1) == 0)
                {
                    *((UInt16*)(&ret)) = *((UInt16*)p);
                    *((Int32*)(((byte*)(&ret)) + 2)) = *((Int32*)(((byte*)p) + 2));
                    *((UInt16*)(((Int16*)(&ret)) + 3)) = *((UInt16*)(((Int16*)p) + 3));
                }
                else
                {
                    *((byte*)(&ret)) = *((byte*)p);
                    *((UInt16*)(((byte*)(&ret)) + 1)) = *((UInt16*)(((byte*)p) + 1));
                    *((UInt16*)(((byte*)(&ret)) + 3)) = *((UInt16*)(((byte*)p) + 3));
                    *((UInt16*)(((byte*)(&ret)) + 5)) = *((UInt16*)(((byte*)p) + 5));
                    ((byte*)(&ret))[7] = ((byte*)p)[7];
                }
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return ret;
        }

        public static Double ReadDouble(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadDouble(MakePtr(ptr, offset));
        }

        public static Double ReadDouble(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadDouble(MakePtr(ptr, offset));
        }

        public static Double ReadDouble(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadDouble(MakePtr(ptr, offset));
        }

        public static Double ReadDouble(this IntPtr ptr, Int32 offset)
        {
            return DirectReadDouble(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Unmarshals a T from its unmanaged layout at ptr and unboxes it. Marshal.PtrToStructure
        /// allocates whatever the managed copy needs, such as strings, and leaves the unmanaged
        /// memory unchanged. DirectReadVariant uses it with T set to tagVariant.
        /// </summary>
        static public T DirectReadStructure<T>(IntPtr ptr)
        {
            return (T)Marshal.PtrToStructure(ptr, typeof(T));
        }

        static public T ReadStructure<T>(IntPtr ptr, UInt16 offset)
        {
            return DirectReadStructure<T>(MakePtr(ptr, offset));
        }

        static public T ReadStructure<T>(IntPtr ptr, UInt32 offset)
        {
            return DirectReadStructure<T>(MakePtr(ptr, offset));
        }

        static public T ReadStructure<T>(IntPtr ptr, UIntPtr offset)
        {
            return DirectReadStructure<T>(MakePtr(ptr, offset));
        }

        static public T ReadStructure<T>(IntPtr ptr, Int32 offset)
        {
            return DirectReadStructure<T>(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Reads a zero-terminated UTF-16 string at ptr. A zero address returns null instead of
        /// calling into Marshal.
        /// </summary>
        static public string DirectReadStringUnicode(this IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return null;
            return Marshal.PtrToStringUni(ptr);
        }

        /// <summary>
        /// Reads exactly cch UTF-16 characters, keeping any embedded zero characters. Unlike the
        /// overload above, it has no zero-address check.
        /// </summary>
        static public string DirectReadStringUnicode(this IntPtr ptr, int cch)
        {
            return Marshal.PtrToStringUni(ptr, cch);
        }

        /// <summary>
        /// Two-step read: ReadIntPtr loads the pointer stored at ptr plus offset, then the string
        /// that pointer addresses is read, and a stored zero pointer gives null. If a struct's
        /// field at offset 8 holds a wchar_t*, ReadStringUnicodeByPtr(p, 8) returns that text.
        /// </summary>
        static public string ReadStringUnicodeByPtr(IntPtr ptr, UInt16 offset)
        {
            return DirectReadStringUnicode(ReadIntPtr(ptr, offset));
        }

        static public string ReadStringUnicodeByPtr(IntPtr ptr, UInt32 offset)
        {
            return DirectReadStringUnicode(ReadIntPtr(ptr, offset));
        }

        static public string ReadStringUnicodeByPtr(IntPtr ptr, UIntPtr offset)
        {
            return DirectReadStringUnicode(ReadIntPtr(ptr, offset));
        }

        static public string ReadStringUnicodeByPtr(IntPtr ptr, Int32 offset)
        {
            return DirectReadStringUnicode(ReadIntPtr(ptr, offset));
        }

        unsafe static public Guid DirectReadGuid(IntPtr ptr)
        {
            // guid may stay unassigned here because taking its address with & counts as definite
            // assignment in C#, so returning it below compiles.
            Guid guid;
            try
            {
                // Copies the 16 bytes from ptr into the local guid with no alignment branch, the
                // reverse of DirectWriteGuid.
                win32.MemoryUtils.MoveMemory(&guid, ptr.ToPointer(), (UIntPtr)16);
            }
            catch (NullReferenceException)
            {
                throw new AccessViolationException();
            }
            return guid;
        }

        public static Guid ReadGuid(IntPtr ptr, UInt16 offset)
        {
            return DirectReadGuid(MakePtr(ptr, offset));
        }

        public static Guid ReadGuid(IntPtr ptr, UInt32 offset)
        {
            return DirectReadGuid(MakePtr(ptr, offset));
        }

        public static Guid ReadGuid(IntPtr ptr, UIntPtr offset)
        {
            return DirectReadGuid(MakePtr(ptr, offset));
        }

        public static Guid ReadGuid(IntPtr ptr, Int32 offset)
        {
            return DirectReadGuid(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Unmarshals the VARIANT at ptr into a managed object through the tagVariant wrapper; a
        /// VT_BSTR VARIANT, for example, becomes a string. The unmanaged VARIANT is left as it is.
        /// </summary>
        static public object DirectReadVariant(IntPtr ptr)
        {
            return DirectReadStructure<tagVariant>(ptr).value;
        }

        /// <summary>
        /// Offset forms of DirectReadVariant, also usable as extension methods on the base address.
        /// </summary>
        public static object ReadVariant(this IntPtr ptr, UInt16 offset)
        {
            return DirectReadVariant(MakePtr(ptr, offset));
        }

        public static object ReadVariant(this IntPtr ptr, UInt32 offset)
        {
            return DirectReadVariant(MakePtr(ptr, offset));
        }

        public static object ReadVariant(this IntPtr ptr, UIntPtr offset)
        {
            return DirectReadVariant(MakePtr(ptr, offset));
        }

        public static object ReadVariant(this IntPtr ptr, Int32 offset)
        {
            return DirectReadVariant(MakePtr(ptr, offset));
        }

        /// <summary>
        /// Reads a BSTR, whose length comes from the 4-byte prefix before its characters, so
        /// embedded zeros are kept; a zero pointer returns null. The void* form accepts a value
        /// from DirectReadPtr directly.
        /// </summary>
        unsafe static public string DirectReadBStr(void* ptr)
        {
            if ((IntPtr)ptr == IntPtr.Zero)
                return null;
            return Marshal.PtrToStringBSTR(new IntPtr(ptr));
        }

        /// <summary>
        /// IntPtr form of the BSTR reader, with the same zero-address check.
        /// </summary>
        static public string DirectReadBStr(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return null;
            return Marshal.PtrToStringBSTR(ptr);
        }

        /// <summary>
        /// Every offset overload above builds its address here by passing ptr and offset to
        /// IntPtrUtils.Add; five overloads cover UInt16, Int32, UInt32, UInt64 and UIntPtr offsets.
        /// The ReliabilityContract tells a constrained execution region that a failure here leaves
        /// no state corrupted.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        public static IntPtr MakePtr(this IntPtr ptr, UInt16 offset)
        {
            return IntPtrUtils.Add(ptr, offset);
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        public static IntPtr MakePtr(this IntPtr ptr, Int32 offset)
        {
            return IntPtrUtils.Add(ptr, offset);
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        public static IntPtr MakePtr(this IntPtr ptr, UInt32 offset)
        {
            return IntPtrUtils.Add(ptr, offset);
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        public static IntPtr MakePtr(this IntPtr ptr, UInt64 offset)
        {
            return IntPtrUtils.Add(ptr, offset);
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        public static IntPtr MakePtr(this IntPtr ptr, UIntPtr offset)
        {
            return IntPtrUtils.Add(ptr, offset);
        }

        /// <summary>
        /// Truncates the address to its low 32 bits for the alignment tests. Only bits 0 to 2 are
        /// ever masked, and truncation never changes them, so the tests give the same answers in
        /// 64-bit processes. For 0x7FF612345676 the result is 0x12345676, and &amp; 7 gives 6.
        /// </summary>
        unsafe static private UInt32 PtrToTestNum(void* ptr)
        {
            return (UInt32)ptr;
        }
    }
}
