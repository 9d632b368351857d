using System;
using fendevio.lib.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

namespace fendevio.lib.adodb
{
    /// <summary>
    /// Linking of ADO connection objects with OLE DB sessions.
    /// </summary>
    public static class AdoDbConstructor
    {
        private const com_err_src_id c_err_src = com_err_src_id.adodb__AdoDbConstructor;

        /// <summary>
        /// Complete the installation of an OLE DB session in the ADO database connection object.
        /// </summary>
        /// <param name="AdoDbConnection">An ADO connection object that supports <see cref="AdoDbInterfaceIDs.IID_ADOConnectionConstruction"/> or <see cref="AdoDbInterfaceIDs.IID_ADOConnectionConstruction15"/>.</param>
        /// <param name="pSession">[in] The pointer to an OLE DB session. Pass <b>null</b> to disable the session configuration.</param>
        /// <exception cref="t_com_error"/>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="ArgumentException"/>
        public static void attach_adodb_cn_to_oledb_session(object AdoDbConnection, t_com_ptr_wrapper pSession)
        {
            if (AdoDbConnection == null)
            {
                com.throw_sys_error.argument_is_null(com_err_src_id.adodb__AdoDbConstructor, "attach_adodb_cn_to_oledb_session", "AdoDbConnection");
            }

            using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(NativeComApiProvider.Instance))
            {
                using (t_com_ptr pUnkAdoDbConnection = t_com_ptr.CreateFromObject(AdoDbConnection))
                {
                    // The older construction interface is probed first. A probe returns false only
                    // on E_NOINTERFACE, and then the next one is tried. Any other failure throws
                    // and ends the search.
                    try
                    {
                        // check that AdoDbConnection supports the IADOConnectionConstruction interface -- the old interface to ADO database version 2.6
                        // there should be no error on the check itself
                        if (helper__attach_adodb_cn_to_oledb_session__cn_cnstr(call_ctx, pUnkAdoDbConnection, pSession))
                        {
                            return;
                        }

                        // check that AdoDbConnection supports the IADOConnectionConstruction15 interface -- the new interface for ADO database version 2.7 and higher
                        // there should be no error on the check itself
                        if (helper__attach_adodb_cn_to_oledb_session__cn_cnstr15(call_ctx, pUnkAdoDbConnection, pSession))
                        {
                            return;
                        }
                    }
                    // Catching all possible exceptions
                    catch (Exception ex)
                    {
                        // Wrap any failure with a message that names this operation, keeping the
                        // original error code.
                        t_com_error err = new t_com_error(ex);
                        err.add_error(err.ErrorCode, com_err_src_id.adodb__AdoDbConstructor, com_err_msg_id.adodb__cnstr_err__failed_to_attach_adodb_cn_to_oledb_session_0);
                        err.raise();
                    };
                }
            } // eo using

            // If we didn't leave the procedure a little higher, this means that the object wasn't actually an ADO database connection object (because it doesn't support any construction interfaces)
            t_com_error_record err_rec = new t_com_error_record(HResultCode.E_INVALIDARG, com_err_src_id.adodb__AdoDbConstructor, com_err_msg_id.adodb__arg_err__incorrect_adodb_cn_obj_1);
            err_rec.push("AdoDbConnection");

            com.throw_sys_error.invalid_arg(err_rec, "AdoDbConnection");
        }

        /// <summary>
        /// Get OLE DB session from ADO database connection object.
        /// </summary>
        /// <param name="AdoDbConnection">An ADO connection object that supports <see cref="AdoDbInterfaceIDs.IID_ADOConnectionConstruction"/> or <see cref="AdoDbInterfaceIDs.IID_ADOConnectionConstruction15"/>.</param>
        /// <returns>A pointer to the OLE DB session configured in the ADO database connection object <b>AdoDbConnection</b>.</returns>
        /// <exception cref="t_com_error"/>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="ArgumentException"/>
        public static t_com_ptr get_oledb_session_from_adodb_cn(object AdoDbConnection)
        {
            if (AdoDbConnection == null)
            {
                com.throw_sys_error.argument_is_null(com_err_src_id.adodb__AdoDbConstructor, "get_oledb_session_from_adodb_cn", "AdoDbConnection");
            }

            using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(NativeComApiProvider.Instance))
            {
                using (t_com_ptr pUnkAdoDbConnection = t_com_ptr.CreateFromObject(AdoDbConnection))
                {
                    try
                    {
                        t_com_ptr oledb_session;

                        // check that AdoDbConnection supports the IADOConnectionConstruction interface -- the old interface to ADO database version 2.6
                        // there should be no error on the check itself
                        if (helper__get_oledb_session_from_adodb_cn__cn_cnstr(call_ctx, pUnkAdoDbConnection, out oledb_session))
                        {
                            // The caller takes ownership of the returned session pointer and must
                            // dispose it.
                            return oledb_session;
                        }

                        // check that AdoDbConnection supports the IADOConnectionConstruction15 interface -- the new interface for ADO database version 2.7 and higher
                        // there should be no error on the check itself
                        if (helper__get_oledb_session_from_adodb_cn__cn_cnstr15(call_ctx, pUnkAdoDbConnection, out oledb_session))
                        {
                            return oledb_session;
                        }
                    }
                    // Catching all possible exceptions
                    catch (Exception ex)
                    {
                        t_com_error err = new t_com_error(ex);
                        err.add_error(err.ErrorCode, com_err_src_id.adodb__AdoDbConstructor, com_err_msg_id.adodb__cnstr_err__failed_to_get_oledb_session_from_adodb_cn_0);
                        err.raise();
                    };
                }
            } // eo using

