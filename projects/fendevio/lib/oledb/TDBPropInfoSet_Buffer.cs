/*
 * Wraps the DBPROPINFOSET array that an OLE DB provider returns from GetPropertyInfo or
 * GetCreationProperties, along with the provider's description string buffer, and turns it into
 * TDBPropertyInfo objects. Create asks the provider for this information, optionally narrowed by a
 * TDBPropIDSet_Buffer that is kept referenced during the call, and stores the returned count and
 * pointers straight into a new instance. GetValues only reads the native sets and entries, so it
 * can run more than once before disposal. ReleaseHandle clears each entry's VARIANT and frees the
 * per-set arrays, the set array and the description buffer through the COM API provider. It also
 * frees the scratch VARIANT allocated in the constructor.
 */
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;
using fendevio.lib.win32;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;




namespace fendevio.lib.oledb
{


/// <summary>
/// Managed copy of one DBPROPINFO entry, keyed by property set GUID and numeric ID.
/// </summary>
public class  TDBPropertyInfo
{
// F I E L D S ;
  public  TDBPropertyID    id ;
  public  DBPROPFLAGS    flags ;
  public  VarTypeCode  vt_type ;

  /// <summary>
  /// GetValues fills this from the entry's vValues VARIANT.
  /// </summary>
  public  object  supported_values ;

  public  object  default_value ;

  /// <summary>
  /// Changed only through the name setter, which keeps this field and m_name_lower_case in step.
  /// </summary>
  string  m_name ;

  string  m_name_lower_case ;

// P R O P E R T I E S ;
  public string  name
  {
    get
    {
      return  m_name ;

    }//get ;
    set
    {
      // A null name is stored as an empty string, so neither name nor name_lower_case is null
      // after any assignment.
      if ( value == null )
      {
        value = string.Empty ;

      }//if ;

      // Lower-casing uses the invariant culture, so the result does not depend on the thread's
      // culture; for example, "DataSource" gives "datasource".
      var  l = value.ToLower( CultureInfo.InvariantCulture ) ;

      m_name = value ;

      m_name_lower_case = l ;

    }//set ;

  }//name ;


  public string  name_lower_case
  {
    get
    {
      return  m_name_lower_case ;

    }//get ;

  }//name_lower_case ;

}//TDBPropertyInfo ;





public class TDBPropInfoSet_Buffer : SafeHandle
{
  //--------------------------------------------------------------------------
  //
  //
  //
  //
  //
  //
  //
  //    C O N S T
  //
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------

  private  const  com_err_src_id  c_src_id  =  com_err_src_id.oledb__TDBPropInfoSet_Buffer ;



  //--------------------------------------------------------------------------
  //
  //
  //
  //
  //
  //
  //
  //    F I E L D S
  //
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------

  private readonly  IComApiProvider  m_ComApiProvider ;

  /// <summary>
  /// Number of DBPROPINFOSET records at handle, as the provider returned it.
  /// </summary>
  private  uint  m_SetCount ;

  /// <summary>
  /// Description strings returned alongside the sets; each entry's description pointer refers into
  /// this buffer.
  /// </summary>
  private  IntPtr  m_pDescBuffer = IntPtr.Zero ;
  /// <summary>
  /// A VARIANT-sized scratch block that ReleaseHandle copies each entry's value into before
  /// clearing it.
  /// </summary>
  private  IntPtr  m_pvValuesBuf = IntPtr.Zero ;



  //--------------------------------------------------------------------------
  //
  //
  //
  //
  //
  //
  //
  //    C O N S T R U C T O R S
  //
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------

  private TDBPropInfoSet_Buffer ( IComApiProvider  comApiProvider )

    : base( IntPtr.Zero , true )  //owns_handle
  {
    m_ComApiProvider = comApiProvider ;

    RuntimeHelpers.PrepareConstrainedRegions() ;
    try
    {

    }
    finally
    {
      // Allocating inside a finally block keeps the allocation and the store into the field from
      // being split apart by a thread abort.
      m_pvValuesBuf = MemoryUtils.AllocMemory( DBStructProps.VARIANT.SizeOf ) ;
    }

  }//TDBPropInfoSet_Buffer



