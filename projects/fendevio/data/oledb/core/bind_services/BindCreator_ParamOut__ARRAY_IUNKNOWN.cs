/*
 * Turns an OLE DB output parameter bound as a SAFEARRAY of IUnknown pointers into a .NET array.
 * BindCreator_ParamOut__ARRAY_IUNKNOWN.CreateBinding picks one of three singleton binders from the
 * parameter's requested output type and builds the Core_Binding that carries it. In SetData_Value,
 * the shared abstract base checks the SAFEARRAY's element type and element size, and only then
 * hands the pointer to the chosen subclass's SetData_Value2. Each subclass creates a destination
 * array, locks the SAFEARRAY data, and walks the elements in step with a DimensionIterator,
 * converting each interface pointer to an object, TextReader or Stream. It then unlocks the data
 * and stores the array in ParameterData.m_Value.
 */
namespace fendevio.data.oledb.core.bind_services
{
   using System;
   using System.Text;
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

   /// <summary>
   /// Reached only through Instance because the constructor is private; it declares no instance
   /// fields, so one instance serves every array-of-IUnknown output parameter.
   /// </summary>
   internal sealed class BindCreator_ParamOut__ARRAY_IUNKNOWN
      : BindCreator_ParamOut
   {
      //-----------------
      private const ErrSourceID
      c_ErrSrcID = ErrSourceID.BindCreator_ParamOut__ARRAY_IUNKNOWN; // For Error Messages

      //-----------------

      private const DBTypeCode c_BindTypeID_ARRAY_IUNKNOWN = DBTypeCode.ARRAY | DBTypeCode.IUNKNOWN;
      //--
      private const VarTypeCode c_ElementVarTypeID_IUNKNOWN = VarTypeCode.IUNKNOWN;

      //-----------------

      public static readonly BindCreator_ParamOut__ARRAY_IUNKNOWN Instance = new();
      //--
      private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr( (int)DBStructProps.SizeOf__Ptr );

      //-----------------

      private
      BindCreator_ParamOut__ARRAY_IUNKNOWN()
      {
         // do nothing
      }

      //-----------------

      #region -- BindCreator_ParamOut's Facade Methods --

      public
      Core_Binding
      CreateBinding( Core_ParameterData ParameterData )
      {
         // The binder is chosen by m_OutputBinding__Object_Type: null selects plain COM objects,
         // TextReader and Stream select the wrapping binders, and any other type goes to the
         // not-supported branch.
         BindService_ParamOut__ARRAY_IUNKNOWN?
         binder = default;
         //--
         if( ParameterData.m_OutputBinding__Object_Type == null )
         {
            // With no requested type, each element comes back as a COM wrapper in an array whose
            // element type is object.
            binder = BindService_ParamOut__ARRAY_IUNKNOWN_as_ComObject.Instance;
         }
         else if( ParameterData.m_OutputBinding__Object_Type.Equals(Structure_TypeCache.TypeOf__SystemIO_TextReader) )
         {
            // Matching uses Equals on the exact Type, so a caller asking for a subclass of
            // TextReader doesn't match here and ends in the not-supported branch.
            binder = BindService_ParamOut__ARRAY_IUNKNOWN_as_TextReader.Instance;
         }
         else if( ParameterData.m_OutputBinding__Object_Type.Equals(Structure_TypeCache.TypeOf__SystemIO_Stream) )
         {
            // The same exact-type rule applies to Stream; a derived stream type is not accepted.
            binder = BindService_ParamOut__ARRAY_IUNKNOWN_as_Stream.Instance;
         }
         else
         {
            // The record carries COR_E_NOTSUPPORTED and this type's source ID, and the requested
            // type's full name is pushed as its message argument, e.g. "System.String" when a
            // string was requested.
            Core_ExceptionRecord
            ce_operrecord = new( HResultCode.COR_E_NOTSUPPORTED,
                                 c_ErrSrcID,
                                 ErrMessageID.param_err__unk_type_for_out_array_element_1
            );
            //--
            ce_operrecord.push( ParameterData.m_OutputBinding__Object_Type.FullName ); // "Type Name"

            IErrorRecord operrecord = ce_operrecord;
            //--
            ThrowSysError.not_supported( operrecord );
         }
         //--
         Core_Binding
         ret = new( binder ) {
            Part = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_SafeArrayPtr,
            Type = c_BindTypeID_ARRAY_IUNKNOWN
         };
         // The binding requests value, length and status, marks the parameter as output only, and
         // reserves cbMaxLen for one pointer, because the provider hands back a SAFEARRAY pointer
         // rather than the elements themselves. A BindObject is attached only when the OleDbType
         // is Array_IUnknown.
         if( ParameterData.m_OutputBinding__OleDbType == OleDbType.Array_IUnknown )
         {
            // The BindObject is left unset only when the IID equals IID_NULL and the flags are
            // zero together; flags of 0 with a non-null IID still produce one.
            if( (ParameterData.m_OutputBinding__Object_IID != StdComIID.IID_NULL) || (ParameterData.m_OutputBinding__Object_Flags != 0) )
            {
               ret.BindObject = new( ParameterData.m_OutputBinding__Object_Flags,
                                     ParameterData.m_OutputBinding__Object_IID
               );
            }
         }
         //--
         return ret;
      }
      #endregion
   };

