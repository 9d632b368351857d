/*
 * Builds one unmanaged block that holds an OLE DB DBPROPIDSET array followed by the DBPROPID
 * values those records point into, ready to pass to provider calls that take property ID sets.
 * Each Create overload first computes a tagMemoryMap from its input, checking for overflow as it
 * goes: the counts, the byte offsets and the total size. It hands that size to the base buffer and
 * then, unless the map counts no sets, writes the set records and IDs through the buffer handle at
 * the map's offsets. The GUID-only overloads write sets with a null ID pointer and a zero count.
 * The map is kept in the instance so that PropSetCount can report how many set records the block
 * holds.
 */
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.structure;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;




namespace fendevio.lib.oledb
{


public class TDBPropIDSet_Buffer : TDBBuffer
{
  //--------------------------------------------------------------------------
  //
  //
  //    C O N S T
  //
  //
  //--------------------------------------------------------------------------
  private  const  com_err_src_id  c_src_id  =  com_err_src_id.oledb__TDBPropertyIDSet_Buffer ;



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

  private readonly  tagMemoryMap  m_MemoryMap ;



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

  private TDBPropIDSet_Buffer ( ref tagMemoryMap  MemoryMap ) : base(MemoryMap.TotalMemSize)
  {
    // The base buffer is already sized from this map's TotalMemSize, so the offsets kept here fall
    // inside that allocation.
    m_MemoryMap = MemoryMap ;

  }//TDBPropIDSet_Buffer



  //--------------------------------------------------------------------------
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
  //--------------------------------------------------------------------------

  public static TDBPropIDSet_Buffer Create ( Guid  propSetID ,  uint  propID )
  {
    // One set record sits at offset 0, and a single DBPROPID follows it, aligned to the DBPROPID
    // size.
    var  MemoryMap = Helper__BuildMemoryMap__OneProp() ;

    var  ret = new TDBPropIDSet_Buffer(ref MemoryMap) ;

    // p is the start of the block, and each pointer below is that start plus a map offset.
    var  p = ret.DangerousGetHandle() ;


    var  pPropSet = MarshalHelper.MakePtr( p , MemoryMap.OffsetOf_PropSetIDs ) ;
    var  pPropID  = MarshalHelper.MakePtr( p , MemoryMap.OffsetOf_PropIDs    ) ;

    // The set's rgPropertyIDs points at the ID slot inside the same block, so the block must stay
    // alive while a provider reads it.
    MarshalHelper.WriteIntPtr(
            pPropSet ,
            DBStructProps.DBPROPIDSET.OffsetOf_rgPropertyIDs ,
            pPropID
    );

    MarshalHelper.WriteUInt32(
            pPropSet ,
            DBStructProps.DBPROPIDSET.OffsetOf_cPropertyIDs ,
            1
    );

    MarshalHelper.WriteGuid(
            pPropSet ,
            DBStructProps.DBPROPIDSET.OffsetOf_guidPropertySet ,
            propSetID
    );

    // The single ID goes at offset 0 of its slot, which makes it the first and only element of the
    // set's ID array.
    MarshalHelper.WriteUInt32(
            pPropID ,
            0 ,
            propID
    );


    return  ret ;

  }//Create(2)

  public static TDBPropIDSet_Buffer Create ( TDBPropertyID  propertyID )
  {
    // Splits the property ID into its set GUID and its numeric ID, then builds the one-property
    // block.
    return  Create(propertyID.guid , propertyID.id) ;

  }//Create(1)


  public static TDBPropIDSet_Buffer Create ( Guid  propertySetID )
  {
    var  MemoryMap = Helper__BuildMemoryMap__OneSet() ;

    var  ret = new TDBPropIDSet_Buffer(ref MemoryMap) ;

    // The set names only the GUID and carries no ID list.
    Helper__Fill_PROPSETID( ret.handle , propertySetID ) ;


    return  ret ;

  }//Create(1)