  //--------------------------------------------------------------------------
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //    S T A T I C   M E T H O D S
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------

  public static TDBPropInfoSet_Buffer Create (
          t_com_call_ctx  call_ctx ,
          IDBProperties   pIDBProperties ,
          TDBPropIDSet_Buffer   pPropIDSets
  )
  {
    var  ret = new TDBPropInfoSet_Buffer(call_ctx.ComApiProvider) ;

    bool  DangerousAddRef_succeeded = false ;

    // With no ID set buffer, the provider is called with a zero count and a null pointer.
    uint  PropIDSets_Count = 0 ;

    IntPtr  PropIDSets_Ptr = IntPtr.Zero ;


    RuntimeHelpers.PrepareConstrainedRegions() ;
    try
    {
      if ( pPropIDSets != null )
      {
        // AddRef keeps the ID set block from being released while the provider reads it through
        // the raw pointer. DangerousAddRef_succeeded records whether the matching release in the
        // outer finally is owed.
        pPropIDSets.DangerousAddRef( ref  DangerousAddRef_succeeded ) ;

        PropIDSets_Count = pPropIDSets.PropSetCount ;

        PropIDSets_Ptr   = pPropIDSets.DangerousGetHandle() ;

      }//if ;

      RuntimeHelpers.PrepareConstrainedRegions() ;
      try
      {
      }
      finally
      {
        // The provider writes the set count, the set array and the description buffer straight
        // into ret's fields. Doing this inside a finally block means that once the call returns,
        // ret owns those pointers and ReleaseHandle frees them.
        pIDBProperties.GetPropertyInfo(
                call_ctx ,
                PropIDSets_Count ,
                PropIDSets_Ptr ,

                out  ret.m_SetCount ,
                out  ret.handle ,
                out  ret.m_pDescBuffer
        );

      }//finally ;

    }//try ;
    finally
    {
      if ( DangerousAddRef_succeeded )
      {
        pPropIDSets.DangerousRelease() ;

      }//if ;

    }//finally ;


    return  ret ;

  }//Create(1)


  public static TDBPropInfoSet_Buffer Create (
          t_com_call_ctx  call_ctx ,
          IDBDataSourceAdmin    pIDBDataSourceAdmin ,
          TDBPropIDSet_Buffer   pPropIDSets
  )
  {
    // Same steps as the IDBProperties overload, except that the information comes from
    // GetCreationProperties.
    var  ret = new  TDBPropInfoSet_Buffer( call_ctx.ComApiProvider );

    bool DangerousAddRef_succeeded = false ;

    uint  PropIDSets_Count = 0 ;

    IntPtr  PropIDSets_Ptr = IntPtr.Zero ;

    RuntimeHelpers.PrepareConstrainedRegions() ;
    try
    {
      if (pPropIDSets != null) {
        pPropIDSets.DangerousAddRef(ref DangerousAddRef_succeeded) ;
        PropIDSets_Count = pPropIDSets.PropSetCount;
        PropIDSets_Ptr = pPropIDSets.DangerousGetHandle() ;
      }//if ;
      RuntimeHelpers.PrepareConstrainedRegions() ;
      try {
      } finally {
        pIDBDataSourceAdmin.GetCreationProperties(call_ctx,PropIDSets_Count,PropIDSets_Ptr,out ret.m_SetCount,out ret.handle,out ret.m_pDescBuffer) ;
      }//finally ;
    } finally {
      if (DangerousAddRef_succeeded) {
        pPropIDSets.DangerousRelease() ;
      }//if ;
    }//finally ;
    return  ret ;
  }//Create(1)


