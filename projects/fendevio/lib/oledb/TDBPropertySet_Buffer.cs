/*
 * Wraps the DBPROPSET array that an OLE DB provider returns from GetProperties, on either
 * IDBProperties or ICommandProperties, in a SafeHandle that owns that array. Each Create overload
 * passes an optional property-ID request buffer to the provider and stores the returned set count
 * and array pointer directly in the new instance. GetValues then flattens the nested sets into a
 * list of TDBProperty. ReleaseHandle clears each property VARIANT and frees the inner and outer
 * arrays with CoTaskMemFree through the shared IComApiProvider. Reading and freeing both walk
 * exactly m_SetCount sets, so that count must stay paired with the pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security.Permissions;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.win32;

namespace fendevio.lib.oledb {
  /// <summary>
  /// Created with ownsHandle set to true, so disposal or finalization calls ReleaseHandle whenever
  /// handle is non-zero.
  /// </summary>
  public sealed class TDBPropertySet_Buffer: SafeHandle {
    /// <summary>
    /// Asks the provider for the properties named in pPropIDSets; when pPropIDSets is null it
    /// passes a count of 0 and a null pointer instead. The request buffer is AddRef'd for the
    /// length of the call so it cannot be released while the provider reads it, and it is released
    /// in the outer finally only if the AddRef succeeded.
    /// </summary>
    public static TDBPropertySet_Buffer Create( t_com_call_ctx call_ctx, IDBProperties pIDBProperties, TDBPropIDSet_Buffer pPropIDSets ) {
      var Buffer= new TDBPropertySet_Buffer( call_ctx.ComApiProvider );
      var tryDangerousAddRef= false;
      UInt32 PropSetCount= 0;
      nint pPropIDSetsData= IntPtr.Zero;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        if(pPropIDSets != null) {
          pPropIDSets.DangerousAddRef( ref tryDangerousAddRef );
          PropSetCount= pPropIDSets.PropSetCount;
          pPropIDSetsData= pPropIDSets.DangerousGetHandle();
        }
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
        } finally {
          // The call runs in a finally block of a constrained region so a thread abort cannot fall
          // between the provider allocating the array and the pointer being stored in handle,
          // which would leave the array unowned.
          pIDBProperties.GetProperties( call_ctx, PropSetCount, pPropIDSetsData, out Buffer.m_SetCount, out Buffer.handle );
        }
      } finally {
        if(tryDangerousAddRef)
          pPropIDSets.DangerousRelease();
      }
      return Buffer;
    }
    /// <summary>
    /// Same steps as the IDBProperties overload, but the call goes to
    /// ICommandProperties.GetProperties.
    /// </summary>
    public static TDBPropertySet_Buffer Create( t_com_call_ctx call_ctx, ICommandProperties pICommandProperties, TDBPropIDSet_Buffer pPropIDSets ) {
      var Buffer= new TDBPropertySet_Buffer( call_ctx.ComApiProvider );
      var tryDangerousAddRef= false;
      UInt32 PropSetCount= 0;
      nint pPropIDSetsData= IntPtr.Zero;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        if(pPropIDSets != null) {
          pPropIDSets.DangerousAddRef( ref tryDangerousAddRef );
          PropSetCount= pPropIDSets.PropSetCount;
          pPropIDSetsData= pPropIDSets.DangerousGetHandle();
        }
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
        } finally {
          pICommandProperties.GetProperties( call_ctx, PropSetCount, pPropIDSetsData, out Buffer.m_SetCount, out Buffer.handle );
        }
      } finally {
        if(tryDangerousAddRef)
          pPropIDSets.DangerousRelease();
      }
      return Buffer;
    }
    /// <summary>
    /// Returns one TDBProperty per DBPROP across all sets, ordered by set and then by position in
    /// the set; for example, sets holding 3 and 1 properties give a list of 4. Each item takes its
    /// id.guid from its set's guidPropertySet. The handle is AddRef'd so a concurrent Dispose
    /// cannot free the memory during the read.
    /// </summary>
    public List<TDBProperty> GetValues() {
      var Properties= new System.Collections.Generic.List<TDBProperty>();
      var tryDangerousAddRef= false;
      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        this.DangerousAddRef( ref tryDangerousAddRef );
        // A non-zero set count with a null array raises E_FAIL carrying the count; a zero count
        // with a null array gives an empty list.
        if(m_SetCount != 0U  &&  handle == IntPtr.Zero) {
          var te= new t_com_error( HResultCode.E_FAIL, com_err_src_id.oledb__TDBPropertySet_Buffer, com_err_msg_id.oledb__null_ptr_to_DBPROPSET_array_1 );
          te.push( m_SetCount );
          te.raise();
        }
        var pISet= handle;
        for(uint iSet= 0/*iSet*/; iSet != m_SetCount; ++iSet) {
          // Sets are contiguous DBPROPSET structs, so from the second set on the pointer advances
          // by one struct size.
          if(iSet != 0)
            pISet= MarshalHelper.MakePtr( pISet, DBStructProps.DBPROPSET.SizeOf );
          var pIProp= MarshalHelper.ReadIntPtr(  pISet, DBStructProps.DBPROPSET.OffsetOf_rgProperties );
          var PropCount= MarshalHelper.ReadUInt32( pISet, DBStructProps.DBPROPSET.OffsetOf_cProperties );
          var PropSetId= MarshalHelper.ReadStructure<Guid>( pISet, DBStructProps.DBPROPSET.OffsetOf_guidPropertySet );
          // The same rule applies per set: a non-zero cProperties with no rgProperties array
          // raises E_FAIL carrying the set GUID and the count.
          if(PropCount != 0  &&  pIProp == IntPtr.Zero) {
            var te= new t_com_error( HResultCode.E_FAIL, com_err_src_id.oledb__TDBPropertySet_Buffer, com_err_msg_id.oledb__null_ptr_in_DBPROPSET_data_2 );
            te.push( PropSetId.ToString() ).push( PropCount ).raise();
          }
          var pEnd= pIProp;
          for(uint iIndexInSet= 0/*iIndexInSet*/; iIndexInSet != PropCount; ++iIndexInSet) {
            if(iIndexInSet != 0)
              pEnd= MarshalHelper.MakePtr( pEnd, DBStructProps.DBPROP.SizeOf );

            var prop= new TDBProperty();
            prop.id.guid= PropSetId;
            prop.id.id= MarshalHelper.ReadUInt32( pEnd, DBStructProps.DBPROP.OffsetOf_dwPropertyID ); 
            prop.options= (DBPROPOPTIONS)MarshalHelper.ReadUInt32( pEnd, DBStructProps.DBPROP.OffsetOf_dwOptions );
            prop.status= (DBPROPSTATUS)MarshalHelper.ReadUInt32( pEnd, DBStructProps.DBPROP.OffsetOf_dwStatus );
            prop.value= MarshalHelper.ReadVariant( pEnd, DBStructProps.DBPROP.OffsetOf_vValue );

            Properties.Add( prop );
          }
        }
      } finally {
        if(tryDangerousAddRef)
          DangerousRelease();
      }

      return Properties;
    }

    /// <summary>
    /// Only a null array pointer counts as invalid; the set count plays no part.
    /// </summary>
    public override  bool IsInvalid {
      get { return handle == IntPtr.Zero; }
    }

    /// <summary>
    /// handle is zeroed before the walk so that a repeated call sees null and does nothing. The
    /// method returns false if any VariantClear did not return S_OK, but it still frees all
    /// remaining memory.
    /// </summary>
    protected override  bool ReleaseHandle() {
      var ret= true;
      var ptr= handle;
      handle= IntPtr.Zero;
      if(ptr != IntPtr.Zero) {
        var pISet= ptr;
        for(uint iSet= 0/*iSet*/; iSet != m_SetCount; ++iSet) {
          if(iSet != 0)
            pISet= MarshalHelper.MakePtr( pISet, DBStructProps.DBPROPSET.SizeOf );
          var PropCount= MarshalHelper.ReadUInt32( pISet, DBStructProps.DBPROPSET.OffsetOf_cProperties );
          var pIProp= MarshalHelper.ReadIntPtr(  pISet, DBStructProps.DBPROPSET.OffsetOf_rgProperties );
          if(pIProp != IntPtr.Zero) {
            var PropEnd= pIProp;
            for(uint iIndexInSet= 0/*iIndexInSet*/; iIndexInSet != PropCount; ++iIndexInSet) {
              // The first step moves to the vValue field of element 0, and each later step adds
              // one DBPROP size, so PropEnd always lands on the vValue of the next element.
              if(iIndexInSet == 0)
                PropEnd= MarshalHelper.MakePtr( PropEnd, DBStructProps.DBPROP.OffsetOf_vValue );
              else
                PropEnd= MarshalHelper.MakePtr( PropEnd, DBStructProps.DBPROP.SizeOf );

              if(VariantUtils.VariantClear__NoThrow( m_ComApiProvider, PropEnd ) != HResultCode.S_OK)
                ret= false;
              // After VariantClear the slot is zeroed, so the memory holds no leftover value
              // before it is freed.
              MemoryUtils.ZeroMemory( PropEnd, DBStructProps.VARIANT.SizeOf );
            }

            // Each set's rgProperties is a separate allocation and is freed before the outer
            // DBPROPSET array.
            m_ComApiProvider.CoTaskMemFree( pIProp );
          }

          MemoryUtils.ZeroMemory( pISet, DBStructProps.DBPROPSET.SizeOf );
        }
        m_ComApiProvider.CoTaskMemFree( ptr );
      }
      return ret;
    }

    // *** private implementation ***
    private readonly IComApiProvider m_ComApiProvider;
    /// <summary>
    /// Number of DBPROPSET entries returned with handle; it bounds every walk over the array.
    /// </summary>
    private UInt32 m_SetCount;

    private TDBPropertySet_Buffer( IComApiProvider comApiProvider ):
      base( IntPtr.Zero, true )
    {
      m_ComApiProvider= comApiProvider;
    }
  };
}