  public static TDBPropIDSet_Buffer Create ( IList<Guid>  propertySetIDs )
  {
    var  MemoryMap = Helper__BuildMemoryMap(propertySetIDs) ;


    var  ret = new TDBPropIDSet_Buffer(ref MemoryMap) ;

    // A null or empty list yields a map with zero sets and zero size, so the buffer comes back
    // with no record written.
    if ( MemoryMap.cPropSetIDs == 0 )
    {
      return  ret ;

    }//if ;


    // The walk starts at the block's start rather than at OffsetOf_PropSetIDs, and the two agree
    // because this overload's map builder never sets that offset, leaving it zero.
    var  p = ret.handle ;

    for ( int  idx = 0 , n = propertySetIDs.Count ; idx != n ; idx ++ )
    {
      if ( idx != 0 )
      {
        // The pointer moves one DBPROPIDSET record forward for each GUID after the first, so the
        // third GUID lands at twice the record size.
        p = MarshalHelper.MakePtr( p , DBStructProps.DBPROPIDSET.SizeOf ) ;

      }//if ;


      Helper__Fill_PROPSETID( p , propertySetIDs[idx] ) ;

    }//for ;


    return  ret ;

  }//Create(1)


  public static TDBPropIDSet_Buffer Create ( IList<TDBPropertyID>  propertyIDs )
  {
    // Entries that share a GUID are grouped only when they are adjacent. For GUIDs A, A, B, A the
    // map counts three sets, and the writer below produces set A with two IDs, set B with one, and
    // a second set A with one.
    var  MemoryMap = Helper__BuildMemoryMap(propertyIDs) ;


    TDBPropIDSet_Buffer  ret = null ;


    RuntimeHelpers.PrepareConstrainedRegions() ;
    // If anything throws once the buffer exists, the catch disposes it before rethrowing, so the
    // caller never receives a half-filled buffer.
    try
    {
      ret = new TDBPropIDSet_Buffer(ref MemoryMap) ;


      if ( MemoryMap.cPropSetIDs == 0 )
      {
        return  ret ;

      }//if ;


      // idx walks the input list, while set_idx counts the sets written so far and only serves to
      // skip the pointer advance on the first pass.
      int   idx = 0 ;
      int  iMax = propertyIDs.Count ;

      uint set_idx = 0 ;


      // Both cursors start at the first set record and the first ID slot.
      var   pPropSet = MarshalHelper.MakePtr( ret.handle , MemoryMap.OffsetOf_PropSetIDs ) ;
      var  pPropsIDs = MarshalHelper.MakePtr( ret.handle , MemoryMap.OffsetOf_PropIDs    ) ;

      while ( idx != iMax )
      {
        // After a run, pPropsIDs still points at the last ID written, so it moves one DBPROPID
        // forward to where the next run begins. With A, A, B, the B run starts at the third ID
        // slot.
        if ( set_idx != 0 )
        {
          pPropSet = MarshalHelper.MakePtr( pPropSet , DBStructProps.DBPROPIDSET.SizeOf ) ;

          pPropsIDs = MarshalHelper.MakePtr( pPropsIDs , DBStructProps.SizeOf__DBPROPID ) ;

        }//if ;



        // The GUID of the first entry not yet written becomes this set's GUID.
        var  poSetGuid = propertyIDs[idx].guid ;

        MarshalHelper.WriteGuid(
                pPropSet ,
                DBStructProps.DBPROPIDSET.OffsetOf_guidPropertySet ,
                poSetGuid
        );

        // The set's ID array pointer is stored before its IDs are written, and its count is filled
        // in once the run ends.
        MarshalHelper.WriteIntPtr(
                pPropSet ,
                DBStructProps.DBPROPIDSET.OffsetOf_rgPropertyIDs ,
                pPropsIDs
        );



        uint  propID_idx = 0 ;

        // Consumes the run of consecutive entries that share poSetGuid. It stops at the first
        // differing GUID or at the end of the list, leaving idx at the start of the next run.
        while ( idx != iMax )
        {
          if ( propertyIDs[idx].guid != poSetGuid )
          {
            break ;

          }//if ;


          // The first ID of a run goes into the slot already positioned, and each later ID
          // advances one DBPROPID.
          if ( propID_idx != 0 )
          {
            pPropsIDs = MarshalHelper.MakePtr( pPropsIDs , DBStructProps.SizeOf__DBPROPID ) ;

          }//if ;


          MarshalHelper.DirectWriteUInt32(
                  pPropsIDs ,
                  propertyIDs[idx].id
          );


          idx         ++ ;
          propID_idx  ++ ;

        }//while ;


        // propID_idx is the run length, which is at least one because a run's first entry always
        // matches its own GUID.
        MarshalHelper.WriteUInt32(
                pPropSet ,
                DBStructProps.DBPROPIDSET.OffsetOf_cPropertyIDs ,
                propID_idx
        );


        set_idx  ++ ;

      }//while ;

    }//try ;
    catch
    {
      // ret is still null only when the constructor itself threw.
      if ( ret != null )
      {
        ret.Dispose() ;

      }//if ;

      throw ;

    }//catch ;


    return  ret ;

  }//Create(1)