  public List<TDBPropertyInfo>  GetValues ()
  {
    var  ret = new List<TDBPropertyInfo>() ;
    bool DangerousAddRef_succeeded = false ;
    RuntimeHelpers.PrepareConstrainedRegions() ;
    try
    {
      // Holding a reference keeps ReleaseHandle from running while the native arrays are being
      // read.
      DangerousAddRef( ref  DangerousAddRef_succeeded ) ;

      // A nonzero set count paired with a null array raises E_FAIL, with the count as its
      // argument.
      if ( m_SetCount != 0 && handle == IntPtr.Zero )
      {
        new t_com_error(
                    HResultCode.E_FAIL ,
                    c_src_id ,
                    com_err_msg_id.oledb__null_ptr_to_DBPROPINFOSET_array_1
        ).push( m_SetCount ).raise();
      }//if :  not allocated .

      var  propInf  = handle ;

      for ( uint setIdx = 0 ; checked( setIdx != m_SetCount ) ; setIdx ++ )
      {
        if ( setIdx != 0 )
        {
          // Moves one DBPROPINFOSET record forward for each set after the first.
          propInf = MarshalHelper.MakePtr( propInf , DBStructProps.DBPROPINFOSET.SizeOf ) ;
         }

        var  begin     = MarshalHelper.ReadIntPtr( propInf , DBStructProps.DBPROPINFOSET.OffsetOf_rgPropertyInfos ) ;
        var  propCount = MarshalHelper.ReadUInt32( propInf , DBStructProps.DBPROPINFOSET.OffsetOf_cPropertyInfos ) ;
        var  guid      = MarshalHelper.ReadStructure<Guid>( propInf , DBStructProps.DBPROPINFOSET.OffsetOf_guidPropertySet ) ;
 
        // Same check one level down: a set that claims entries but has a null entry array raises
        // E_FAIL, with the set GUID and the count.
        if ( propCount != 0 && begin == IntPtr.Zero )
        {
          new t_com_error(
                      HResultCode.E_FAIL ,
                      c_src_id ,
                      com_err_msg_id.oledb__null_ptr_in_DBPROPINFOSET_data_2
          ).push( guid.ToString() ).push( propCount ).raise();
        } //if ;
        var  ptr = begin;

        for ( uint idx = 0 ; checked( idx != propCount ) ; idx ++ )
        {
          if ( idx != 0 )
          {
            ptr = MarshalHelper.MakePtr( ptr , DBStructProps.DBPROPINFO.SizeOf ) ;
          }//if ;

          // Each entry takes the GUID of the set that contains it.
          var pi = new TDBPropertyInfo() ;
          pi.id.guid = guid ;

          // The name is read from the entry's description string into a managed string, so it
          // remains usable after m_pDescBuffer is freed.
          pi.name    = MarshalHelper.ReadStringUnicodeByPtr(ptr, DBStructProps.DBPROPINFO.OffsetOf_pwszDescription);
          pi.id.id    = MarshalHelper.ReadUInt32( ptr , DBStructProps.DBPROPINFO.OffsetOf_dwPropertyID ) ;
          pi.flags    = (DBPROPFLAGS)MarshalHelper.ReadUInt32(ptr, DBStructProps.DBPROPINFO.OffsetOf_dwFlags);

          pi.vt_type  = (VarTypeCode)MarshalHelper.ReadUInt16( ptr , DBStructProps.DBPROPINFO.OffsetOf_vtType ) ;

          // GetValues clears nothing itself; every entry's VARIANT is cleared later, in
          // ReleaseHandle.
          pi.supported_values = MarshalHelper.ReadVariant(ptr, DBStructProps.DBPROPINFO.OffsetOf_vValues);

          ret.Add( pi ) ;

        }//for ;

      }//for ;

    }//try ;
    finally
    {
      if ( DangerousAddRef_succeeded )
      {
        DangerousRelease() ;
      }//if ;
    }//finally ;





    return ret ;
  }//GetValues(..)



  //--------------------------------------------------------------------------
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //    P R O P E R T I E S
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------

  //--------------------------------------------------------------------------
  //
  //    I s I n v a l i d                                 [ P R O P ]
  //
  //--------------------------------------------------------------------------
  public override bool  IsInvalid
  {
    get
    {
      // The handle counts as invalid only when all three pointers are zero, so ReleaseHandle still
      // runs when only the scratch VARIANT or only the description buffer was allocated.
      return  handle == IntPtr.Zero && m_pDescBuffer == IntPtr.Zero && m_pvValuesBuf == IntPtr.Zero ;
    }//get ;
  }//IsInvalid ;



  //--------------------------------------------------------------------------
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //    M E T H O D S
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------

