/*
 * Packs a list of parameter descriptions into one unmanaged block shaped for
 * ICommandWithParameters::SetParameterInfo. The block holds an array of ordinals, then an aligned
 * array of DBPARAMBINDINFO records, then every parameter and type name as zero-terminated wide
 * strings. Create first sizes the block with Helper__BuildMemoryMap, which throws on any size
 * overflow. It then lets the base buffer allocate TotalMemSize bytes, and FinalConstructor fills
 * the block in place, so the records point into the same memory. A null or empty list yields a
 * zero-size map, and both array pointers stay zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.structure;
using fendevio.lib.win32;

namespace fendevio.lib.oledb
{
    // DBPARAMBINDINFO (ver. >= 2.8) - типизированный буфер памяти, не связанный ни с каким интерфейсом.
    // Для передачи аргументов в интерфейс ICommandWithParameters::SetParameterInfo.
    // Является вспомогательным для избежания многочисленных вызовов SysAllocString. (см. его инициализация).

    public sealed class TDBParamBindInfo_Buffer : TDBBuffer
    {
        private const  com_err_src_id c_src_id = com_err_src_id.oledb__TDBParamBindInfo_Buffer;

        // -------------------------------------------------------------------------
        private struct  tagMemoryMap
        {
            /// <summary>
            /// Offsets are relative to the start of the block; cItems is the parameter count and
            /// TotalMemSize is the number of bytes to allocate.
            /// </summary>
            public  uint    cItems;
            public  nuint   OffsetOf__Ordinals;
            public  nuint   OffsetOf__Items;
            public  nuint   OffsetOf__AllNames;
            public  nuint   TotalMemSize;
            //
        }
        
        // -------------------------------------------------------------------------
        private readonly    tagMemoryMap    m_MemoryMap;
        /// <summary>
        /// Derived from the base handle in FinalConstructor and zeroed again in ReleaseMemoryData,
        /// so they are valid only while the buffer is alive.
        /// </summary>
        private             nint            m_pBuffer_Ordinals;
        private             nint            m_pBuffer_Items;

        // -------------------------------------------------------------------------
        private TDBParamBindInfo_Buffer(ref tagMemoryMap MemoryMap)
            : base (MemoryMap.TotalMemSize)
        {
            // The map is kept so that FinalConstructor, which runs after the base class has
            // allocated memory, can use the same offsets that sized it.
            m_MemoryMap = MemoryMap;
            //
            m_pBuffer_Ordinals = IntPtr.Zero;
            m_pBuffer_Items = IntPtr.Zero;
            return;
        }
        private void FinalConstructor(List<TDBParamBindInfo> Params)
        {
            // A zero size means the list was null or empty, so nothing was mapped and the array
            // pointers stay zero.
            if (m_MemoryMap.TotalMemSize == 0u)
            {
                return;
            }
            nint    pBuffer = this.handle;
            //
            m_pBuffer_Ordinals = MarshalHelper.MakePtr(pBuffer, m_MemoryMap.OffsetOf__Ordinals);
            m_pBuffer_Items = MarshalHelper.MakePtr(pBuffer, m_MemoryMap.OffsetOf__Items);
            //
            nint    ptr__Ordinal    = m_pBuffer_Ordinals;
            nint    ptr_DBPARAMBINDINFO = m_pBuffer_Items;
            // The string cursor starts at the block base with the names offset pending;
            // Helper__WriteText adds the pending offset before each write and then stores that
            // string's byte size as the next offset.
            nint    ptr__WCHAR  = pBuffer;
            nuint   offset__WCHAR  = m_MemoryMap.OffsetOf__AllNames;
            //
            for (int i = 0, iCount = Params.Count; i != iCount; i++)
            {
                TDBParamBindInfo    x = Params[i];

                // The first record uses the array starts themselves; every later one steps by one
                // element size, so record i lines up with ordinal slot i.
                if (i != 0)
                {
                    ptr__Ordinal = MarshalHelper.MakePtr(ptr__Ordinal, DBStructProps.SizeOf__DB_UPARAMS);
                    ptr_DBPARAMBINDINFO = MarshalHelper.MakePtr(ptr_DBPARAMBINDINFO, DBStructProps.DBPARAMBINDINFO.SizeOf);
                }
                // -----------------------------
                DBMarshal.DirectWrite__DB_UPARAMS(ptr: ptr__Ordinal, value: UIntPtrUtils.ToUIntPtr(i + 1));
                // -----------------------------
                MarshalHelper.WriteIntPtr(ptr: ptr_DBPARAMBINDINFO, offset: DBStructProps.DBPARAMBINDINFO.OffsetOf__pwszDataSourceType, value: Helper__WriteText(ref_ptr: ref ptr__WCHAR, ref_offset: ref offset__WCHAR, Params[i].TypeName));
                // The type name is written before the name for each record, the reverse of the
                // order used when sizing, but only the total length of the names area matters. An
                // empty string gets a null pointer and takes no space.
                MarshalHelper.WriteIntPtr(ptr: ptr_DBPARAMBINDINFO, offset: DBStructProps.DBPARAMBINDINFO.OffsetOf__pwszName,           value: Helper__WriteText(ref_ptr: ref ptr__WCHAR, ref_offset: ref offset__WCHAR, Params[i].Name));
                // Each record takes its size, flags, precision and scale from the same list
                // element; ordinals are written as i + 1, so they are 1-based.
                DBMarshal.Write__DBLENGTH(ptr_DBPARAMBINDINFO, DBStructProps.DBPARAMBINDINFO.OffsetOf__ulParamSize, x.Size);
                MarshalHelper.WriteUInt32(ptr: ptr_DBPARAMBINDINFO, offset: DBStructProps.DBPARAMBINDINFO.OffsetOf__dwFlags,   value: (uint)x.Flags);
                MarshalHelper.WriteUInt8(ptr: ptr_DBPARAMBINDINFO, offset: DBStructProps.DBPARAMBINDINFO.OffsetOf__bPrecision, value: x.bPrecision);
                MarshalHelper.WriteUInt8(ptr: ptr_DBPARAMBINDINFO, offset: DBStructProps.DBPARAMBINDINFO.OffsetOf__bScale,     value: x.bScale);
            }
            //
            return;
        }
        /// <summary>
        /// Sizing runs before any allocation, so an overflowing list throws without creating an
        /// object.
        /// </summary>
        public static TDBParamBindInfo_Buffer   Create(List<TDBParamBindInfo> Params)
        {
            tagMemoryMap    MemoryMap = Helper__BuildMemoryMap(Params);
            TDBParamBindInfo_Buffer result = default;

            // If the constructor or the fill throws, the catch disposes whatever was created and
            // rethrows, so a partly written block is freed and never returned.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                result = new TDBParamBindInfo_Buffer(ref MemoryMap);
                result.FinalConstructor(Params);
            }
            catch
            {
                DisposeUtils.Exec(result);
                throw;
            }
            //
            return result;
        }

        // -------------------------------------------------------------------------
        // количество элементов в буфере DBPARAMBINDINFO

        public uint GetItemCount()
        {
            return  m_MemoryMap.cItems;
        }

        // -------------------------------------------------------------------------
        // НЕЛЬЗЯ уничтожать буфер, который вернула эта функция

        public nint Dangerous__GetPtrToOrdinals()
        {
            // The pointer is owned by this object and becomes invalid once it is released.
            return  m_pBuffer_Ordinals;
        }
        public nint Dangerous__GetPtrToItems()
        {
            return  m_pBuffer_Items;
        }

        // -------------------------------------------------------------------------
        protected override bool ReleaseMemoryData(nint mem_ptr, nuint mem_sz)
        {
            // The cached pointers are cleared before the base class frees the memory, so the
            // getters then return zero and not a freed address.
            m_pBuffer_Ordinals = IntPtr.Zero;
            m_pBuffer_Items = IntPtr.Zero;
            return  base.ReleaseMemoryData(mem_ptr, mem_sz);
        }
        // -------------------------------------------------------------------------
        private static tagMemoryMap  Helper__BuildMemoryMap(List<TDBParamBindInfo> Params)
        {
            // A null or empty list gives an all-zero map, which FinalConstructor treats as nothing
            // to write.
            if (Params == null)
            {
                return  default;
            }
            if (Params.Count == 0)
            {
                return  default;
            }
            //
            tagMemoryMap    result = default;
            //
            ulong   offsetOf__Ordinals  = UIntPtrUtils.Zero;
            ulong   MaxValue            = UIntPtrUtils.MaxValue;
            //
            result.cItems               = ToUnsigned.Exec(Params.Count);
            // Each check below has the form (MaxValue - offset) / elementSize < count, which
            // rejects a count that would push offset + count * elementSize past MaxValue without
            // doing the overflowing multiply.
            result.OffsetOf__Ordinals   = UIntPtrUtils.ToUIntPtr(offsetOf__Ordinals);
            //
            // размер массива ordinals
            if (((MaxValue - offsetOf__Ordinals) / DBStructProps.SizeOf__DB_UPARAMS) < result.cItems)
            {
                Helper__ThrowError__MemSizeOverflow();
            }
            // The ordinals end is rounded up to MemoryAlign so that the DBPARAMBINDINFO array
            // starts aligned.
            offsetOf__Ordinals += UIntPtrUtils.nMult(result.cItems, DBStructProps.SizeOf__DB_UPARAMS);
            // выравнять адрес начала массива DBPARAMBINDINFO
            if (!AlignMemSize.Exec(ref offsetOf__Ordinals, DBStructProps.MemoryAlign))
            {
                Helper__ThrowError__MemSizeOverflow();
            }
            ulong   offsetOf__DBPARAMBINDINFO   = offsetOf__Ordinals;
            result.OffsetOf__Items              = UIntPtrUtils.ToUIntPtr(offsetOf__DBPARAMBINDINFO);
            //
            // размер массива DBPARAMBINDINFO
            if (((MaxValue - offsetOf__DBPARAMBINDINFO) / DBStructProps.DBPARAMBINDINFO.SizeOf) < result.cItems)
            {
                Helper__ThrowError__MemSizeOverflow();
            }
            // After this line the variable holds the end of the record array, and it keeps growing
            // to become the total size.
            offsetOf__DBPARAMBINDINFO += UIntPtrUtils.nMult(result.cItems, DBStructProps.DBPARAMBINDINFO.SizeOf);
            // ------ размер массива имен
            ulong   MaxValue_of_WCHAR   = MaxValue / DBStructProps.SizeOf__WCHAR;
            // Counts wide characters for all non-empty names and type names, each plus one
            // terminator. For example, Name "id" with TypeName "int" adds 3 + 4, and a second
            // parameter with an empty Name and TypeName "text" adds 0 + 5, for 12 in total.
            ulong   cCharCount          = UIntPtrUtils.Zero;
            // ------
            for (int i = 0, iCount = Params.Count; i < iCount; i++)
            {
                TDBParamBindInfo    x = Params[i];
                //
                int     Name_len    = StringUtils.Length(x.Name);
                uint    Name_ccLen;
                if (Name_len != 0)
                {
                    Name_ccLen = ToUnsigned.Exec(Name_len);
                    // Both additions per string are checked against MaxValue / SizeOf__WCHAR,
                    // which keeps cCharCount * SizeOf__WCHAR from overflowing.
                    if ((MaxValue_of_WCHAR - cCharCount) < Name_ccLen)
                    {
                        Helper__ThrowError__MemSizeOverflow();
                    }
                    cCharCount += Name_ccLen;
                    //
                    // учитывать символ ZERO
                    if ((MaxValue_of_WCHAR - cCharCount) < 1u)
                    {
                        Helper__ThrowError__MemSizeOverflow();
                    }
                    cCharCount += 1u;
                }
                // ------
                int     TypeName_len    = StringUtils.Length(x.TypeName);
                uint    TypeName_ccLen;
                if (TypeName_len != 0)
                {
                    TypeName_ccLen = ToUnsigned.Exec(TypeName_len);
                    if ((MaxValue_of_WCHAR - cCharCount) < TypeName_ccLen)
                    {
                        Helper__ThrowError__MemSizeOverflow();
                    }
                    cCharCount += TypeName_ccLen;
                    //
                    // учитывать символ ZERO
                    if ((MaxValue_of_WCHAR - cCharCount) < 1u)
                    {
                        Helper__ThrowError__MemSizeOverflow();
                    }            
                    cCharCount += 1u;
                }
                // ------
            }
            // ------ выравнание кол-ва символов не требуется, т.к. кол-во символов кратно выравниванию
            //
            if (cCharCount > 0u)
            {
                // выравнять адрес начала всех имен
                if (!AlignMemSize.Exec(ref offsetOf__DBPARAMBINDINFO, DBStructProps.SizeOf__WCHAR))
                {
                    Helper__ThrowError__MemSizeOverflow();
                }
                // The names area is only mapped when some string is non-empty; otherwise
                // OffsetOf__AllNames stays zero and the block ends after the records.
                result.OffsetOf__AllNames = UIntPtrUtils.ToUIntPtr(offsetOf__DBPARAMBINDINFO);
                //
                // проверить, не достигнет ли размер памяти, который занимают имена, максимума возможного значения
                if (((MaxValue - offsetOf__DBPARAMBINDINFO) / DBStructProps.SizeOf__WCHAR) < cCharCount)
                {
                    Helper__ThrowError__MemSizeOverflow();
                }
                // This multiply cannot overflow because the check just above bounded cCharCount by
                // the space left.
                ulong   AllNamesMemSize = cCharCount * DBStructProps.SizeOf__WCHAR;
                offsetOf__DBPARAMBINDINFO += AllNamesMemSize;
            }
            // ------
            result.TotalMemSize = UIntPtrUtils.ToUIntPtr(offsetOf__DBPARAMBINDINFO);
            // TotalMemSize is the records end, or the names end when names exist. In the example
            // above it is the aligned records end plus 12 WCHARs.
            return  result;
        }
        private nint    Helper__WriteText(ref nint ref_ptr, ref nuint ref_offset, string? text)
        {
            // Returns the address where the text was copied, or zero for null or empty text, in
            // which case the cursor and the pending offset are left unchanged.
            uint    text_ccLen = ToUnsigned.Exec(StringUtils.Length(text));
            //
            // Шифт указателя символов не выполняется, если строка пустая
            if (text_ccLen == 0u)
            {
                return  IntPtr.Zero;
            }
            //
            ref_ptr = MarshalHelper.MakePtr(ref_ptr, ref_offset);
            // The byte count includes one extra WCHAR for the terminating zero, which matches the
            // + 1 reserved per string when sizing.
            nuint   text_sz = UIntPtrUtils.Mult(text_ccLen, DBStructProps.SizeOf__WCHAR);
            text_sz = UIntPtrUtils.Add(text_sz, DBStructProps.SizeOf__WCHAR);
            // After the copy the string's full byte size becomes the pending offset, so the next
            // non-empty string lands right after this one's terminator.
            MemoryUtils.MoveMemory_ForUnicodeString(ref_ptr, text, text_sz);
            //
            ref_offset = text_sz;
            //
            return  ref_ptr;
        }
        private static void    Helper__ThrowError__MemSizeOverflow()
        {
            // Raises the library's memory-size overflow error tagged with this class's source id;
            // callers rely on it not returning.
            com.throw_sys_error.overflow_of_memory_size(c_src_id);
            //
            return;
        }
    } // class
}