  public static TDBPropIDSet_Buffer Create ( IList<TDBPropertyInfo>  properties )
  {
    // Same layout and grouping as the TDBPropertyID overload, except that it reads each entry's id
    // field, so adjacent entries with equal id.guid share a set.
    var  MemoryMap = Helper__BuildMemoryMap(properties) ;


    TDBPropIDSet_Buffer  ret = null ;


    RuntimeHelpers.PrepareConstrainedRegions() ;
    try
    {
      ret = new TDBPropIDSet_Buffer(ref MemoryMap) ;


      if ( MemoryMap.cPropSetIDs == 0 )
      {
        return  ret ;

      }//if ;


      int   idx = 0 ;
      int  iMax = properties.Count ;

      uint set_idx = 0 ;


      var   pPropSet = MarshalHelper.MakePtr( ret.handle , MemoryMap.OffsetOf_PropSetIDs ) ;
      var  pPropsIDs = MarshalHelper.MakePtr( ret.handle , MemoryMap.OffsetOf_PropIDs    ) ;

      while ( idx != iMax )
      {
        if ( set_idx != 0 )
        {
          pPropSet = MarshalHelper.MakePtr( pPropSet , DBStructProps.DBPROPIDSET.SizeOf ) ;

          pPropsIDs = MarshalHelper.MakePtr( pPropsIDs , DBStructProps.SizeOf__DBPROPID ) ;

        }//if ;



        var  poSetGuid = properties[idx].id.guid ;

        MarshalHelper.WriteGuid(
                pPropSet ,
                DBStructProps.DBPROPIDSET.OffsetOf_guidPropertySet ,
                poSetGuid
        );

        MarshalHelper.WriteIntPtr(
                pPropSet ,
                DBStructProps.DBPROPIDSET.OffsetOf_rgPropertyIDs ,
                pPropsIDs
        );



        uint  propID_idx = 0 ;

        while ( idx != iMax )
        {
          if ( properties[idx].id.guid != poSetGuid )
          {
            break ;

          }//if ;


          if ( propID_idx != 0 )
          {
            pPropsIDs = MarshalHelper.MakePtr( pPropsIDs , DBStructProps.SizeOf__DBPROPID ) ;

          }//if ;


          MarshalHelper.DirectWriteUInt32(
                  pPropsIDs ,
                  properties[idx].id.id
          );


          idx         ++ ;
          propID_idx  ++ ;

        }//while ;


        MarshalHelper.WriteUInt32(
                pPropSet ,
                DBStructProps.DBPROPIDSET.OffsetOf_cPropertyIDs ,
                propID_idx
        );


        set_idx  ++ ;

      }//while ;

    }//try ;
    catch
    {
      // Disposes the partly filled buffer before rethrowing.
      DisposeUtils.Exec( ret ) ;

      throw ;

    }//catch ;


    return  ret ;

  }//Create(1)



  //--------------------------------------------------------------------------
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
  //--------------------------------------------------------------------------