  //--------------------------------------------------------------------------
  //
  //    R e l e a s e H a n d l e                         [ p r o t e c t e d     o v e r r i d e ]
  //
  //--------------------------------------------------------------------------
  protected override bool  ReleaseHandle ()
  {

  //
  //    ReleaseHandle
  //    解放処理を実装します。
  //
  //    ◆ 戻り値
  //      Boolean
  //        成功した場合：
  //          true
  //        失敗した場合：
  //          false


    // 結果
    var  ret = true ;

    var  pset_base = handle ;


    // handle is cleared before any freeing begins, so the field no longer holds the set array
    // pointer during the release.
    handle = IntPtr.Zero ;


    if ( pset_base != IntPtr.Zero )
    {
      var  pset = pset_base ;

      // propinfoset の解放

      for ( uint  set_idx = 0 ; set_idx < m_SetCount ; set_idx ++ )
      {
        if ( set_idx != 0 )
        {
          pset = MarshalHelper.MakePtr( pset , DBStructProps.DBPROPINFOSET.SizeOf ) ;
        }//if ;



        // propinfo の解放
        {
          // Each set's rgPropertyInfos array is a separate provider allocation.
          var  pinf_base = MarshalHelper.ReadIntPtr( pset , DBStructProps.DBPROPINFOSET.OffsetOf_rgPropertyInfos ) ;

          if ( pinf_base != IntPtr.Zero )
          {
            var  pinf_cnt  = MarshalHelper.ReadUInt32( pset , DBStructProps.DBPROPINFOSET.OffsetOf_cPropertyInfos ) ;

            var  pvvalues = IntPtr.Zero ;


            for ( uint  prop_idx = 0 ; prop_idx < pinf_cnt ; prop_idx ++ )
            {
              // pvvalues tracks the vValues field of each entry: the first sits at its offset
              // within entry 0, and each later one is one DBPROPINFO further on.
              if ( prop_idx == 0 )
              {
                pvvalues = MarshalHelper.MakePtr( pinf_base , DBStructProps.DBPROPINFO.OffsetOf_vValues ) ;
              }
              else
              {
                pvvalues = MarshalHelper.MakePtr( pvvalues , DBStructProps.DBPROPINFO.SizeOf ) ;
              }//if ;


              // The entry's VARIANT is copied into the scratch block and cleared there. A failed
              // clear makes the whole release return false, but the walk continues.
              MemoryUtils.MoveMemory( m_pvValuesBuf , pvvalues , DBStructProps.VARIANT.SizeOf ) ;


              if ( VariantUtils.VariantClear__NoThrow( m_ComApiProvider , m_pvValuesBuf ) != HResultCode.S_OK )
              {
                ret = false ;

              }//if ;


              // The original slot is zeroed afterwards, so it no longer holds the cleared value.
              MemoryUtils.ZeroMemory( pvvalues , DBStructProps.VARIANT.SizeOf ) ;

            }//for ;

          }//if ;

          // The entry array is freed only after all of its VARIANTs have been cleared.
          m_ComApiProvider.CoTaskMemFree( pinf_base ) ;

        }//block

        // The set record is zeroed before the set array itself is freed.
        MemoryUtils.ZeroMemory( pset , DBStructProps.DBPROPINFOSET.SizeOf ) ;
      }//for ;



      //
      // propinfoset を開放する
      //

      m_ComApiProvider.CoTaskMemFree( pset_base ) ;
    }//if ;


    // The count is reset together with the handle.
    m_SetCount = 0 ;


    var  ptr = m_pDescBuffer ;

    m_pDescBuffer = IntPtr.Zero ;

    if ( ptr != IntPtr.Zero )
    {
      // The description buffer is freed after the sets and entries that refer into it.
      m_ComApiProvider.CoTaskMemFree( ptr ) ;

    }//if ;



    ptr = m_pvValuesBuf ;

    m_pvValuesBuf = IntPtr.Zero ;

    if ( ptr != IntPtr.Zero )
    {
      // The scratch block came from MemoryUtils.AllocMemory in the constructor and goes back
      // through the matching FreeMemory.
      MemoryUtils.FreeMemory( ptr ) ;

    }//if ;




    // 返す

    return ret;

  }//ReleaseHandle




}//TDBPropInfoSet_Buffer ;





}//fendevio.lib.oledb ;