   /// <summary>
   /// Template base for the three IUnknown array binders. SetData_Value is sealed, so subclasses
   /// can't skip its validation, and they supply only the element conversion in SetData_Value2.
   /// </summary>
   internal abstract
   class BindService_ParamOut__ARRAY_IUNKNOWN
      : BindService_ParamOut__ForSafeArray
   {
      //-----------------

      private const DBTypeCode c_BindTypeID_ARRAY_IUNKNOWN = DBTypeCode.ARRAY | DBTypeCode.IUNKNOWN;
      /// <summary>
      /// The only element type accepted. A SAFEARRAY of any other VARTYPE, such as IDISPATCH, is
      /// rejected before conversion.
      /// </summary>
      private const VarTypeCode c_ElementVarTypeID_IUNKNOWN = VarTypeCode.IUNKNOWN;

      //-----------------

      private static readonly nuint c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr( (int)DBStructProps.SizeOf__Ptr );
      /// <summary>
      /// Each IUnknown element is one interface pointer, so the expected element size equals the
      /// pointer size also used for the binding's cbMaxLen.
      /// </summary>
      private static readonly uint c_ElementSizeOf_IUNKNOWN = DBStructProps.SizeOf__Ptr;

      //-----------------
      #region -- Template Method --

      protected abstract
      void
      SetData_Value2( // template method redefined
         ref BindService_ParamOut.tagSetDataCtx
         Ctx,
         Core_ParameterData ParameterData,
         Core_Binding Binding,
         nint pSafeArray,
         ref OleDbException
         Errors
      );
      #endregion

      //-----------------

      protected sealed override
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
         // The checks run in a fixed order: a failed type query, then a mismatched VARTYPE, then a
         // wrong element size. The first failure records an error through a helper, and no value
         // is assigned.
         VarTypeCode src_element_varType = default;
         // The returned HRESULT is inspected here, so a failed query reaches Errors through the
         // helper below instead of ending the method with an exception from this call.
         HResultCode hr = SafeArrayUtils.GetElementType__NoThrow( Ctx.ComApiProvider, pSafeArray, out src_element_varType );
         if( HResultCode_Extensions.HResultCode_Methods.failed( hr ) )
         {
            BindService_ParamOut__ForSafeArray.Helper__ProcessError__CantGetSafeArrayElementVarType( ref Errors, ParameterData, Binding, hr );
         }
         else if( src_element_varType != c_ElementVarTypeID_IUNKNOWN )
         {
            // Both the VARTYPE that was found and IUNKNOWN are reported, e.g. I4 found where
            // IUNKNOWN is required.
            BindService_ParamOut__ForSafeArray.Helper__ProcessError__UnexpectedSafeArrayElementVarType( ref Errors, ParameterData, Binding, src_element_varType, c_ElementVarTypeID_IUNKNOWN );
         }
         else
         {
            // This check still runs after the VARTYPE matched. A SAFEARRAY whose element size is
            // not one pointer is refused before SetData_Value2 walks it in pointer-sized steps.
            uint srcElementSize = SafeArrayUtils.GetElementSize( pSafeArray );
            if( srcElementSize != c_ElementSizeOf_IUNKNOWN )
            {
               BindService_ParamOut__ForSafeArray.Helper__ProcessError__WrongSafeArrayElementSize( ref Errors, ParameterData, Binding, srcElementSize, c_ElementSizeOf_IUNKNOWN );
               //-- 
               return;
            }
            else
            {
               // Reached only after a successful type query, an IUNKNOWN element type and a
               // pointer-sized element. SetData_Value2 implementations depend on all three when
               // they read the data as void**.
               SetData_Value2( ref Ctx, ParameterData, Binding, pSafeArray, ref Errors );
            }
         }
      }
      //--
      #region -- Ctor./Dtor. --