  public uint  PropSetCount
  {

    get
    {
      // This is the number of DBPROPIDSET records at the start of the block.
      // TDBPropInfoSet_Buffer.Create passes it as the set count together with the block pointer.
      return  m_MemoryMap.cPropSetIDs ;

    }//get

  }//PropSetCount



  //--------------------------------------------------------------------------
  //
  //
  //
  //
  //
  //
  //
  //    S T A T I C   H E L P E R   M E T H O D S
  //
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------


  private static tagMemoryMap  Helper__BuildMemoryMap__OneProp ()
  {
    // The layout is one set record at 0, padding up to DBPROPID alignment, then one DBPROPID. For
    // instance, a 24-byte record and a 4-byte ID give an ID offset of 24 and a total of 28.
    var  ret = new tagMemoryMap() ;

    var  MaxValue  = UIntPtrUtils.MaxValue ;
    var  MemOffset = UIntPtrUtils.Zero ;


    ret.cPropSetIDs = 1 ;
    ret.cPropIDs    = 1 ;


    ret.OffsetOf_PropSetIDs = UIntPtrUtils.ToUIntPtr(MemOffset) ;

    // Each addition is guarded by comparing the room left below MaxValue with the size about to be
    // added, so the running offset cannot wrap around.
    if ( MaxValue - MemOffset < DBStructProps.DBPROPIDSET.SizeOf )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    MemOffset += DBStructProps.DBPROPIDSET.SizeOf ;


    // AlignMemSize.Exec rounds MemOffset up in place, and a false result is treated as overflow.
    if ( !AlignMemSize.Exec( ref MemOffset , DBStructProps.SizeOf__DBPROPID ) )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    ret.OffsetOf_PropIDs = UIntPtrUtils.ToUIntPtr(MemOffset) ;

    if ( MaxValue - MemOffset < DBStructProps.SizeOf__DBPROPID )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    MemOffset += DBStructProps.SizeOf__DBPROPID ;



    ret.TotalMemSize = UIntPtrUtils.ToUIntPtr(MemOffset) ;


    return  ret ;

  }//Helper__BuildMemoryMap__OneProp


  /// <summary>
  /// Only a set record is needed, because the set carries no IDs, so cPropIDs and OffsetOf_PropIDs
  /// stay zero.
  /// </summary>
  private static tagMemoryMap  Helper__BuildMemoryMap__OneSet ()
  {
    var  ret = new tagMemoryMap() ;

    var  MaxValue  = UIntPtrUtils.MaxValue ;
    var  MemOffset = UIntPtrUtils.Zero ;


    ret.cPropSetIDs = 1 ;

    ret.OffsetOf_PropSetIDs = UIntPtrUtils.ToUIntPtr(MemOffset) ;

    if ( MaxValue - MemOffset < DBStructProps.DBPROPIDSET.SizeOf )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    MemOffset += DBStructProps.DBPROPIDSET.SizeOf ;

    ret.TotalMemSize = UIntPtrUtils.ToUIntPtr(MemOffset) ;


    return  ret ;

  }//Helper__BuildMemoryMap__OneSet


  private static tagMemoryMap  Helper__BuildMemoryMap ( IList<Guid>  propertySetIDs )
  {
    var  ret = new tagMemoryMap() ;


    // A null list is treated like an empty one: the all-zero map gives a zero-size buffer with no
    // sets.
    if ( propertySetIDs == null )
    {
      return  ret ;

    }//if ;

    if ( propertySetIDs.Count == 0 )
    {
      return  ret ;

    }//if ;



    var  MaxValue  = UIntPtrUtils.MaxValue ;
    var  MemOffset = UIntPtrUtils.Zero ;


    // nMaxSets is how many records fit below MaxValue, capped at the uint range that cPropSetIDs
    // uses, so the product added below cannot overflow.
    var  nMaxSets = MaxValue / DBStructProps.DBPROPIDSET.SizeOf ;

    if ( 0xFFFFFFFF < nMaxSets )
    {
      nMaxSets = 0xFFFFFFFF  ;

    }//if ;


    ret.cPropSetIDs = ToUnsigned.Exec( propertySetIDs.Count ) ;

    if ( nMaxSets < ret.cPropSetIDs )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    // The block holds only the set array, with no ID area.
    MemOffset += UIntPtrUtils.nMult(ret.cPropSetIDs , DBStructProps.DBPROPIDSET.SizeOf) ;

    ret.TotalMemSize = UIntPtrUtils.ToUIntPtr(MemOffset) ;


    return  ret ;

  }//Helper__BuildMemoryMap(1)


