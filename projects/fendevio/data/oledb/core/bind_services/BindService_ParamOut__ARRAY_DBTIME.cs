/*
 * Turns an OLE DB output parameter bound as a SAFEARRAY of DBTIME into a TimeSpan array.
 * CreateBinding requests a pointer-sized output slot. SetData_Value later receives that SAFEARRAY
 * and checks that its element type can be read and that its element size matches DBTIME. It then
 * builds a result array of the same shape, copies the locked elements in memory order, unlocks in
 * finally and stores the array in ParameterData.m_Value.
 */
#region Using directives

using System;

using INTERNAL_PTR = System.IntPtr;

using fendevio.lib.oledb;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.ole_auto;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

#endregion

// ReSharper disable BuiltInTypeReferenceStyle
// ReSharper disable RedundantNameQualifier

namespace fendevio.data.oledb.core.bind_services {
  #region datatype ARRAY<DBTIME> -> System.TimeSpan[]

  internal sealed class BindService_ParamOut__ARRAY_DBTIME : BindService_ParamOut__ForSafeArray,
                                                             BindCreator_ParamOut {
    /// <summary>
    /// Static initializers run in textual order, so this instance is built before the fields below
    /// are set; the empty constructor must keep not reading them.
    /// </summary>
    public static readonly BindService_ParamOut__ARRAY_DBTIME Instance = new BindService_ParamOut__ARRAY_DBTIME();

    /// <summary>
    /// OLE DB marks an array by OR-ing the ARRAY flag onto the element type, so the provider hands
    /// back a SAFEARRAY pointer rather than DBTIME values.
    /// </summary>
    private const DBTypeCode c_BindTypeID_ARRAY_DBTIME = DBTypeCode.ARRAY  |
                                                         DBTypeCode.DBTIME       ;



    private BindService_ParamOut__ARRAY_DBTIME() {
    }

    /// <summary>
    /// cbMaxLen is one pointer because the bound buffer holds only the SAFEARRAY reference, not its
    /// elements.
    /// </summary>
    public Core_Binding CreateBinding(Core_ParameterData ParameterData) {
      return new Core_Binding(this) {
        Part     = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
        ParamIO  = DBPARAMIO.OUTPUT,
        cbMaxLen = c_SizeOf_SafeArrayPtr,
        Type     = c_BindTypeID_ARRAY_DBTIME
      };
    }



    private static readonly UIntPtr            c_SizeOf_SafeArrayPtr         = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
    private static readonly uint               c_ElementSizeOf_DBTIME        = DBStructProps.DBTIME     .SizeOf;
    private static readonly Type               sm_ResultElementType_TimeSpan = Structure_TypeCache.TypeOf__System_TimeSpan;



    protected override unsafe void SetData_Value(
      ref               tagSetDataCtx  Ctx            ,
                        Core_ParameterData ParameterData,
                        Core_Binding       Binding       ,
                        INTERNAL_PTR   pSafeArray    ,
      ref               OleDbException Errors
    ) {

      // check elementtype
      // -----------------

      // get safearray-elementtype
      VarTypeCode safeArray__elementVarTypeID = default(VarTypeCode);

      // Only a failure to read the element type aborts here; the type itself is not compared, so
      // the size check below is what rejects a different layout.
      if ( ! SafeArrayUtils.GetElementType__NoThrow(
             Ctx.ComApiProvider,
             pSafeArray,
             out safeArray__elementVarTypeID
           ).ok()

      ) {
          // problem! -> try_or_error -> unessencial

        Helper__ProcessError__GetTypedSafeArray(
          ref               Errors        ,
                            ParameterData,
                            Binding       ,
                            safeArray__elementVarTypeID
        );

        return;
      }



      // check elementsize
      // -----------------

      // get safearray-elementsize
      var  safeArray__elementSize = SafeArrayUtils.GetElementSize(pSafeArray);

      // The size doubles as the read stride, so a mismatch would misplace every element after the
      // first; stopping here leaves m_Value unassigned.
      if ( safeArray__elementSize != c_ElementSizeOf_DBTIME ) {
          // problem! -> try_or_error -> unessencial

        Helper__ProcessError__WrongSafeArrayElementSize(
          ref               Errors                 ,
                            ParameterData          ,
                            Binding                ,
                            safeArray__elementSize ,
                            c_ElementSizeOf_DBTIME
        );

        return;
      }




      // as all safearray-types are supported, this is a safe point to create the safearray
      var  result_array = Helper__CreateArray(
                            ParameterData        ,
                            Binding              ,
                            pSafeArray           ,
                            sm_ResultElementType_TimeSpan,
                            ref Errors
                          );

      if ( result_array == null ) {
          // problem! -> try_or_error -> unessencial

        return;

      }




      // access safearray
      // ----------------
      var  dim__iterator = new DimensionIterator(result_array);

      // With no elements the SAFEARRAY is never locked, and the empty array is still stored below.
      if ( dim__iterator.Ok ) { // really any elements

          // access the safearray-data
        var  savedSafeArrayData = INTERNAL_PTR.Zero;
        // AccessData receives this flag by ref; the finally unlocks only when the flag ends up
        // true.
        var  data__accessed     = false;

        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();

        try { // finallay unaccessData

            // ACCESS safeArray
          Core_SafeArrayUtils.AccessData(
            Ctx.ComApiProvider ,
            pSafeArray         ,
            true               , // read safearray
            out savedSafeArrayData ,
            ref data__accessed
          );

          var  src_file_pos         = dim__iterator.Point;
          var  safeArray__elementPtr = (byte *) savedSafeArrayData.ToPointer();

          // Ok guaranteed at least one element. For three elements of size S the reads fall at
          // byte offsets 0, S and 2S; Next fails after the third, so the pointer never steps past
          // the last element.
          do {
            var  el = DBMarshal.AlignMemory__DirectReadDBTime(safeArray__elementPtr);
            result_array.SetValue(el.ToTimeSpan(), src_file_pos);

            if ( ! dim__iterator.Next() ) {
              break;
            }

            safeArray__elementPtr += c_ElementSizeOf_DBTIME;

          } while ( true );

        } finally {
          if ( data__accessed ) {
            Core_SafeArrayUtils.UnaccessData__Silent(
              Ctx.ComApiProvider ,
              pSafeArray
            );
          }
        }
      }



      // save & exit
      // -----------
      ParameterData.m_Value = result_array;
    }
  }

  #endregion
}