      protected
      BindService_ParamOut__ARRAY_IUNKNOWN()
      { }

      #endregion

      //-----------------
   };

   /// <summary>
   /// Binder used when no output type was requested. It yields an object array of COM wrappers,
   /// with a null element wherever the SAFEARRAY holds a null pointer.
   /// </summary>
   internal sealed
   class BindService_ParamOut__ARRAY_IUNKNOWN_as_ComObject
      : BindService_ParamOut__ARRAY_IUNKNOWN
   {
      //-----------------

      public static readonly BindService_ParamOut__ARRAY_IUNKNOWN_as_ComObject Instance = new();
      //--
      private static readonly System.Type sm_ResultElementType_Object = Structure_TypeCache.TypeOf__System_Object; // shortcut-for-TypeOf( object )

      //-----------------

      private
      BindService_ParamOut__ARRAY_IUNKNOWN_as_ComObject()
      {
         // do nothing
      }

      //-----------------

      protected override
      unsafe
      void
      SetData_Value2( // redefined
         ref BindService_ParamOut.tagSetDataCtx
         Ctx,
         Core_ParameterData
         ParameterData,
         Core_Binding Binding,
         nint pSafeArray,
         ref OleDbException
         Errors
      ){
         // A null result means no destination array was produced, and ParameterData.m_Value is
         // then left unassigned.
         Array? dst_Array = BindService_ParamOut__ForSafeArray.Helper__CreateArray( ParameterData, Binding, pSafeArray, sm_ResultElementType_Object, ref Errors );
         if( dst_Array != null )
         {
            // When Iter.Ok is false, no SAFEARRAY data is read, and the array from
            // Helper__CreateArray is still stored without being filled.
            var Iter = new DimensionIterator(dst_Array);
            //--
            if( Iter.Ok )
            {
               // AccessData sets this flag once the data is locked, so the finally block unlocks
               // only what was actually locked.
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

                     // Point is read once, and the loop relies on Next() advancing this same index
                     // array. The n-th pointer in memory is paired with the n-th point, so a 2x3
                     // array reads six pointers and advances pCurr five times.
                     int[] iteratorPoint = Iter.Point; // Get
                     void** pCurr = (void**)pData.ToPointer();

                     for(;;)
                     {
                        // A null interface pointer becomes a null element and is never passed to
                        // the marshaller.
                        nint iunk = new System.IntPtr( *pCurr );
                        if( iunk == System.IntPtr.Zero )
                        {
                           dst_Array.SetValue( null, iteratorPoint );
                        }
                        else
                        {
                           // The conversion sits in the finally block of an empty try, which a
                           // thread abort cannot interrupt, so creating the wrapper and storing it
                           // in the array happen as one step.
                           RuntimeHelpers.PrepareConstrainedRegions();
                           try
                           { }
                           finally // it is safe via CER
                           {
                              // GetUniqueObjectForIUnknown creates a new wrapper rather than
                              // reusing a cached one, so two elements holding the same pointer
                              // become two distinct objects.
                              object obj = Marshal.GetUniqueObjectForIUnknown( iunk );
                              dst_Array.SetValue( obj, iteratorPoint );
                           }
                        }

                        // A false result from Next() means the last point was just written.
                        // Testing it before ++pCurr keeps the pointer from stepping past the final
                        // element.
                        if( !Iter.Next() )
                           break;

                        ++pCurr;
                     }

                     #endregion
                  }
               }
               finally
               {
                  // The unlock runs on both normal and exceptional exit from the try, but only
                  // when the lock flag was set.
                  if( bSafeArraTargetDataLocked ) Core_SafeArrayUtils.UnaccessData__Silent( Ctx.ComApiProvider, pSafeArray );
               }

               #endregion
            }
            //--
            ParameterData.m_Value = dst_Array;
         }
      }

      //-----------------
   };

   /// <summary>
   /// Binder used when the caller requested System.IO.TextReader. Each element's interface pointer
   /// is handed to a factory utility, and the first element that fails ends the conversion without
   /// assigning a value.
   /// </summary>
   internal sealed
   class BindService_ParamOut__ARRAY_IUNKNOWN_as_TextReader
      : BindService_ParamOut__ARRAY_IUNKNOWN
   {
      //-----------------

      private const ErrSourceID
      c_err_src = ErrSourceID.BindService_ParamOut__ARRAY_IUNKNOWN_as_TextReader; // For Error Messages

      //-----------------

      public static readonly BindService_ParamOut__ARRAY_IUNKNOWN_as_TextReader Instance = new();
      //--
      private static readonly System.Type sm_ResultElementType_TextReader = Structure_TypeCache.TypeOf__SystemIO_TextReader; // shortcut-for-TypeOf( TextReader )

      //-----------------

      private
      BindService_ParamOut__ARRAY_IUNKNOWN_as_TextReader()
      {
         // do nothing
      }

      //-----------------

      protected override
      unsafe
      void
      SetData_Value2( // redefined
         ref BindService_ParamOut.tagSetDataCtx
         Ctx,
         Core_ParameterData
         ParameterData,
         Core_Binding Binding,
         nint pSafeArray,
         ref OleDbException
         Errors
      ){
         // The destination element type is TextReader, so every object the factory yields must be
         // assignable to it when SetValue stores it.
         Array? dst_Array = BindService_ParamOut__ForSafeArray.Helper__CreateArray( ParameterData, Binding, pSafeArray, sm_ResultElementType_TextReader, ref Errors );
         if( dst_Array != null )
         {
            var Iter = new DimensionIterator(dst_Array);
            //--
            if( Iter.Ok )
            {
               // The lock flag plays the same role as in the object binder: the unlock in finally
               // runs only when it is true.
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
                     // One StringBuilder is reused to build every element's sign string, instead
                     // of allocating a buffer per element.
                     StringBuilder sb = new(); // local var (temporal buffer, used for build the element index)

                     #region -- Iterate & Convert --

                     // Read once and advanced in place by Next(), as in the object binder; memory
                     // order must match the iterator's order.
                     int[] iteratorPoint = Iter.Point; // Get
                     void** pCurr = (void**)pData.ToPointer();

                     for(;;)
                     {
                        // The sign combines ParameterName with the indices of the current point
                        // and is built before the pointer is read, so it labels exactly this
                        // element.
                        string sign = BindService_ParamOut_Utils.BuildElementSign( sb, ParameterData.ParameterName, iteratorPoint );

                        // Unlike the object binder, a null pointer is not special-cased here; it
                        // goes to the factory like any other value.
                        nint iunk = new System.IntPtr( *pCurr );

                        RuntimeHelpers.PrepareConstrainedRegions();
                        bool ok;
                        try
                        { }
                        finally // it is safe via CER
                        {
                           object? obj = default;
                           // The factory also receives the error source, Binding.iOrdinal and
                           // Errors. ok is false when it fails, and whatever obj it produced is
                           // still stored at this position before the check below.
                           ok = BindService_ParamOut_Utils.ProcessComObject_Create_OleDbTextReader_For_IBP_SS_WC( ref Ctx,
                                                                                                                  ErrSourceID.BindService_ParamOut__ARRAY_IUNKNOWN_as_TextReader,
                                                                                                                  Binding.iOrdinal,
                                                                                                                  sign,
                                                                                                                  iunk,
                                                                                                                  out obj,
                                                                                                                  ref Errors
                           );
                           dst_Array.SetValue( obj, iteratorPoint );
                        }

                        // The loop stops at the first failing element, so later elements are
                        // neither converted nor visited.
                        if( ok == false )
                           break;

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

               #region -- check "Eof" - to "Detect abnormal exit from traversing iteration" --

               // An early break on a failed element leaves the iterator short of its end. This
               // return then drops the partly filled array and leaves m_Value unassigned; e.g.
               // with four elements and a failure on the third, no array is returned at all.
               if( Iter.Eof == false ) return;

               #endregion
            }
            //--
            ParameterData.m_Value = dst_Array;
         }
      }

      //-----------------
   };

   /// <summary>
   /// Binder used when the caller requested System.IO.Stream. It mirrors the TextReader binder,
   /// with a different factory and a Stream element type.
   /// </summary>
   internal sealed
   class BindService_ParamOut__ARRAY_IUNKNOWN_as_Stream
      : BindService_ParamOut__ARRAY_IUNKNOWN
   {
      //-----------------

      private const ErrSourceID
      c_err_src = ErrSourceID.BindService_ParamOut__ARRAY_IUNKNOWN_as_Stream; // For Error Messages

      //-----------------

      public static readonly BindService_ParamOut__ARRAY_IUNKNOWN_as_Stream Instance = new();
      //--
      private static readonly System.Type sm_ResultElementType_Stream = Structure_TypeCache.TypeOf__SystemIO_Stream; // shortcut-for-TypeOf( Stream )

      //-----------------

      private
      BindService_ParamOut__ARRAY_IUNKNOWN_as_Stream()
      {
         // do nothing
      }

      //-----------------

      protected override
      unsafe
      void
      SetData_Value2( // redefined
         ref BindService_ParamOut.tagSetDataCtx
         Ctx,
         Core_ParameterData
         ParameterData,
         Core_Binding Binding,
         nint pSafeArray,
         ref OleDbException
         Errors
      ){
         // Elements are stored as Stream, so each object from the stream factory must be
         // assignable to that type.
         Array? dst_Array = BindService_ParamOut__ForSafeArray.Helper__CreateArray( ParameterData, Binding, pSafeArray, sm_ResultElementType_Stream, ref Errors );
         if( dst_Array != null )
         {
            var Iter = new DimensionIterator(dst_Array);
            //--
            if( Iter.Ok )
            {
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
                     // A single buffer is reused for every element's sign.
                     StringBuilder sb = new(); // local var (temporal buffer, used for build the element index)

                     #region -- Iterate & Convert --

                     int[] iteratorPoint = Iter.Point; // Get
                     void** pCurr = (void**)pData.ToPointer();

                     for(;;)
                     {
                        // Labels the current element with the parameter name and its indices
                        // before its pointer is read.
                        string sign = BindService_ParamOut_Utils.BuildElementSign( sb, ParameterData.ParameterName, iteratorPoint );

                        nint iunk = new System.IntPtr( *pCurr );

                        RuntimeHelpers.PrepareConstrainedRegions();
                        bool ok;
                        try
                        { }
                        finally // it is safe via CER
                        {
                           object? obj = default;
                           // A false result marks a failed element. Its obj is still written at
                           // this position before the loop stops below.
                           ok = BindService_ParamOut_Utils.ProcessComObject_Create_OleDbStream_For_SS( ref Ctx,
                                                                                                       ErrSourceID.BindService_ParamOut__ARRAY_IUNKNOWN_as_Stream,
                                                                                                       Binding.iOrdinal,
                                                                                                       sign,
                                                                                                       iunk,
                                                                                                       out obj,
                                                                                                       ref Errors
                           );
                           dst_Array.SetValue( obj, iteratorPoint );
                        }

                        // The first failure stops the walk and leaves the remaining elements
                        // unconverted.
                        if( ok == false )
                           break;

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

               #region -- check "Eof" - to "Detect abnormal exit from traversing iteration" --

               // After an early stop the iterator hasn't reached its end, so the method returns
               // without assigning the partial array to m_Value.
               if( Iter.Eof == false ) return;

               #endregion
            }
            //--
            ParameterData.m_Value = dst_Array;
         }
      }

      //-----------------
   };
}
