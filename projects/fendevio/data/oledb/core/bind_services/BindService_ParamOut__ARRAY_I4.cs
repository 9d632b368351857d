/*
 * Converts an OLE DB output parameter bound as a SAFEARRAY of 32-bit integers into a .NET Int32
 * array. The single class both creates the binding, as BindCreator_ParamOut, and fills the value,
 * as a SAFEARRAY binder, so the binding carries this same singleton as its service. SetData_Value
 * validates the element type and size, creates the destination array, and locks the SAFEARRAY
 * data. It copies each int in memory order to the index the DimensionIterator yields, unlocks, and
 * stores the array in ParameterData.m_Value.
 */
namespace fendevio.data.oledb.core.bind_services
{
   using System;
   using System.Runtime.CompilerServices;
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

   internal sealed class BindService_ParamOut__ARRAY_I4
      : BindService_ParamOut__ForSafeArray,
        BindCreator_ParamOut
   {
      //-----------------

      private const DBTypeCode c_BindTypeID_ARRAY_I4 = DBTypeCode.ARRAY | DBTypeCode.I4;
      private const VarTypeCode c_ElementVarTypeID_I4 = VarTypeCode.I4;

      //-----------------

      public static readonly BindService_ParamOut__ARRAY_I4 Instance = new();
      //--
      private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr( (int)DBStructProps.SizeOf__Ptr );
      private static readonly uint c_ElementSizeOf_I4 = DBStructProps.SizeOf__I4;

      //-----------------

      private static readonly System.Type sm_ResultElementType_Int32 = Structure_TypeCache.TypeOf__System_Int32; // shortcut-for-TypeOf( int )

      //-----------------

      private
      BindService_ParamOut__ARRAY_I4()
      {
         // do nothing
      }

      //-----------------

      #region -- BindCreator_ParamOut's Facade Methods --

      public
      Core_Binding
      CreateBinding( Core_ParameterData ParameterData )
      {
         // The binding requests value, length and status for an output-only parameter and reserves
         // one pointer in cbMaxLen, since the provider returns a SAFEARRAY pointer, not the
         // integers.
         Core_Binding ret;
         //--
         ret = new( this ) {
            Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_SafeArrayPtr,
            Type = c_BindTypeID_ARRAY_I4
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
         // Only a successfully read element type that differs from I4 is reported here as a
         // mismatch. If the type query itself fails, the element size check below decides whether
         // the array is accepted.
         VarTypeCode src_element_varType = default;
         if( HResultCode_Extensions.HResultCode_Methods.ok( SafeArrayUtils.GetElementType__NoThrow(Ctx.ComApiProvider, pSafeArray, out src_element_varType) ) && (src_element_varType != c_ElementVarTypeID_I4) )
         {
            BindService_ParamOut__ForSafeArray.Helper__ProcessError__UnexpectedSafeArrayElementVarType( ref Errors, ParameterData, Binding, src_element_varType, c_ElementVarTypeID_I4 );
         }
         else
         {
            // Any element size other than that of an I4 is refused, with both sizes reported,
            // before the int* walk below would read the data.
            uint srcElementSize = SafeArrayUtils.GetElementSize( pSafeArray );
            if( srcElementSize != c_ElementSizeOf_I4 )
            {
               BindService_ParamOut__ForSafeArray.Helper__ProcessError__WrongSafeArrayElementSize( ref Errors, ParameterData, Binding, srcElementSize, c_ElementSizeOf_I4 );
            }
            else
            {
               // A null result means no array was created, and m_Value stays unassigned.
               Array? dst_Array = BindService_ParamOut__ForSafeArray.Helper__CreateArray( ParameterData, Binding, pSafeArray, sm_ResultElementType_Int32, ref Errors );
               if( dst_Array != null )
               {
                  // When Iter.Ok is false, nothing is copied, but the created array is still
                  // stored as the value.
                  var Iter = new DimensionIterator(dst_Array);
                  //--
                  if( Iter.Ok )
                  {
                     // Set by AccessData once the data is locked, so the finally block unlocks
                     // only a locked array.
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
                           // Elements are read through an int*, stepping four bytes each time to
                           // match the size check; e.g. for three elements pCurr visits byte
                           // offsets 0, 4 and 8.
                           int* pCurr = (int*)pData.ToPointer();

                           for(;;)
                           {
                              // The int is boxed by SetValue and stored at the iterator's current
                              // indices, which Next() updates in place.
                              dst_Array.SetValue( *pCurr, iteratorPoint );

                              // Checking before ++pCurr means the pointer never moves past the
                              // last element.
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
