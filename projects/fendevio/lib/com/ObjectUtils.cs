using System;

namespace fendevio.lib.com
{
    /// <summary>
    /// COM Object Model
    /// </summary>
    public static class ObjectUtils
    {

        /// <summary>
        /// Запуск объекта СОМ.
        /// Выполняет:
        /// CoCreateInstance( ..., clsctx, __uuidof( IUnknown ), __RETURN_REFERENSE )
        /// выдает код ошибки или S_OK при sucsess
        /// </summary>
        /// <param name="call_ctx"></param>
        /// <param name="ProgID"></param>
        /// <param name="clsctx"></param>
        /// <param name="spUnk"> Выходной параметр </param>
        public static HResultCode CreateInstance( t_com_call_ctx call_ctx, string ProgID,
                ClsCtxCode clsctx, out t_com_ptr spUnk
                                                )
        {
            // spUnk is cleared first, so on the early failure return the caller never sees a
            // leftover value.
            spUnk = null;
            // The string may be a ProgID or a CLSID string; it is resolved through the same
            // context the creation call uses.
            HResultCode hr = ClsidUtils.StringToClsid( call_ctx, ProgID, out Guid CLSID );
            if( fendevio.lib.com.HResultUtils.FAILED( hr ) )
                return hr;
            // Creation is passed to the Guid overload, so both paths share the same before and
            // after call events.
            return CreateInstance( call_ctx, CLSID, clsctx, out spUnk );
        }

        /// <summary>
        /// Запуск объекта СОМ.
        /// Выполняет:
        /// CoCreateInstance( ..., clsctx, __uuidof( IUnknown ), __RETURN_REFERENSE )
        /// выдает код ошибки или S_OK при sucsess
        /// </summary>
        /// <param name="call_ctx"></param>
        /// <param name="ClassID"></param>
        /// <param name="clsctx"></param>
        /// <param name="spUnk"> Выходной параметр </param>
        public static HResultCode CreateInstance( t_com_call_ctx call_ctx, Guid ClassID,
                ClsCtxCode clsctx, out t_com_ptr spUnk
                                                )
        {
            spUnk = null;
            // Starts with a failure code, so EvAfterCall still receives a failure if
            // CoCreateInstance throws before it assigns hr.
            HResultCode hr = HResultCode.E_UNEXPECTED;

            #region callee
            // The work sits in the finally block of a constrained region, so an asynchronous abort
            // cannot split the call from its before and after events.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                call_ctx.EvBeforeCall();
                try
                {
                    hr = call_ctx.ComApiProvider.CoCreateInstance(
                        ClassID,
                        IntPtr.Zero,
                        clsctx,
                        StdComIID.IID_IUnknown,
                        out spUnk
                    );
                }
                finally
                {
                    // Runs even when the provider call throws, so every EvBeforeCall is paired
                    // with an EvAfterCall.
                    call_ctx.EvAfterCall( hr );
                }
            }
            #endregion

            return hr;
        }

        /// <param name="ProgID">ProgID (string) или CLSID (Guid)</param>
        public static HResultCode CreateInstance( t_com_call_ctx call_ctx, Object ProgID,
                ClsCtxCode clsctx, out t_com_ptr spUnk
                                                )
        {
            // Accepts only a boxed Guid or a string; any other type, null included, falls through
            // to CO_E_CLASSSTRING.
            if( ProgID is Guid )
                return
                    CreateInstance( call_ctx, (Guid)ProgID, clsctx, out spUnk );
            if( ProgID is String )
                return
                    CreateInstance( call_ctx, (String)ProgID, clsctx, out spUnk );
            spUnk = null;
            return HResultCode.CO_E_CLASSSTRING;
        }

        /// <summary>
        /// Запуск объекта СОМ. Обертка над
        /// CoCreateInstance( ..., clsctx, __uuidof( IUnknown ), __RETURN_REFERENSE )
        /// </summary>
        /// <param name="comApiProvider"></param>
        /// <param name="ProgID"></param>
        /// <param name="clsctx"></param>
        public static t_com_ptr CreateInstance( IComApiProvider comApiProvider, String ProgID,
                ClsCtxCode clsctx
                                                )
        {
            t_com_ptr spUnk = null;
            // The context is disposed when the block ends, after any error has been raised, and
            // the error reads its details from the context first.
            using( t_com_call_ctx_std call_ctx = new t_com_call_ctx_std( comApiProvider ) )
            {
                HResultCode hr = CreateInstance( call_ctx, ProgID, clsctx, out spUnk );
                if( fendevio.lib.com.HResultUtils.FAILED( hr ) )
                {
                    // Whatever was written to spUnk is released before raising the error, so a
                    // failed creation leaves nothing open.
                    fendevio.lib.structure.DisposeUtils.Exec( ref spUnk );
                    t_com_error com_err = new t_com_error( call_ctx );
                    com_err.add_error( hr, com_err_msg_id.cant_create_com_object_1 );
                    com_err.push( ProgID ).raise();
                }
                // A success code with an empty pointer is still treated as a failure, reported as
                // E_FAIL together with the original code.
                if( spUnk.IsInvalid )
                {
                    fendevio.lib.structure.DisposeUtils.Exec( ref spUnk );
                    t_com_error com_err = new t_com_error( HResultCode.E_FAIL,
                                        com_err_msg_id.cant_create_com_object__got_null_ptr_2 );
                    com_err.push( ProgID ).push( hr ).raise();
                }
            }
            return spUnk;
        }

    }
}