  private static tagMemoryMap  Helper__BuildMemoryMap ( IList<TDBPropertyID>  propertyIDs )
  {
    var  ret = new tagMemoryMap() ;


    if ( propertyIDs == null )
    {
      return  ret ;

    }//if ;

    if ( propertyIDs.Count == 0 )
    {
      return  ret ;

    }//if ;



    var  c_cPropIDs = RemoveNumericSign.Exec( propertyIDs.Count ) ;



    ret.cPropIDs    = c_cPropIDs ;
    ret.cPropSetIDs = 1 ;

    // The count starts at one for the first entry and adds one at every position whose GUID
    // differs from the one before it.
    for ( int  idx = 1 , n = propertyIDs.Count ; idx != n ; idx ++ )
    {
      var  io_count = propertyIDs[idx-1].guid != propertyIDs[idx].guid ;

      if ( io_count )
      {
        ret.cPropSetIDs  ++ ;

      }//if ;

    }//for ;



    var  MaxValue  = UIntPtrUtils.MaxValue ;
    var  MemOffset = UIntPtrUtils.Zero ;


    ret.OffsetOf_PropSetIDs = UIntPtrUtils.ToUIntPtr(MemOffset) ;


    // Same cap as in the GUID-only map; MemOffset is still zero at this point.
    var  nMaxSets = ( MaxValue - MemOffset ) / DBStructProps.DBPROPIDSET.SizeOf ;

    if ( 0xFFFFFFFF < nMaxSets )
    {
      nMaxSets = 0xFFFFFFFF  ;

    }//if ;


    if ( nMaxSets < ret.cPropSetIDs )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    MemOffset += UIntPtrUtils.nMult(ret.cPropSetIDs , DBStructProps.DBPROPIDSET.SizeOf) ;


    // The ID array starts at the next multiple of the DBPROPID size after the set array.
    if ( !AlignMemSize.Exec( ref MemOffset , DBStructProps.SizeOf__DBPROPID ) )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;


    ret.OffsetOf_PropIDs = UIntPtrUtils.ToUIntPtr(MemOffset) ;

    // Dividing the remaining room, instead of multiplying the ID count, keeps the check itself
    // from overflowing.
    if ( ( MaxValue - MemOffset ) / DBStructProps.SizeOf__DBPROPID < ret.cPropIDs )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    MemOffset += UIntPtrUtils.nMult(ret.cPropIDs , DBStructProps.SizeOf__DBPROPID) ;


    ret.TotalMemSize = UIntPtrUtils.ToUIntPtr(MemOffset) ;


    return  ret ;

  }//Helper__BuildMemoryMap(2)


