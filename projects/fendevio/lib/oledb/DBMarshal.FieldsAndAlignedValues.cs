/*
 * Reads and writes OLE DB field values at raw unmanaged addresses. Small scalar types go through
 * pointer helpers: lengths, ordinals, offsets, accessor and row handles are pointer-sized, and
 * status and literal codes are 32-bit. Each offset overload moves the base address with MakePtr
 * and then calls the matching Direct method. Decimal, date, time and timestamp values are handled
 * differently: each field is written and read through a typed pointer at an offset taken from
 * DBStructProps, so those offset tables define the native layout. Each unsafe block rethrows a
 * NullReferenceException as an AccessViolationException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using fendevio.lib.interop;
using fendevio.lib.structure;
using fendevio.lib.win32;
using tagDBDATE = fendevio.lib.oledb.tagDBDATE;
using tagDBTIME = fendevio.lib.oledb.tagDBTIME;
using tagDBTIME2 = fendevio.lib.oledb.tagDBTIME2;
using tagDBTIMESTAMP = fendevio.lib.oledb.tagDBTIMESTAMP;
using tagDBTIMESTAMPOFFSET = fendevio.lib.oledb.tagDBTIMESTAMPOFFSET;

namespace fendevio.lib.oledb
{
    public static partial class DBMarshal
    {
        /// <summary>
        /// DBLENGTH is pointer-sized to match nuint: 4 bytes in a 32-bit process and 8 in a 64-bit
        /// one.
        /// </summary>
        public static void DirectWrite__DBLENGTH(IntPtr ptr, nuint value)
        {
            ptr.DirectWriteUIntPtr(value);
        }

        /// <summary>
        /// The ushort and nuint offset overloads differ only in the width of the offset. Both move
        /// the address with MakePtr and delegate to DirectWrite__DBLENGTH.
        /// </summary>
        public static void Write__DBLENGTH(IntPtr ptr, ushort offset, nuint value)
        {
            DirectWrite__DBLENGTH(ptr.MakePtr(offset), value);
        }

        public static void Write__DBLENGTH(IntPtr ptr, nuint offset, nuint value)
        {
            DirectWrite__DBLENGTH(ptr.MakePtr(offset), value);
        }

        /// <summary>
        /// Widens a 16-bit value to pointer width before storing it. For example, 42 is written as
        /// a full pointer-sized 42, so the upper bytes of the field are overwritten with zeros
        /// rather than left as they were.
        /// </summary>
        public static void Write__DBLENGTH(IntPtr ptr, nuint offset, ushort value)
        {
            DirectWrite__DBLENGTH(ptr.MakePtr(offset), new UIntPtr(value));
        }

        /// <summary>
        /// Counterpart of DirectWrite__DBLENGTH. It reads the same pointer-sized width that every
        /// DBLENGTH writer stores.
        /// </summary>
        public static nuint DirectRead__DBLENGTH(IntPtr ptr)
        {
            return ptr.DirectReadUIntPtr();
        }

        /// <summary>
        /// Declared as an extension method, so callers can write ptr.Read__DBLENGTH(offset). The
        /// nuint overload below works the same way.
        /// </summary>
        public static nuint Read__DBLENGTH(this IntPtr ptr, ushort offset)
        {
            return DirectRead__DBLENGTH(ptr.MakePtr(offset));
        }

        public static nuint Read__DBLENGTH(this IntPtr ptr, nuint offset)
        {
            return DirectRead__DBLENGTH(ptr.MakePtr(offset));
        }

        /// <summary>
        /// DBSTATUS occupies 32 bits. The enum is cast to uint on write and back on read, so a
        /// value that matches no defined member still round-trips unchanged.
        /// </summary>
        public static void Write__DBSTATUS(IntPtr ptr, nuint offset, DBSTATUS value)
        {
            ptr.WriteUInt32(offset, (uint)value);
        }
        
        public static DBSTATUS Read__DBSTATUS(this IntPtr ptr, nuint offset)
        {
            return (DBSTATUS)ptr.ReadUInt32(offset);
        }
        
        /// <summary>
        /// DBORDINAL here, and DBBYTEOFFSET and HACCESSOR below, all use the same pointer-sized
        /// store at a ushort offset.
        /// </summary>
        public static void Write__DBORDINAL(IntPtr ptr, ushort offset, nuint value)
        {
            ptr.WriteUIntPtr(offset, value);
        }
        
        public static nuint Read__DBORDINAL(IntPtr ptr, ushort offset)
        {
            return ptr.ReadUIntPtr(offset);
        }
        
        public static void Write__DBBYTEOFFSET(IntPtr ptr, ushort offset, nuint value)
        {
            ptr.WriteUIntPtr(offset, value);
        }
        
        public static void Write__HACCESSOR(IntPtr ptr, ushort offset, nuint value)
        {
            ptr.WriteUIntPtr(offset, value);
        }
        
        /// <summary>
        /// DBBINDSTATUS is read as an unsigned 32-bit value and cast straight to the enum. No check
        /// is made that the value is a defined member.
        /// </summary>
        public static DBBINDSTATUS DirectRead__DBBINDSTATUS(IntPtr ptr)
        {
            return (DBBINDSTATUS)ptr.DirectReadUInt32();
        }
        
        /// <summary>
        /// Row handles are treated as opaque pointer-sized values: they are returned as nuint and
        /// never dereferenced.
        /// </summary>
        public static nuint DirectRead__HROW(IntPtr ptr)
        {
            return ptr.DirectReadUIntPtr();
        }
        
        /// <summary>
        /// Takes a ulong offset, unlike the ushort and nuint overloads used for the other types.
        /// </summary>
        public static nuint Read__HROW(IntPtr ptr, ulong offset)
        {
            ptr = ptr.MakePtr(offset);
            return DirectRead__HROW(ptr);
        }
        
        /// <summary>
        /// DBLITERAL is read as a signed 32-bit integer, whereas DBSTATUS is read as unsigned.
        /// </summary>
        public static DBLITERAL DirectRead__DBLITERAL(IntPtr ptr)
        {
            return (DBLITERAL)ptr.DirectReadInt32();
        }
        
        public static DBLITERAL Read__DBLITERAL(IntPtr ptr, ushort offset)
        {
            ptr = ptr.MakePtr(offset);
            return DirectRead__DBLITERAL(ptr);
        }
        
        public static DBLITERAL Read__DBLITERAL(IntPtr ptr, nuint offset)
        {
            ptr = ptr.MakePtr(offset);
            return DirectRead__DBLITERAL(ptr);
        }
        
        /// <summary>
        /// Builds the native DECIMAL from decimal.GetBits. Its four ints are the low, middle and
        /// high 32 bits of the 96-bit integer, followed by a flags word that carries the scale and
        /// sign. For 1.5m the bits are {15, 0, 0, 0x00010000}: Lo32 gets 15, Mid32 and Hi32 get 0,
        /// and the scale taken from bits[3] is 1. The reserved 16-bit field is zeroed so the
        /// destination holds no leftover bytes there.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteDecimal(IntPtr ptr, decimal value)
        {
            int[] bits = decimal.GetBits(value);
            
            try
            {
                byte* p = (byte*) ptr.ToPointer();
                
                *(ushort*)(p + DBStructProps.DECIMAL.OffsetOf__wReserved) = 0;
                *(p  + DBStructProps.DECIMAL.OffsetOf__scale) = DecimalUtils.ExtractScale_FromInt32(bits[3]);
                *(p + DBStructProps.DECIMAL.OffsetOf__sign) = DecimalUtils.ExtractSign_FromInt32(bits[3]);
                *(int*)(p + DBStructProps.DECIMAL.OffsetOf__Hi32) = bits[2];
                *(int*)(p + DBStructProps.DECIMAL.OffsetOf__Lo32) = bits[0];
                *(int*)(p + DBStructProps.DECIMAL.OffsetOf__Mid32) = bits[1];
            }
            catch(NullReferenceException)
            {
                // Dereferencing a null pointer in .NET unsafe code raises NullReferenceException.
                // It is rethrown here as AccessViolationException, the same mapping used by every
                // unsafe accessor in this class.
                throw new AccessViolationException();
            }
        }

        /// <summary>
        /// Moves to the field with MakePtr, then writes through the direct overload.
        /// </summary>
        public static void AlignMemory__WriteDecimal(IntPtr ptr, nuint offset, decimal value)
        {
            ptr = ptr.MakePtr(offset);
            AlignMemory__DirectWriteDecimal(ptr, value);
        }
        
        /// <summary>
        /// The five DECIMAL fields are read into locals inside the try, and the decimal is built
        /// after it. Only the memory reads fall under the NullReferenceException mapping.
        /// </summary>
        public static unsafe decimal AlignMemory__DirectReadDecimal(void* ptr)
        {
            int l, m, h;
            byte sgn, sc;
            
            try
            {
                byte* p = (byte*) ptr;
                
                sc = *(p + DBStructProps.DECIMAL.OffsetOf__scale);
                sgn = *(p + DBStructProps.DECIMAL.OffsetOf__sign);
            
                l = *(int*)(p + DBStructProps.DECIMAL.OffsetOf__Lo32);
                m = *(int*)(p + DBStructProps.DECIMAL.OffsetOf__Mid32);
                h = *(int*)(p + DBStructProps.DECIMAL.OffsetOf__Hi32);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
            
            // The decimal constructor takes the three 32-bit parts, a negativity flag and the
            // scale. If the scale byte read from memory is above 28, the constructor throws
            // ArgumentOutOfRangeException.
            return new decimal(l, m, h, DecimalUtils.SignIsNeg(sgn), sc);
        }
        
        /// <summary>
        /// Convenience overload that takes an IntPtr; the void* overload does the work.
        /// </summary>
        public static unsafe decimal AlignMemory__DirectReadDecimal(IntPtr ptr)
        {
            return AlignMemory__DirectReadDecimal(ptr.ToPointer());
        }
        
        public static decimal AlignMemory__ReadDecimal(IntPtr ptr, nuint offset)
        {
            ptr = ptr.MakePtr(offset);
            return AlignMemory__DirectReadDecimal(ptr);
        }
        
        /// <summary>
        /// Stores two UTF-16 code units back to back, 4 bytes in total starting at ptr. The second
        /// unit lands 2 bytes after the first because pointer arithmetic on char* steps by
        /// sizeof(char).
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteTwoChar(IntPtr ptr, char ch1, char ch2)
        {
            try
            {
                char* p = (char*) ptr.ToPointer();
                
                *p = ch1;
                *(p+1) = ch2;
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }
        
        public static void AlignMemory__WriteTwoChar(IntPtr ptr, nuint offset, char ch1, char ch2)
        {
            ptr = ptr.MakePtr(offset);
            AlignMemory__DirectWriteTwoChar(ptr, ch1, ch2);
        }
        
        /// <summary>
        /// Writes each tagDBTIMESTAMP field separately at its DBStructProps offset, so those
        /// offsets alone decide the native layout and any padding bytes between fields are left
        /// untouched. The fraction is written through an int pointer, and the reader takes the same
        /// four bytes back as uint.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteDBTimeStamp(IntPtr ptr, tagDBTIMESTAMP value)
        {
            try
            {
                byte* p = (byte*) ptr.ToPointer();
                
                *(short*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__year) = value.year;
                *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__month) = value.month;
                *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__day) = value.day;
                *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__hour) = value.hour;
                *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__minute) = value.minute;
                *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__second) = value.second;
                *(int*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__fraction) = (int)value.fraction;
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        public static void AlignMemory__WriteDBTimeStamp(IntPtr ptr, nuint offset, tagDBTIMESTAMP value)
        {
            ptr = ptr.MakePtr(offset);
            AlignMemory__DirectWriteDBTimeStamp(ptr, value);
        }
        
        /// <summary>
        /// Every field of the local struct is assigned inside the try, and the catch always throws.
        /// If a field is added to tagDBTIMESTAMP without a matching read here, x is no longer
        /// definitely assigned and the return fails to compile.
        /// </summary>
        public static unsafe tagDBTIMESTAMP AlignMemory__DirectReadDBTimeStamp(void* ptr)
        {
            tagDBTIMESTAMP x;
            
            try
            {
                byte* p = (byte*) ptr;

                x.year = *(short*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__year);
                x.month = *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__month);
                x.day = *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__day);
                x.hour = *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__hour);
                x.minute = *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__minute);
                x.second = *(ushort*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__second);
                x.fraction = *(uint*)(p + DBStructProps.DBTIMESTAMP.OffsetOf__fraction);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
            
            return x;
        }
        
        /// <summary>
        /// Convenience overload that takes an IntPtr and forwards to the void* reader.
        /// </summary>
        public static unsafe tagDBTIMESTAMP AlignMemory__DirectReadDBTimeStamp(IntPtr ptr)
        {
            return AlignMemory__DirectReadDBTimeStamp(ptr.ToPointer());
        }
        
        /// <summary>
        /// Moves to the field with MakePtr before reading, like the other offset overloads.
        /// </summary>
        public static tagDBTIMESTAMP AlignMemory__ReadDBTimeStamp(IntPtr ptr, nuint offset)
        {
            ptr = ptr.MakePtr(offset);
            return AlignMemory__DirectReadDBTimeStamp(ptr);
        }
        
        /// <summary>
        /// Same per-field scheme as the DBTIMESTAMP writer, plus the two timezone fields. These are
        /// signed 16-bit, so a negative offset such as -5 hours keeps its sign.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteDBTimeStampOffset(IntPtr ptr, tagDBTIMESTAMPOFFSET value)
        {
            try
            {
                byte* p = (byte*) ptr.ToPointer();
                
                *(short*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__year) = value.year;
                *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__month) = value.month;
                *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__day) = value.day;
                *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__hour) = value.hour;
                *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__minute) = value.minute;
                *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__second) = value.second;
                *(int*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__fraction) = (int)value.fraction;
                *(short*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__timezone_hour) = value.timezone_hour;
                *(short*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__timezone_minute) = value.timezone_minute;
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        public static void AlignMemory__WriteDBTimeStampOffset(IntPtr ptr, nuint offset, tagDBTIMESTAMPOFFSET value)
        {
            ptr = ptr.MakePtr(offset);
            AlignMemory__DirectWriteDBTimeStampOffset(ptr, value);
        }
        
        /// <summary>
        /// Mirror of the DBTIMESTAMPOFFSET writer. The same definite-assignment rule applies: each
        /// struct field needs its own read here.
        /// </summary>
        public static unsafe tagDBTIMESTAMPOFFSET AlignMemory__DirectReadDBTimeStampOffset(void* ptr)
        {
            tagDBTIMESTAMPOFFSET x;
            
            try
            {
                byte* p = (byte*) ptr;

                x.year = *(short*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__year);
                x.month = *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__month);
                x.day = *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__day);
                x.hour = *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__hour);
                x.minute = *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__minute);
                x.second = *(ushort*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__second);
                x.fraction = *(uint*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__fraction);
                x.timezone_hour = *(short*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__timezone_hour);
                x.timezone_minute = *(short*)(p + DBStructProps.DBTIMESTAMPOFFSET.OffsetOf__timezone_minute);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
            
            return x;
        }
        
        public static unsafe tagDBTIMESTAMPOFFSET AlignMemory__DirectReadDBTimeStampOffset(IntPtr ptr)
        {
            return AlignMemory__DirectReadDBTimeStampOffset(ptr.ToPointer());
        }
        
        public static tagDBTIMESTAMPOFFSET AlignMemory__ReadDBTimeStampOffset(IntPtr ptr, nuint offset)
        {
            ptr = ptr.MakePtr(offset);
            return AlignMemory__DirectReadDBTimeStampOffset(ptr);
        }
        
        /// <summary>
        /// DBDATE carries only the year (signed 16-bit) and the month and day (unsigned 16-bit).
        /// Calendar values are not validated in either direction, so a month of 13 is stored and
        /// read back as is.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteDBDate(IntPtr ptr, tagDBDATE value)
        {
            try
            {
                byte* p = (byte*) ptr.ToPointer();
                
                *(short*)(p + DBStructProps.DBDATE.OffsetOf__year) = value.year;
                *(ushort*)(p + DBStructProps.DBDATE.OffsetOf__month) = value.month;
                *(ushort*)(p + DBStructProps.DBDATE.OffsetOf__day) = value.day;
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        public static void AlignMemory__WriteDBDate(IntPtr ptr, nuint offset, tagDBDATE value)
        {
            ptr = ptr.MakePtr(offset);
            AlignMemory__DirectWriteDBDate(ptr, value);
        }
        
        /// <summary>
        /// Reads the three DBDATE fields at their DBStructProps offsets. All three must be assigned
        /// before x can be returned.
        /// </summary>
        public static unsafe tagDBDATE AlignMemory__DirectReadDBDate(void* ptr)
        {
            tagDBDATE x;
            
            try
            {
                byte* p = (byte*) ptr;

                x.year = *(short*)(p + DBStructProps.DBDATE.OffsetOf__year);
                x.month = *(ushort*)(p + DBStructProps.DBDATE.OffsetOf__month);
                x.day = *(ushort*)(p + DBStructProps.DBDATE.OffsetOf__day);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
            
            return x;
        }
        
        public static unsafe tagDBDATE AlignMemory__DirectReadDBDate(IntPtr ptr)
        {
            return AlignMemory__DirectReadDBDate(ptr.ToPointer());
        }
        
        public static tagDBDATE AlignMemory__ReadDBDate(IntPtr ptr, nuint offset)
        {
            ptr = ptr.MakePtr(offset);
            return AlignMemory__DirectReadDBDate(ptr);
        }
        
        /// <summary>
        /// DBTIME2 adds a 32-bit fraction after hour, minute and second. The fraction is written
        /// through an int pointer and read back as uint.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteDBTime2(IntPtr ptr, tagDBTIME2 value)
        {
            try
            {
                byte* p = (byte*) ptr.ToPointer();
                
                *(ushort*)(p + DBStructProps.DBTIME2.OffsetOf__hour) = value.hour;
                *(ushort*)(p + DBStructProps.DBTIME2.OffsetOf__minute) = value.minute;
                *(ushort*)(p + DBStructProps.DBTIME2.OffsetOf__second) = value.second;
                *(int*)(p + DBStructProps.DBTIME2.OffsetOf__fraction) = (int)value.fraction;
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        public static void AlignMemory__WriteDBTime2(IntPtr ptr, nuint offset, tagDBTIME2 value)
        {
            ptr = ptr.MakePtr(offset);
            AlignMemory__DirectWriteDBTime2(ptr, value);
        }
        
        /// <summary>
        /// Reads the DBTIME2 fields back in the same per-field way, with the fraction taken as
        /// uint.
        /// </summary>
        public static unsafe tagDBTIME2 AlignMemory__DirectReadDBTime2(void* ptr)
        {
            tagDBTIME2 x;
            
            try
            {
                byte* p = (byte*) ptr;

                x.hour = *(ushort*)(p + DBStructProps.DBTIME2.OffsetOf__hour);
                x.minute = *(ushort*)(p + DBStructProps.DBTIME2.OffsetOf__minute);
                x.second = *(ushort*)(p + DBStructProps.DBTIME2.OffsetOf__second);
                x.fraction = *(uint*)(p + DBStructProps.DBTIME2.OffsetOf__fraction);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
            
            return x;
        }
        
        public static unsafe tagDBTIME2 AlignMemory__DirectReadDBTime2(IntPtr ptr)
        {
            return AlignMemory__DirectReadDBTime2(ptr.ToPointer());
        }
        
        public static tagDBTIME2 AlignMemory__ReadDBTime2(IntPtr ptr, nuint offset)
        {
            ptr = ptr.MakePtr(offset);
            return AlignMemory__DirectReadDBTime2(ptr);
        }
        
        /// <summary>
        /// DBTIME has only hour, minute and second, all unsigned 16-bit; unlike DBTIME2, it has no
        /// fraction field.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteDBTime(IntPtr ptr, tagDBTIME value)
        {
            try
            {
                byte* p = (byte*) ptr.ToPointer();
                
                *(ushort*)(p + DBStructProps.DBTIME.OffsetOf__hour) = value.hour;
                *(ushort*)(p + DBStructProps.DBTIME.OffsetOf__minute) = value.minute;
                *(ushort*)(p + DBStructProps.DBTIME.OffsetOf__second) = value.second;
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        public static void AlignMemory__WriteDBTime(IntPtr ptr, nuint offset, tagDBTIME value)
        {
            ptr = ptr.MakePtr(offset);
            AlignMemory__DirectWriteDBTime(ptr, value);
        }
        
        /// <summary>
        /// Reads the three DBTIME fields at their DBStructProps offsets.
        /// </summary>
        public static unsafe tagDBTIME AlignMemory__DirectReadDBTime(void* ptr)
        {
            tagDBTIME x;
            
            try
            {
                byte* p = (byte*) ptr;

                x.hour = *(ushort*)(p + DBStructProps.DBTIME.OffsetOf__hour);
                x.minute = *(ushort*)(p + DBStructProps.DBTIME.OffsetOf__minute);
                x.second = *(ushort*)(p + DBStructProps.DBTIME.OffsetOf__second);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
            
            return x;
        }
        
        public static unsafe tagDBTIME AlignMemory__DirectReadDBTime(IntPtr ptr)
        {
            return AlignMemory__DirectReadDBTime(ptr.ToPointer());
        }
        
        public static tagDBTIME AlignMemory__ReadDBTime(IntPtr ptr, nuint offset)
        {
            ptr = ptr.MakePtr(offset);
            return AlignMemory__DirectReadDBTime(ptr);
        }
        
        /// <summary>
        /// Copies cb bytes from the managed array to ptr. A zero count returns before pinning, so a
        /// null or empty array with cb 0 never reaches MoveMemory. Otherwise cb is not compared
        /// with source.Length: the caller must make sure the array and the destination each hold at
        /// least cb bytes.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteMemory(IntPtr ptr, byte[] source, nuint cb)
        {
            if(cb == UIntPtr.Zero)
                return;
            
            try
            {
                // fixed pins the array so the garbage collector cannot move it while MoveMemory
                // copies from it.
                fixed(byte* pSource = source)
                    MemoryUtils.MoveMemory(ptr.ToPointer(), pSource, cb);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }
        
        /// <summary>
        /// Reverse direction of the writer: copies cb bytes from ptr into target. The same
        /// zero-count early return and the same caller-checked length rule apply.
        /// </summary>
        public static unsafe void AlignMemory__DirectReadMemory(byte[] target, IntPtr ptr, nuint cb)
        {
            if(cb == UIntPtr.Zero)
                return;
            
            try
            {
                fixed(byte* pTarget = target)
                    MemoryUtils.MoveMemory(pTarget, ptr.ToPointer(), cb);
            }
            catch(NullReferenceException)
            {
                throw new AccessViolationException();
            }
        }

        /// <summary>
        /// Stores a COM IUnknown pointer for value in the pointer-sized slot at ptr. The slot is
        /// cleared first, so a null value leaves IntPtr.Zero there, and so does a
        /// GetIUnknownForObject call that throws.
        /// </summary>
        public static unsafe void AlignMemory__DirectWriteIUnknown(IntPtr ptr, object value)
        {
            *(IntPtr*) ptr.ToPointer() = IntPtr.Zero;

            if(value == null)
                return;
                
            // The empty try with the work in finally keeps the call and the store together as one
            // step. On runtimes that honour constrained regions, a thread abort cannot land
            // between obtaining the reference and writing it, which would leave a counted
            // reference that nothing owns.
            RuntimeHelpers.PrepareConstrainedRegions();
            try{}
            finally
            {
                // GetIUnknownForObject returns a reference that has already been AddRef'ed. Once
                // it is stored, the slot owns that reference, and whoever consumes the slot must
                // release it.
                IntPtr pValue = Marshal.GetIUnknownForObject(value);
                *(IntPtr*) ptr.ToPointer() = pValue;
            }
        }
    }
}
