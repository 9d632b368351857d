/*
 * Creates and prepares an OLE DB provider for a connection. CreateInstance resolves the provider
 * from the connection options, either as a ProgID string or as a class ID derived from a file, and
 * caches ProgID-to-CLSID lookups. It creates the COM object either directly or through an
 * OleDbServices component, and returns a matching Core_ProviderInitServices strategy.
 * LoadInitializeFile and SetInitializeProperties push settings into a provider object; the latter
 * uses that strategy to describe the initialization properties. CreateDataSource instead sends the
 * option values through IDBDataSourceAdmin to create a new data source. Errors are raised as
 * OleDbException carrying the provider's identity and, where known, the first rejected property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using fendevio.data.oledb.structure;
using fendevio.lib;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core {
    internal static class Core_ProviderFactory {
        /// <summary>
        /// services is passed by ref because the caller gets back the component actually used. It
        /// is null on the direct path, or the shared Internal__Instance when null was passed in and
        /// services are wanted.
        /// </summary>
        public static void CreateInstance(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx
          , ref OleDbServices services
          , Core_ConnectionOptions connectionOptions
          , out object result_ProviderProgID
          , out Guid result_ProviderClassID
          , out t_com_ptr result_ProviderInstance
          , out Core_ProviderInitServices result_ProviderInitServices
        ) {
            result_ProviderProgID = Helper__GetProviderProgID(errorSourceID, call_ctx, connectionOptions);
            result_ProviderClassID = Helper__GetProviderClassID(errorSourceID, call_ctx, result_ProviderProgID);

            // This case and OleDbServices set to NONE both fall through to direct creation below,
            // with services cleared and the standard init strategy.
            if (result_ProviderClassID == SvcClassID.CLSID_PDPO) {
                services = null;
            }
            else if (connectionOptions.OleDbServices == DBPROPVAL__OLEDBSERVICES.NONE) {
                services = null;
            }
            else {
                if (services == null) {
                    services = OleDbServices.Internal__Instance;
                }

                // The pointer is paired with an init strategy bound to the same services and class
                // ID, so later property lookups go through the same component.
                result_ProviderInstance = Helper__CreateInstance_ThroughOleDbSvc(errorSourceID, call_ctx, services, result_ProviderProgID, result_ProviderClassID);
                result_ProviderInitServices = new Core_ProviderInitServices_For_OleDbServices(services, result_ProviderClassID);
                return;
            }

            result_ProviderInstance = Helper__CreateInstance_Direct(errorSourceID, call_ctx, result_ProviderProgID, result_ProviderClassID);
            result_ProviderInitServices = Core_ProviderInitServices_Std.Instance;
        }

        public static void LoadInitializeFile(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx
          , t_com_ptr_wrapper providerUnkPtr
          , object providerProgID
          , string fileName
        ) {
            // No file name means there is nothing to load, and this is not an error.
            if (string.IsNullOrEmpty(fileName)) {
                return;
            }

            HResultCode hr;
            // The using block releases the interface pointer on every path, including the raises
            // below.
            using (IPersistFile pIPersistFile = IPersistFile.FromComponent(providerUnkPtr, out hr)) {
                // E_NOINTERFACE is tested before the generic failure check, so a provider that
                // cannot load from a file gets DB_E_NOTSUPPORTED instead of a query-interface
                // error.
                if (hr == HResultCode.E_NOINTERFACE) {
                    OleDbException exc = new OleDbException(HResultCode.DB_E_NOTSUPPORTED, errorSourceID, ErrMessageID.cn_err__not_support_init_from_file_1);
                    exc.push_object(providerProgID).raise();
                }

                if (hr.failed()) {
                    ThrowError.CantQueryInterface(errorSourceID, "IPersistFile", hr);
                }

                if (pIPersistFile.IsInvalid) {
                    ThrowError.QueryInterfaceReturnNullPtr(errorSourceID, "IPersistFile", hr);
                }

                // The file is opened read-only, and the outcome is read from call_ctx rather than
                // from a return value.
                pIPersistFile.Load(call_ctx, fileName, StorageMode.Read);
                if (call_ctx.ResultErrorCode.failed()) {
                    OleDbException exc = new OleDbException(call_ctx);
                    exc.add_error(call_ctx.ResultErrorCode, errorSourceID, ErrMessageID.cn_err__failed_to_load_file_with_init_params_2);
                    exc.push_object(providerProgID).push(fileName).raise();
                }
            }
        }

        public static void SetInitializeProperties(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx
          , Core_ProviderInitServices providerInitServices
          , IDBProperties pIDBProperties
          , Core_ConnectionOptions connectionOptions
        ) {
            // The method is skipped when the options hold no provider properties, or when
            // BuildValues yields none. This way SetProperties is never called with an empty set.
            if (connectionOptions.GetProviderPropertyCount() == 0) {
                return;
            }

            Core_DataSource_InitProps initProps = providerInitServices.GetDataSourceInitProps(errorSourceID, call_ctx, pIDBProperties);
            List<TDBProperty> propertySetBuffer = initProps.BuildValues(errorSourceID, connectionOptions);
            if (propertySetBuffer.Count == 0) {
                return;
            }

            // The list is handed to the native buffer. After SetProperties, GetStatus copies each
            // property's status back into the same list, which the error search below reads.
            using (TDBPropertySet_Buffer2 buffer = TDBPropertySet_Buffer2.Create(call_ctx, /*__move*/propertySetBuffer)) {
                pIDBProperties.SetProperties(call_ctx, buffer.PropSetCount, buffer.DangerousGetHandle());
                buffer.GetStatus(/*out*/propertySetBuffer);
            }

            // Any result other than ok() becomes an exception, including the DB_S_ERRORSOCCURRED
            // success code.
            if (!call_ctx.ResultErrorCode.ok()) {
                OleDbException exc = new OleDbException(call_ctx);

                int ibad = 0;
                int icount = propertySetBuffer.Count;

                // Only the ERRORSOCCURRED codes carry per-property statuses, and the loop stops at
                // the first status that is not OK. Example: statuses OK, NOTSUPPORTED, OK give
                // ibad = 1, so the second property is reported. For other codes ibad is set to
                // icount, which forces the generic message.
                if (call_ctx.ResultErrorCode == HResultCode.DB_S_ERRORSOCCURRED || call_ctx.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED) {
                    do {
                        if (propertySetBuffer[ibad].status != DBPROPSTATUS.OK) {
                            break;
                        }

                        ibad++;
                    } while (ibad != icount);
                }
                else {
                    ibad = icount;
                }

                if (ibad == icount) {
                    exc.add_error(call_ctx.ResultErrorCode, errorSourceID, ErrMessageID.cn_err__problem_with_install_init_prop_values_0);
                    exc.raise();
                } // if
                else {
                    // FindByID maps the failing id back to its descriptor so the message can
                    // include the property name.
                    TDBPropertyInfo info = initProps.FindByID(propertySetBuffer[ibad].id);
                    exc.add_error(call_ctx.ResultErrorCode, errorSourceID, ErrMessageID.cn_err__problem_with_install_init_prop_values_4);
                    exc.push2(info.id).push(info.name).push(propertySetBuffer[ibad].status).raise();
                }
            } // if call_ctx.ResultErrorCode.failed
        }

        public static void CreateDataSource(
            ErrSourceID errorSourceID
          , OleDbConnection parentConnection
          , t_com_call_ctx_std call_ctx
          , IDBDataSourceAdmin pIDBDataSourceAdmin
          , Core_ConnectionOptions connectionOptions
          , out t_com_ptr ppDBSession
        ) {
            // Builds a property set from the connection options using the descriptors the admin
            // interface reports, then creates the data source. On any exception the returned
            // session pointer is disposed and never reaches ppDBSession.
            Core_DbAdminDataSourcePropDescrs descrs = new Core_DbAdminDataSourcePropDescrs(errorSourceID, call_ctx, pIDBDataSourceAdmin);

            List<TDBProperty> propertySetBuffer = new List<TDBProperty>();

            t_com_ptr _ppDBSession = null;

            ParameterList unknownValues = null;

            TDBProperty propExtendedProperties = null;

            for (int i = 0, icount = connectionOptions.GetProviderPropertyCount(); i != icount; i++) {
                Core_ConnectionOptions.tagPropertyData name_value = connectionOptions.GetProviderProperty(i);

                // Option names are matched case-insensitively against the descriptors listed by
                // name. k.result tells whether a match exists, and k.position is its index.
                SearchResult<int> k = LowerSearch.Exec(descrs.m_PropDescriptions_ByName, name_value.name, descrs.m_PropertyComparer_ByName);
                if (k.result) {
                    TDBPropertyInfo info = descrs.m_PropDescriptions_ByName[k.position];

                    TDBProperty prop = new TDBProperty();
                    prop.id = info.id;
                    // The text is converted to the descriptor's variant type, so a bad value
                    // raises here, before anything is sent to the provider.
                    prop.value = Core_PropertyValueConverter.ConvertToRequiredType(errorSourceID, info, name_value.value);
                    prop.status = DBPROPSTATUS.OK;
                    prop.options = DBPROPOPTIONS.NONE;

                    propertySetBuffer.Add(prop);

                    // Remembered so that unknown options can later be merged into an
                    // extended-properties value the caller gave explicitly.
                    if (prop.id == Core_OleDbPropID.Init.ExtPropID) {
                        propExtendedProperties = prop;
                    }
                }
                else {
                    // Names the provider does not describe are collected in a list created lazily,
                    // so it stays null when every name is known.
                    if (unknownValues == null) {
                        unknownValues = new ParameterList();
                    }

                    unknownValues.AddNew(name_value.name, name_value.value);
                }
            }

            if (unknownValues != null) {
                // With no explicit extended-properties option, the unknown names become its value
                // only if the provider describes that property. Otherwise they are dropped without
                // an error.
                if (propExtendedProperties == null) {
                    SearchResult<int> k = LowerSearch.Exec(descrs.m_PropDescriptions_ByID, Core_OleDbPropID.Init.ExtPropID,
                        descrs.m_PropertyComparer_ByID);
                    if (k.result) {
                        propExtendedProperties = new TDBProperty();
                        propExtendedProperties.id = Core_OleDbPropID.Init.ExtPropID;
                        propExtendedProperties.value = unknownValues.CreateText();
                        propExtendedProperties.status = DBPROPSTATUS.OK;
                        propExtendedProperties.options = DBPROPOPTIONS.NONE;
                        propertySetBuffer.Add(propExtendedProperties);
                    } // if
                } // if
                else {
                    // With an explicit extended-properties option, the text of the unknown names
                    // comes first. It is followed by ';' and the explicit text when that text is
                    // non-empty, so both reach the provider as one string.
                    StringBuilder buffer = new StringBuilder();
                    unknownValues.CreateText(buffer);

                    if (propExtendedProperties.value != null) {
                        String txt = propExtendedProperties.value.ToString();
                        if (txt.Length > 0) {
                            buffer.Append(";");
                            buffer.Append(txt);
                        }
                    }

                    propExtendedProperties.value = buffer.ToString();
                } // else
            } // if

            // The set is sorted by id with the same comparer that orders the id descriptor list,
            // before it is marshalled.
            propertySetBuffer.Sort(descrs.m_PropertyComparer_ByID);

            try {
                using (TDBPropertySet_Buffer2 buffer = TDBPropertySet_Buffer2.Create(call_ctx, /*__move*/propertySetBuffer)) {
                    pIDBDataSourceAdmin.CreateDataSource(call_ctx, buffer.PropSetCount, buffer.DangerousGetHandle(), out _ppDBSession);
                    buffer.GetStatus(/*ref*/propertySetBuffer);
                } // using

                // A null result means no error has to be raised; otherwise the exception built
                // from call_ctx is raised below.
                OleDbException exc = OleDbConnection.Dangerous__ProcessResult(call_ctx, parentConnection, errorSourceID, ErrMessageID.cn_err__failed_to_create_data_source__by_reason_1);

                if (exc != null) {
                    // For DB_E_ERRORSOCCURRED, only the first property whose returned status is
                    // not OK is added to the exception, with its id, name and status.
                    if (call_ctx.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED) {
                        for (int i = 0, icount = propertySetBuffer.Count; i != icount; i++) {
                            if (propertySetBuffer[i].status != DBPROPSTATUS.OK) {
                                SearchResult<int> r = LowerSearch.Exec(descrs.m_PropDescriptions_ByID,
                                    propertySetBuffer[i].id, descrs.m_PropertyComparer_ByID);

                                exc.add_error(call_ctx.ResultErrorCode, errorSourceID, ErrMessageID.cn_err__problem_with_install_init_prop_values_4);
                                TDBPropertyInfo info = descrs.m_PropDescriptions_ByID[r.position];
                                exc.push2(info.id).push(info.name).push(propertySetBuffer[i].status);
                                break;
                            }
                        }
                    }

                    exc.raise();
                }
            }
            catch {
                DisposeUtils.Exec(ref _ppDBSession);
                throw;
            }

            ppDBSession = _ppDBSession;
        }

        /// <summary>
        /// Returns either the Provider string as given or, when only FileName is set, the boxed
        /// class ID derived from that file. Helper__GetProviderClassID depends on these being its
        /// two input types. With neither set, a provider-not-defined error is raised.
        /// </summary>
        private static object Helper__GetProviderProgID(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx
          , Core_ConnectionOptions connectionOptions
        ) {
            if (!string.IsNullOrEmpty(connectionOptions.Provider)) {
                return connectionOptions.Provider;
            }

            Guid clsidFromFile = default(Guid);
            if (!string.IsNullOrEmpty(connectionOptions.FileName)) {
                HResultCode hr = ClsidUtils.FilenameToClsid(call_ctx, connectionOptions.FileName, out clsidFromFile);
                if (hr.failed()) {
                    OleDbException exc = new OleDbException(call_ctx);
                    exc.add_error(hr, errorSourceID, ErrMessageID.cn_err__cant_detect_provider_id_from_file_name_1);
                    exc.push(connectionOptions.FileName).raise();
                }

                return clsidFromFile;
            }

            ThrowSysError.invalid_operation(errorSourceID, ErrMessageID.cn_err__provider_not_defined_0);
            return null;
        }

        /// <summary>
        /// Creates the provider as an in-process server. A not-found result gets its own message
        /// and any other failure a generic one. A success that still yields an invalid pointer gets
        /// an E_FAIL error quoting the returned code.
        /// </summary>
        private static t_com_ptr Helper__CreateInstance_Direct(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx
          , object ProviderProgID
          , Guid ClassID
        ) {
            t_com_ptr unkPtr = null;

            // Prepares the following try block as a constrained execution region, so the cleanup
            // in catch is readied in advance.
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                HResultCode hr = ObjectUtils.CreateInstance(call_ctx, ClassID, ClsCtxCode.INPROC_SERVER, out unkPtr);
                if (hr.failed()) {
                    if (Helper__IsProviderNotFoundErr(hr)) {
                        OleDbException exc_ = new OleDbException(call_ctx);
                        exc_.add_error(hr, errorSourceID, ErrMessageID.com_err__oledb_provider_not_found_1);
                        exc_.push_object(ProviderProgID).raise();
                    }

                    OleDbException exc = new OleDbException(call_ctx);
                    exc.add_error(hr, errorSourceID, ErrMessageID.com_err__cant_create_oledb_provider_1);
                    exc.push_object(ProviderProgID).raise();
                }

                if (unkPtr.IsInvalid) {
                    OleDbException exc = new OleDbException(HResultCode.E_FAIL, errorSourceID, ErrMessageID.com_err__cant_create_oledb_provider__got_null_ptr_2);
                    exc.push_object(ProviderProgID).push(hr).raise();
                }
            }
            catch {
                if (unkPtr != null) {
                    unkPtr.Dispose();
                }

                throw;
            }

            return unkPtr;
        }

        /// <summary>
        /// Has the same outcomes as direct creation, but the call goes through the services
        /// component. That component must stay locked during the call and may already be disposed,
        /// and the result code comes from call_ctx.
        /// </summary>
        private static t_com_ptr Helper__CreateInstance_ThroughOleDbSvc(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx // it can be lock, and it can't be dispose until exit this method or function
          , OleDbServices services // it can be dispose. It can be lock. It is required do lock before use it
          , object ProviderProgID
          , Guid ClassID
        ) {
            t_com_ptr unkPtr = null;

            bool service_was_locked = false;
#pragma warning disable RCS1139
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                // TryLock sets service_was_locked only on success, so a disposed component leaves
                // it false and an object-disposed error is raised.
                services.ComponentLife__TryLock(ref service_was_locked);
                if (!service_was_locked) {
                    ThrowSysError.object_was_disposed(new Core_ExceptionRecord(HResultCode.E_FAIL, errorSourceID, 
                        ErrMessageID.cn_err__cant_create_oledb_provider__services_was_disposed_0), "Services");
                }

                unkPtr = services.Dangerous__CreateDbInstance(call_ctx, ClassID, ClsCtxCode.INPROC_SERVER);

                if (call_ctx.ResultErrorCode.failed()) {
                    OleDbException exc = new OleDbException(call_ctx);
                    if (Helper__IsProviderNotFoundErr(call_ctx.ResultErrorCode)) {
                        exc.add_error(call_ctx.ResultErrorCode, errorSourceID, ErrMessageID.com_err__oledb_provider_not_found_1);
                        exc.push_object(ProviderProgID).raise();
                    }

                    exc.add_error(call_ctx.ResultErrorCode, errorSourceID, ErrMessageID.com_err__cant_create_oledb_provider_1);
                    exc.push_object(ProviderProgID).raise();
                }

                if (unkPtr.IsInvalid) {
                    OleDbException exc = new OleDbException(HResultCode.E_FAIL, errorSourceID, ErrMessageID.com_err__cant_create_oledb_provider__got_null_ptr_2);
                    exc.push_object(ProviderProgID).push(call_ctx.ResultErrorCode).raise();
                }
            }
            catch {
                DisposeUtils.Exec(ref unkPtr);
                throw;
            }
            finally {
                if (service_was_locked) {
                    services.ComponentLife__UnLock();
                }
            }