  private static tagMemoryMap  Helper__BuildMemoryMap ( IList<TDBPropertyInfo>  properties )
  {
    var  ret = new tagMemoryMap() ;


    if ( properties == null )
    {
      return  ret ;

    }//if ;

    if ( properties.Count == 0 )
    {
      return  ret ;

    }//if ;



    var  c_cPropIDs = RemoveNumericSign.Exec( properties.Count ) ;



    ret.cPropIDs    = c_cPropIDs ;
    ret.cPropSetIDs = 1 ;

    for ( int  idx = 1 , n = properties.Count ; idx != n ; idx ++ )
    {
      var  io_count = properties[idx-1].id.guid != properties[idx].id.guid ;

      if ( io_count )
      {
        ret.cPropSetIDs  ++ ;

      }//if ;

    }//for ;



    var  MaxValue  = UIntPtrUtils.MaxValue ;
    var  MemOffset = UIntPtrUtils.Zero ;


    ret.OffsetOf_PropSetIDs = UIntPtrUtils.ToUIntPtr(MemOffset) ;


    var  nMaxSets = ( MaxValue - MemOffset ) / DBStructProps.DBPROPIDSET.SizeOf ;

    if ( 0xFFFFFFFF < nMaxSets )
    {
      nMaxSets = 0xFFFFFFFF  ;

    }//if ;


    if ( nMaxSets < ret.cPropSetIDs )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    MemOffset += UIntPtrUtils.nMult(ret.cPropSetIDs , DBStructProps.DBPROPIDSET.SizeOf) ;


    if ( !AlignMemSize.Exec( ref MemOffset , DBStructProps.SizeOf__DBPROPID ) )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;


    ret.OffsetOf_PropIDs = UIntPtrUtils.ToUIntPtr(MemOffset) ;

    if ( ( MaxValue - MemOffset ) / DBStructProps.SizeOf__DBPROPID < ret.cPropIDs )
    {
      Helper__ThrowErr__MemorySizeOverflow() ;

    }//if ;

    MemOffset += UIntPtrUtils.nMult(ret.cPropIDs , DBStructProps.SizeOf__DBPROPID) ;


    ret.TotalMemSize = UIntPtrUtils.ToUIntPtr(MemOffset) ;


    return  ret ;

  }//Helper__BuildMemoryMap(3)


  /// <summary>
  /// Writes one set record with a null ID pointer and a zero count, which OLE DB reads as a request
  /// for every property in that set.
  /// </summary>
  private static void  Helper__Fill_PROPSETID ( IntPtr  pSet , Guid  propertySetID )
  {
    MarshalHelper.WriteIntPtr(
            pSet ,
            DBStructProps.DBPROPIDSET.OffsetOf_rgPropertyIDs ,
            IntPtr.Zero
    );

    MarshalHelper.WriteUInt32(
            pSet ,
            DBStructProps.DBPROPIDSET.OffsetOf_cPropertyIDs ,
            0
    );

    MarshalHelper.WriteGuid(
            pSet ,
            DBStructProps.DBPROPIDSET.OffsetOf_guidPropertySet ,
            propertySetID
    );

  }//Helper__Fill_PROPSETID ;


  private static void  Helper__ThrowErr__MemorySizeOverflow ()
  {
    // Raises the library's memory-size overflow error, tagged with this class's source id.
    com.throw_sys_error.overflow_of_memory_size(c_src_id) ;

  }//Helper__ThrowErr__MemorySizeOverflow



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
  //    S U P P O R T   T Y P E S
  //
  //
  //
  //
  //
  //
  //--------------------------------------------------------------------------

  //--------------------------------------------------------------------------
  //
  //    T A G :   t a g M e m o r y M a p
  //
  //--------------------------------------------------------------------------
  private struct tagMemoryMap
  {
    /// <summary>
    /// Number of DBPROPIDSET records in the block; zero for null or empty input.
    /// </summary>
    public  uint   cPropSetIDs ;

    /// <summary>
    /// Total number of DBPROPID slots across all sets; zero for the GUID-only layouts.
    /// </summary>
    public  uint       cPropIDs ;

    /// <summary>
    /// Byte offset of the set array, which is zero in every builder.
    /// </summary>
    public UIntPtr   OffsetOf_PropSetIDs ;

    /// <summary>
    /// Byte offset of the first DBPROPID, aligned to the DBPROPID size, and left zero when there
    /// are no IDs.
    /// </summary>
    public UIntPtr       OffsetOf_PropIDs ;


    /// <summary>
    /// Size in bytes that the constructor passes to the base buffer.
    /// </summary>
    public UIntPtr   TotalMemSize ;

  }//tagMemoryMap ;



}//TDBPropertyIDSet_Buffer ;





}//fendevio.lib.oledb ;