            // If we didn't leave the procedure a little higher, this means that the object wasn't actually an ADO database connection object (because it doesn't support any construction interfaces)
            t_com_error_record err_rec = new t_com_error_record(HResultCode.E_INVALIDARG, com_err_src_id.adodb__AdoDbConstructor, com_err_msg_id.adodb__arg_err__incorrect_adodb_cn_obj_1);
            err_rec.push("AdoDbConnection");

            com.throw_sys_error.invalid_arg(err_rec, "AdoDbConnection");
            return null;
        }

        /// <summary>
        /// Attaches through ADOConnectionConstruction. Returns false only if the connection lacks
        /// this interface, true once the attach has succeeded, and throws otherwise.
        /// </summary>
        private static bool helper__attach_adodb_cn_to_oledb_session__cn_cnstr(t_com_call_ctx_std call_ctx, t_com_ptr pUnkAdoDbConnection, t_com_ptr_wrapper pSession)
        {
            ADOConnectionConstruction spCnConstruction = null;

            t_com_ptr_wrapper spDataSource = null;

            try
            {
                HResultCode hr;
                spCnConstruction = ADOConnectionConstruction.FromComponent(pUnkAdoDbConnection, out hr);
                if (hr.failed())
                {
                    if (hr == HResultCode.E_NOINTERFACE)
                    {
                        // AdoDbConnection does not support the IADOConnectionConstruction Interface
                        return false;
                    }

                    throw_error.query_interface(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction", hr);
                }
                if (spCnConstruction.IsInvalid)
                {
                    throw_error.query_interface_returns_null_ptr(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction", hr);
                }

                bool session_add_ref = false;

                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (pSession != null)
                    {
                        // Hold a reference on the session handle while its raw pointer is used for
                        // the data source lookup and the wrap call. It is released in finally only
                        // if the add-ref took effect.
                        pSession.DangerousAddRef(ref session_add_ref);
                    }

                    // A null or invalid session yields a null data source, so both are passed to
                    // the wrap call as null.
                    spDataSource = helper__get_oledb_datasource_from_session(call_ctx, pSession);

                    spCnConstruction.WrapDSOandSession__WithAddRef(call_ctx, spDataSource, pSession);
                }
                finally
                {
                    if (session_add_ref)
                    {
                        pSession.DangerousRelease();
                    }
                }

                // The wrap call reports failure through call_ctx rather than by throwing. This
                // check runs after the session reference has been released.
                if (call_ctx.ResultErrorCode.failed())
                {
                    t_com_error err = new t_com_error(call_ctx);
                    err.raise();
                }
            }
            finally
            {
                // Local references are released on every path, including the E_NOINTERFACE return
                // and success.
                DisposeUtils.Exec(spCnConstruction);
                DisposeUtils.Exec(spDataSource);
            }

            return true;
        }

        /// <summary>
        /// Same steps as the helper above, but through ADOConnectionConstruction15.
        /// </summary>
        private static bool helper__attach_adodb_cn_to_oledb_session__cn_cnstr15(t_com_call_ctx_std call_ctx, t_com_ptr pUnkAdoDbConnection, t_com_ptr_wrapper pSession)
        {
            ADOConnectionConstruction15 spCnConstruction = null;

            t_com_ptr_wrapper spDataSource = null;

            try
            {
                HResultCode hr;
                spCnConstruction = ADOConnectionConstruction15.FromComponent(pUnkAdoDbConnection, out hr);
                if (hr.failed())
                {
                    if (hr == HResultCode.E_NOINTERFACE)
                    {
                        // AdoDbConnection does not support the IADOConnectionConstruction15 Interface
                        return false;
                    }

                    throw_error.query_interface(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction15", hr);
                }
                if (spCnConstruction.IsInvalid)
                {
                    throw_error.query_interface_returns_null_ptr(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction15", hr);
                }

                bool session_add_ref = false;

                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (pSession != null)
                    {
                        pSession.DangerousAddRef(ref session_add_ref);
                    }

                    spDataSource = helper__get_oledb_datasource_from_session(call_ctx, pSession);

                    spCnConstruction.WrapDSOandSession__WithAddRef(call_ctx, spDataSource, pSession);
                }
                finally
                {
                    if (session_add_ref)
                    {
                        pSession.DangerousRelease();
                    }
                }

                if (call_ctx.ResultErrorCode.failed())
                {
                    t_com_error err = new t_com_error(call_ctx);
                    err.raise();
                }
            }
            finally
            {
                DisposeUtils.Exec(spCnConstruction);
                DisposeUtils.Exec(spDataSource);
            }

            return true;
        }

        /// <summary>
        /// Returns the data source of pSession, or null for a null or invalid session. The caller
        /// owns the result and must dispose it.
        /// </summary>
        private static t_com_ptr_wrapper helper__get_oledb_datasource_from_session(t_com_call_ctx_std call_ctx, t_com_ptr_wrapper pSession)
        {
            if (pSession == null)
                return null;

            if (pSession.IsInvalid)
                return null;

            IGetDataSource spGetDataSource = null;
            try
            {
                HResultCode hr;
                // Unlike the connection probes, a session without IGetDataSource is an error, not
                // a reason to fall back.
                spGetDataSource = IGetDataSource.FromComponent(pSession, out hr);
                if (hr.failed())
                {
                    throw_error.query_interface(com_err_src_id.adodb__AdoDbConstructor, "IGetDataSource", hr);
                }
                if (spGetDataSource.IsInvalid)
                {
                    throw_error.query_interface_returns_null_ptr(com_err_src_id.adodb__AdoDbConstructor, "IGetDataSource", hr);
                }

                t_com_ptr ds_ptr = spGetDataSource.GetDataSource(call_ctx);
                if (call_ctx.ResultErrorCode.failed())
                {
                    // Release any pointer returned along with the failure before raising, so it is
                    // not leaked.
                    DisposeUtils.Exec(ds_ptr);
                    t_com_error err = new t_com_error(call_ctx);
                    err.add_error(HResultCode.E_FAIL, com_err_src_id.adodb__AdoDbConstructor, com_err_msg_id.adodb__failed_to_obtain_the_oledb_data_source_from_session_0);
                    err.raise();
                }

                if (ds_ptr.IsInvalid)
                {
                    DisposeUtils.Exec(ds_ptr);
                    t_com_error err = new t_com_error(
                        HResultCode.E_FAIL, com_err_src_id.adodb__AdoDbConstructor, com_err_msg_id.adodb__failed_to_obtain_the_oledb_data_source_from_session__got_null_ptr_0);
                    err.raise();
                }

                return ds_ptr;
            }
            finally
            {
                DisposeUtils.Exec(spGetDataSource);
            } // eo try ... finally
        }

        /// <summary>
        /// Returns false only when the connection lacks ADOConnectionConstruction. On true,
        /// spSession is owned by the caller.
        /// </summary>
        private static bool helper__get_oledb_session_from_adodb_cn__cn_cnstr(t_com_call_ctx_std call_ctx, t_com_ptr pUnkAdoDbConnection, out t_com_ptr spSession)
        {
            spSession = null;

            ADOConnectionConstruction spCnConstruction = null;

            try
            {
                HResultCode hr;
                spCnConstruction = ADOConnectionConstruction.FromComponent(pUnkAdoDbConnection, out hr);
                if (hr.failed())
                {
                    if (hr == HResultCode.E_NOINTERFACE)
                    {
                        // AdoDbConnection does not support the IADOConnectionConstruction Interface
                        return false;
                    }

                    throw_error.query_interface(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction", hr);
                }
                if (spCnConstruction.IsInvalid)
                {
                    throw_error.query_interface_returns_null_ptr(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction", hr);
                }

                // GetSession reports failure through call_ctx, not by throwing.
                spSession = spCnConstruction.GetSession(call_ctx);
                if (call_ctx.ResultErrorCode.failed())
                {
                    // very unlikely
                    DisposeUtils.Exec(ref spSession);
                    t_com_error err = new t_com_error(call_ctx);
                    err.raise();
                }

            }
            finally
            {
                DisposeUtils.Exec(spCnConstruction);
            }

            return true;
        }

        /// <summary>
        /// Same steps as the helper above, but through ADOConnectionConstruction15.
        /// </summary>
        private static bool helper__get_oledb_session_from_adodb_cn__cn_cnstr15(t_com_call_ctx_std call_ctx, t_com_ptr pUnkAdoDbConnection, out t_com_ptr spSession)
        {
            spSession = null;

            ADOConnectionConstruction15 spCnConstruction = null;

            try
            {
                HResultCode hr;
                spCnConstruction = ADOConnectionConstruction15.FromComponent(pUnkAdoDbConnection, out hr);
                if (hr.failed())
                {
                    if (hr == HResultCode.E_NOINTERFACE)
                    {
                        // AdoDbConnection does not support the IADOConnectionConstruction15 Interface
                        return false;
                    }

                    throw_error.query_interface(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction15", hr);
                }
                if (spCnConstruction.IsInvalid)
                {
                    throw_error.query_interface_returns_null_ptr(com_err_src_id.adodb__AdoDbConstructor, "ADOConnectionConstruction15", hr);
                }

                spSession = spCnConstruction.GetSession(call_ctx);
                if (call_ctx.ResultErrorCode.failed())
                {
                    // very unlikely
                    DisposeUtils.Exec(ref spSession);
                    t_com_error err = new t_com_error(call_ctx);
                    err.raise();
                }

            }
            finally
            {
                DisposeUtils.Exec(spCnConstruction);
            }

            return true;
        }
    } // eo public static class AdoDbConstructor

} // eo namespace fendevio.lib.adodb