#pragma warning restore RCS1139

            return unkPtr;
        }

        /// <summary>
        /// Process-wide cache from ProgID to class ID, created with capacity 64 and guarded by
        /// locking on the cache object itself.
        /// </summary>
        private static readonly Structure_FixedSizeCache<string, Guid> sm_Cache__ProgID_To_ClassID = new Structure_FixedSizeCache<string, Guid>(64);

        private static Guid Helper__GetProviderClassID(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx
          , object ProviderProgID
        ) {
            // A Guid here came from the file-name path and needs no lookup.
            if (ProviderProgID is Guid Case1_ClassID) {
                return /*__return*/Case1_ClassID;
            }

            if (ProviderProgID is string Case2_strProviderProgID) {
                Guid ClassID;

                // The cache is checked under the lock, but the conversion runs outside it, so two
                // threads may convert the same ProgID at once. The second locked check keeps
                // whichever entry was added first and returns that entry.
                lock (sm_Cache__ProgID_To_ClassID) {
                    Guid OutItem = Guid.Empty;
                    if (sm_Cache__ProgID_To_ClassID.TryGetValue(Case2_strProviderProgID, out OutItem)) {
#pragma warning disable RCS1139
                        return OutItem;
#pragma warning restore RCS1139
                    }
                }

                ClassID = Helper__StringToClsid(errorSourceID, call_ctx, Case2_strProviderProgID);

                lock (sm_Cache__ProgID_To_ClassID) {
                    Guid OutItem = Guid.Empty;
                    if (sm_Cache__ProgID_To_ClassID.TryGetValue(Case2_strProviderProgID, out OutItem)) {
#pragma warning disable RCS1139
                        return OutItem;
#pragma warning restore RCS1139
                    }

                    sm_Cache__ProgID_To_ClassID.Add(Case2_strProviderProgID, ClassID);
                }

                return /*__return*/ClassID;
            }

            // Any other type of provider identifier is reported as an internal bug.
            ThrowBugCheck.unexpected_type_of_providerProgID(ErrSourceID.Core_ProviderFactory, ProviderProgID);
            return Guid.Empty;
        }

        private static Guid Helper__StringToClsid(
            ErrSourceID errorSourceID
          , t_com_call_ctx_std call_ctx
          , string strProviderProgID
        ) {
            Guid ProviderClassID = Guid.Empty;

            // A not-found result produces the provider-not-found message; other failures produce a
            // conversion message naming the ProgID.
            HResultCode hr = ClsidUtils.StringToClsid(call_ctx, strProviderProgID, out ProviderClassID);
            if (hr.failed()) {
                if (Helper__IsProviderNotFoundErr(hr)) {
                    OleDbException exc_ = new OleDbException(call_ctx);
                    exc_.add_error(hr, errorSourceID, ErrMessageID.com_err__oledb_provider_not_found_1);
                    exc_.push(strProviderProgID).raise();
                }

                OleDbException exc = new OleDbException(call_ctx);
                exc.add_error(hr, errorSourceID, ErrMessageID.com_err__cant_convert_progID_to_classID_1);
                exc.push(strProviderProgID).raise();
            }

            return ProviderClassID;
        }

        /// <summary>
        /// Single place that decides which result codes mean the provider could not be found. It is
        /// shared by the direct, services and ProgID conversion paths.
        /// </summary>
        private static bool Helper__IsProviderNotFoundErr(HResultCode hr) {
            return ErrorUtils.IsObjectNotFoundErr(hr);
        }
    }
}
