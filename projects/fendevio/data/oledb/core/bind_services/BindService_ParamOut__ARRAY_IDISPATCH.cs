/*
 * Converts an OLE DB output parameter bound as a SAFEARRAY of IDispatch pointers into an array of
 * COM objects. The one singleton serves both as binding creator and as binder, so the Core_Binding
 * it creates refers back to it. SetData_Value rejects a failed element-type query, a VARTYPE other
 * than IDISPATCH, or a non-pointer element size. It then locks the data and wraps each non-null
 * interface pointer in a new COM wrapper at the index a DimensionIterator gives. After unlocking,
 * it stores the array in ParameterData.m_Value.
 */
namespace fendevio.data.oledb.core.bind_services
{
   using System;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   using fendevio.lib.structure;
   using fendevio.lib.com;
   using HResultCode_Extensions = fendevio.lib.com.HResultCode_Extensions;
   using fendevio.lib.ole_auto;
   using fendevio.lib.oledb;
   //--
   using fendevio.data.oledb.structure;
   //--
   using OleDbConnection = fendevio.data.oledb.OleDbConnection;
   using OleDbParameter = fendevio.data.oledb.OleDbParameter;

   internal sealed class BindService_ParamOut__ARRAY_IDISPATCH
      : BindService_ParamOut__ForSafeArray,
        BindCreator_ParamOut
   {
      //-----------------

      private const DBTypeCode c_BindTypeID_ARRAY_IDISPATCH = DBTypeCode.ARRAY | DBTypeCode.IDISPATCH;
      private const VarTypeCode c_ElementVarTypeID_IDISPATCH = VarTypeCode.IDISPATCH;

      //-----------------

      public static readonly BindService_ParamOut__ARRAY_IDISPATCH Instance = new();
      //--
      private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr( (int)DBStructProps.SizeOf__Ptr );
      /// <summary>
      /// One IDispatch element is one interface pointer, so the expected size equals the pointer
      /// size also used for cbMaxLen.
      /// </summary>
      private static readonly uint c_ElementSizeOf_IDISPATCH = DBStructProps.SizeOf__Ptr;

      //-----------------

      private static readonly System.Type sm_ResultElementType_Object = Structure_TypeCache.TypeOf__System_Object; // shortcut-for-TypeOf( object )

      //-----------------

      private
      BindService_ParamOut__ARRAY_IDISPATCH()
      {
         // do nothing
      }

      //-----------------

      #region -- BindCreator_ParamOut's Facade Methods --

      public
      Core_Binding
      CreateBinding( Core_ParameterData ParameterData )
      {
         // Output-only binding with value, length and status parts, whose value slot is sized for
         // the SAFEARRAY pointer alone.
         Core_Binding ret;
         //--
         ret = new( this ) {
            Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_SafeArrayPtr,
            Type = c_BindTypeID_ARRAY_IDISPATCH
         };
         //--
         return ret;
      }
      #endregion

      //-----------------

      protected override
      unsafe
      void
      SetData_Value( // redefined
         ref BindService_ParamOut.tagSetDataCtx
         Ctx,
         Core_ParameterData ParameterData,
         Core_Binding Binding,
         nint pSafeArray,
         ref OleDbException
         Errors
      ){
         // The three checks run in order: a failed type query, then a VARTYPE other than
         // IDISPATCH, then a wrong element size. The first failure adds an error, and m_Value is
         // not assigned.
         VarTypeCode src_element_varType = default;
         // The HRESULT is tested directly here, so a failed query is reported rather than being
         // treated as a match.
         HResultCode hr = SafeArrayUtils.GetElementType__NoThrow( Ctx.ComApiProvider, pSafeArray, out src_element_varType );
         if( HResultCode_Extensions.HResultCode_Methods.failed( hr ) )
         {
            BindService_ParamOut__ForSafeArray.Helper__ProcessError__CantGetSafeArrayElementVarType( ref Errors, ParameterData, Binding, hr );
         }
         else if( src_element_varType != c_ElementVarTypeID_IDISPATCH )
         {
            BindService_ParamOut__ForSafeArray.Helper__ProcessError__UnexpectedSafeArrayElementVarType( ref Errors, ParameterData, Binding, src_element_varType, c_ElementVarTypeID_IDISPATCH );
         }
         else
         {
            // The size check guards the void** walk below, which assumes pointer-sized elements.
            uint srcElementSize = SafeArrayUtils.GetElementSize( pSafeArray );
            if( srcElementSize != c_ElementSizeOf_IDISPATCH )
            {
               BindService_ParamOut__ForSafeArray.Helper__ProcessError__WrongSafeArrayElementSize( ref Errors, ParameterData, Binding, srcElementSize, c_ElementSizeOf_IDISPATCH );
            }
            else
            {
               // The destination element type is object. A null result means creation failed, and
               // no value is assigned.
               Array? dst_Array = BindService_ParamOut__ForSafeArray.Helper__CreateArray( ParameterData, Binding, pSafeArray, sm_ResultElementType_Object, ref Errors );
               if( dst_Array != null )
               {
                  // With Iter.Ok false, the data is never locked and the unfilled array is still
                  // stored.
                  var Iter = new DimensionIterator(dst_Array);
                  //--
                  if( Iter.Ok )
                  {
                     // True only after AccessData locked the data, so the unlock in finally
                     // matches a real lock.
                     bool bSafeArraTargetDataLocked = false; // return value

                     #region --  SafeArray Access Data --

                     RuntimeHelpers.PrepareConstrainedRegions();
                     try
                     {
                        System.IntPtr pData = System.IntPtr.Zero; // return value (a pointer to the safearray in the driver memory)

                        Core_SafeArrayUtils.AccessData( Ctx.ComApiProvider,
                                                        pSafeArray,
                                                        true,
                                                        out pData,
                                                        ref bSafeArraTargetDataLocked
                        );

                        {
                           #region -- Iterate & Convert --

                           int[] iteratorPoint = Iter.Point; // Get
                           // The walk pairs the n-th pointer in memory with the n-th iterator
                           // point; e.g. a 2x2 array reads four pointers and increments pCurr
                           // three times.
                           void** pCurr = (void**)pData.ToPointer();

                           for(;;)
                           {
                              nint iunk = new System.IntPtr( *pCurr );
                              // A null pointer yields a null element and is not passed to the
                              // marshaller.
                              if( iunk == System.IntPtr.Zero )
                              {
                                 dst_Array.SetValue( null, iteratorPoint );
                              }
                              else
                              {
                                 // The work sits in the finally of an empty try, which a thread
                                 // abort cannot interrupt, so the new wrapper is always stored
                                 // once created.
                                 RuntimeHelpers.PrepareConstrainedRegions();
                                 try
                                 { }
                                 finally // it is safe via CER
                                 {
                                    // GetUniqueObjectForIUnknown creates a fresh wrapper per call,
                                    // so repeated pointers produce distinct objects.
                                    object obj = Marshal.GetUniqueObjectForIUnknown( iunk );
                                    dst_Array.SetValue( obj, iteratorPoint );
                                 }
                              }

                              // Stopping before ++pCurr keeps the pointer on the last element once
                              // the iterator is exhausted.
                              if( !Iter.Next() )
                                 break;

                              ++pCurr;
                           }

                           #endregion
                        }
                     }
                     finally
                     {
                        if( bSafeArraTargetDataLocked ) Core_SafeArrayUtils.UnaccessData__Silent( Ctx.ComApiProvider, pSafeArray );
                     }

                     #endregion
                  }
                  //--
                  ParameterData.m_Value = dst_Array;
               }
            }         
         }
      }

      //-----------------
   };
}
