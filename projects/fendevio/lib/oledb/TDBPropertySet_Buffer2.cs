/*
 * Builds one native block holding DBPROPSET and DBPROP arrays from managed TDBProperty values, to
 * be passed to OLE DB calls that take property sets as input. Create first computes a tagMemoryMap
 * (set count, property count, offsets and total size), which sizes the base TDBBuffer.
 * FinalConstructor then writes the sets and properties into that memory, grouping adjacent
 * properties that share a GUID into one set. After the provider call, GetStatus copies each
 * DBPROP's dwStatus back into the caller's objects, so the caller must pass the same list in the
 * same order. ReleaseMemoryData clears every VARIANT and then zeroes the block.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;
using fendevio.lib.win32;

namespace fendevio.lib.oledb {
  public sealed class TDBPropertySet_Buffer2: TDBBuffer {
    /// <summary>
    /// If construction or FinalConstructor throws, the partly filled buffer is disposed before the
    /// exception is rethrown, so its memory and any VARIANTs already written are released.
    /// </summary>
    public static TDBPropertySet_Buffer2 Create( t_com_call_ctx call_ctx, IList<TDBProperty> Properties ) {
      var MemoryMap= Helper__GetMemoryMap( Properties );

      TDBPropertySet_Buffer2 Buffer= null;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        Buffer= new TDBPropertySet_Buffer2( call_ctx.ComApiProvider, ref MemoryMap );
        Buffer.FinalConstructor( Properties );
      } catch {
        DisposeUtils.Exec( Buffer );
        throw;
      }

      return Buffer;
    }
    /// <summary>
    /// Single-property form: always one set holding one property.
    /// </summary>
    public static TDBPropertySet_Buffer2 Create( t_com_call_ctx call_ctx, TDBProperty Property ) {
      var MemoryMap= Helper__GetMemoryMap( Property );

      TDBPropertySet_Buffer2 Buffer= null;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        Buffer= new TDBPropertySet_Buffer2( call_ctx.ComApiProvider, ref MemoryMap );
        Buffer.FinalConstructor( Property );
      } catch {
        DisposeUtils.Exec( Buffer );
        throw;
      }

      return Buffer;
    }

    /// <summary>
    /// Number of DBPROPSET entries in the block; it is 0 when the list was null or empty.
    /// </summary>
    public uint PropSetCount { get { return m_MemoryMap.SetCount; } }

    /// <summary>
    /// Reads dwStatus for the first PropCount DBPROPs in block order and stores each in Properties
    /// at the same index. Properties must therefore be the list the buffer was built from, or one
    /// with the same order and at least as many items. A null or empty list returns without
    /// reading. Because the DBPROPs of all sets are contiguous, a single walk from OffsetOf_Props
    /// covers every set.
    /// </summary>
    public void GetStatus( IList<TDBProperty> Properties ) {
      if(Properties == null || Properties.Count == 0)
        return;

      var tryDangerousAddRef= false;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        this.DangerousAddRef( ref tryDangerousAddRef );

        var pIProp= MarshalHelper.MakePtr( handle, m_MemoryMap.OffsetOf_Props );
        for(uint iProp= 0/*iProp*/; iProp != m_MemoryMap.PropCount; ++iProp) {
          var prop= Properties[ (int)iProp ];

          if(iProp != 0)
            pIProp= MarshalHelper.MakePtr( pIProp, DBStructProps.DBPROP.SizeOf );

          prop.status= (DBPROPSTATUS)MarshalHelper.ReadUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwStatus );
        }
      } finally {
        if(tryDangerousAddRef)
          this.DangerousRelease();
      }

      return;
    }
    /// <summary>
    /// Reads the status of the first DBPROP only, matching the single-property Create.
    /// </summary>
    public void GetStatus( TDBProperty Property ) {
      var tryDangerousAddRef= false;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        this.DangerousAddRef( ref tryDangerousAddRef );

        var pIProp= MarshalHelper.MakePtr( handle, m_MemoryMap.OffsetOf_Props );
        Property.status= (DBPROPSTATUS)MarshalHelper.ReadUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwStatus );
      } finally {
        if(tryDangerousAddRef)
          this.DangerousRelease();
      }

      return;
    }

    // *** IDisposable ***
    protected override  bool ReleaseMemoryData( nint mem_ptr, nuint mem_sz ) {
      // Walks the vValue field of each of PropCount DBPROPs; the first step adds the field offset
      // and each later step adds one DBPROP size. It clears each VARIANT, and a failed clear makes
      // the result false without stopping the walk. Afterwards the whole block is zeroed and the
      // installed counter is reset.
      var ret= true;
      var pIProp= MarshalHelper.MakePtr( mem_ptr, m_MemoryMap.OffsetOf_Props );
      var pEnd= IntPtr.Zero;
      for(uint iProp= 0/*iProp*/; iProp != m_MemoryMap.PropCount; ++iProp) {
        if(iProp == 0)
          pEnd= MarshalHelper.MakePtr( pIProp, DBStructProps.DBPROP.OffsetOf_vValue );
        else
          pEnd= MarshalHelper.MakePtr( pEnd, DBStructProps.DBPROP.SizeOf );

        if(HResultUtils.FAILED( VariantUtils.VariantClear__NoThrow( m_ComApiProvider, pEnd ) ))
          ret= false;
        MemoryUtils.ZeroMemory( pEnd, DBStructProps.VARIANT.SizeOf );
      }

      MemoryUtils.ZeroMemory( mem_ptr, mem_sz );
      m_cInstalledProps= 0;
      return ret;
    }

    // *** private helper functions ***
    private static tagMemoryMap Helper__GetMemoryMap( IList<TDBProperty> Properties ) {
      // A null or empty list gives an all-zero map: no sets and a total size of 0.
      if(Properties == null)
        return new tagMemoryMap();

      var PropCount= Properties.Count;
      if(PropCount == 0)
        return new tagMemoryMap();

      tagMemoryMap MemoryMap;
      MemoryMap= new();
      MemoryMap.SetCount= 1;
      MemoryMap.PropCount= ToUnsigned.Exec(PropCount);

      // A new set starts whenever an item's GUID differs from the previous item's, so only
      // adjacent items share a set. GUIDs A,A,B give 2 sets and 3 properties, while A,B,A give 3
      // sets.
      for(int i= 1, End= PropCount; i != End; ++i) {
        if(Properties[ i - 1 ].id.guid != Properties[ i ].id.guid)
          ++MemoryMap.SetCount;
      }

      Helper__CalcMemoryMapElements( ref MemoryMap );
      return MemoryMap;
    }
    /// <summary>
    /// Single-property form: one set and one property.
    /// </summary>
    private static tagMemoryMap Helper__GetMemoryMap( TDBProperty Property ) {
      tagMemoryMap MemoryMap;
        MemoryMap= new();
        MemoryMap.SetCount= 1;
        MemoryMap.PropCount= 1;
      Helper__CalcMemoryMapElements( ref MemoryMap );
      return MemoryMap;
    }
    /// <summary>
    /// Lays out the block with the DBPROPSET array at offset 0 and the DBPROP array starting where
    /// the set array ends, rounded up to MemoryAlign. For 2 sets and 3 properties, OffsetOf_Props
    /// is 2 × DBPROPSET size rounded up, and TotalMemSize adds 3 × DBPROP size to that. Each
    /// addition is checked first, and AlignMemSize reporting failure also raises the overflow
    /// error.
    /// </summary>
    private static void Helper__CalcMemoryMapElements( ref tagMemoryMap MemoryMap ) {
      var Size= UIntPtrUtils.Zero;
      var Max = UIntPtrUtils.MaxValue;

      MemoryMap.OffsetOf_Sets= UIntPtrUtils.ToUIntPtr( Size );
      // Dividing the remaining room by the struct size, rather than multiplying the count by it,
      // detects overflow without the check itself overflowing.
      if((Max - Size)/ DBStructProps.DBPROPSET.SizeOf < MemoryMap.SetCount)
        Helper__ThrowError_MemSizeOverflow();

        Size+= UIntPtrUtils.nMult( MemoryMap.SetCount, DBStructProps.DBPROPSET.SizeOf );
      if(!AlignMemSize.Exec( ref Size, DBStructProps.MemoryAlign ))
        Helper__ThrowError_MemSizeOverflow();

      MemoryMap.OffsetOf_Props= UIntPtrUtils.ToUIntPtr( Size );
      if((Max - Size)/ DBStructProps.DBPROP.SizeOf < MemoryMap.PropCount)
        Helper__ThrowError_MemSizeOverflow();
        Size+= UIntPtrUtils.nMult( MemoryMap.PropCount, DBStructProps.DBPROP.SizeOf );

      MemoryMap.TotalMemSize= UIntPtrUtils.ToUIntPtr( Size );
    }
    private static void Helper__ThrowError_MemSizeOverflow() {
      com.throw_sys_error.overflow_of_memory_size( com_err_src_id.oledb__TDBPropertySet_Buffer2 );
    }

    // *** private implementation ***
    private const com_err_src_id c_src_id= com_err_src_id.oledb__TDBPropertySet_Buffer2;

    /// <summary>
    /// Layout of the block; all fields zero means an empty buffer.
    /// </summary>
    private struct tagMemoryMap {
      public UInt32 SetCount;
      public UInt32 PropCount;
      public nuint OffsetOf_Sets;
      public nuint OffsetOf_Props;
      public nuint TotalMemSize;
    };

    private readonly IComApiProvider m_ComApiProvider;
    private readonly tagMemoryMap m_MemoryMap;
    /// <summary>
    /// Number of DBPROPs written so far; FinalConstructor uses it as the running index into the
    /// input list.
    /// </summary>
    private UInt32 m_cInstalledProps;

    private TDBPropertySet_Buffer2( IComApiProvider comApiProvider, ref tagMemoryMap MemoryMap ):
      base( MemoryMap.TotalMemSize )
    {
      m_ComApiProvider= comApiProvider;
      m_MemoryMap= MemoryMap;
    }
    /// <summary>
    /// Fills the sets in order. Each set's rgProperties points at the next free DBPROP slot, and
    /// the inner loop consumes list items while their GUID matches the set's first item, then
    /// writes the consumed count as cProperties. pIProp is left on the last slot written, so the
    /// step at the start of the next set moves it to the first free slot. For GUIDs A,A,B, set 0
    /// gets slots 0–1 with count 2 and set 1 gets slot 2 with count 1. The list must be the same
    /// one the map was computed from, or the set boundaries would not match.
    /// </summary>
    private void FinalConstructor( IList<TDBProperty> Properties ) {
      // Empty input: there is nothing to write.
      if(m_MemoryMap.TotalMemSize == UIntPtr.Zero)
        return;

      var mem_ptr= handle;
      var pISet_Begin= MarshalHelper.MakePtr( mem_ptr, m_MemoryMap.OffsetOf_Sets );
      var prop_buffer= MarshalHelper.MakePtr( mem_ptr, m_MemoryMap.OffsetOf_Props );
      var pISet= pISet_Begin;
      var pIProp= prop_buffer;
      for(uint iSet= 0/*iSet*/; iSet != m_MemoryMap.SetCount; ++iSet) {
        if(iSet != 0) {
          pISet= MarshalHelper.MakePtr( pISet, DBStructProps.DBPROPSET.SizeOf );
          pIProp= MarshalHelper.MakePtr( pIProp, DBStructProps.DBPROP.SizeOf );
        }
        var curProp= Properties[ (int)m_cInstalledProps ];

        MarshalHelper.WriteGuid( pISet, DBStructProps.DBPROPSET.OffsetOf_guidPropertySet, curProp.id.guid );
        MarshalHelper.WriteIntPtr( pISet, DBStructProps.DBPROPSET.OffsetOf_rgProperties, pIProp );

        uint curPropCount= 0;
        while(m_cInstalledProps != m_MemoryMap.PropCount) {
          var newProp= Properties[ (int)m_cInstalledProps ];
          if(newProp.id.guid != curProp.id.guid)
            break;

          if(curPropCount != 0)
            pIProp= MarshalHelper.MakePtr( pIProp, DBStructProps.DBPROP.SizeOf );
          MarshalHelper.WriteUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwPropertyID,      newProp.id.id );
          MarshalHelper.WriteUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwOptions,   (uint)newProp.options );
          MarshalHelper.WriteUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwStatus,    (uint)newProp.status );
          MarshalHelper.WriteVariant( pIProp, DBStructProps.DBPROP.OffsetOf_vValue, newProp.value, false );

          ++m_cInstalledProps;
          ++curPropCount;
        }
        MarshalHelper.WriteUInt32( pISet, DBStructProps.DBPROPSET.OffsetOf_cProperties, curPropCount );
      }
    }
    /// <summary>
    /// Writes a single set with cProperties 1 that points at the single DBPROP.
    /// </summary>
    private void FinalConstructor( TDBProperty Property ) {
      var mem_ptr= handle;
      var pISet= MarshalHelper.MakePtr( mem_ptr, m_MemoryMap.OffsetOf_Sets );
      var pIProp= MarshalHelper.MakePtr( mem_ptr, m_MemoryMap.OffsetOf_Props );
      MarshalHelper.WriteGuid( pISet, DBStructProps.DBPROPSET.OffsetOf_guidPropertySet, Property.id.guid );
      MarshalHelper.WriteIntPtr( pISet, DBStructProps.DBPROPSET.OffsetOf_rgProperties, pIProp );

      MarshalHelper.WriteUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwPropertyID,      Property.id.id );
      MarshalHelper.WriteUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwOptions,   (uint)Property.options );
      MarshalHelper.WriteUInt32( pIProp, DBStructProps.DBPROP.OffsetOf_dwStatus,    (uint)Property.status );
      MarshalHelper.WriteVariant( pIProp, DBStructProps.DBPROP.OffsetOf_vValue, Property.value, false );

      m_cInstalledProps= 1;
      MarshalHelper.WriteUInt32( pISet, DBStructProps.DBPROPSET.OffsetOf_cProperties, 1 );
    }
  };
}
