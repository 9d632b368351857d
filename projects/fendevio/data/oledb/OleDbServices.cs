/*
 * Owns an IDataInitialize COM object, created in-process through an IComApiProvider, and hands out
 * OleDbConnection instances bound to this object. The constructors resolve a class ID, either the
 * default, a given Guid, or one converted from a ProgID, and then create and query the COM object.
 * Public members run inside a lock taken from m_ComponentLifeManager, so they cannot overlap
 * disposal; the terminator clears the provider, the COM pointer and the cache. Internal code uses
 * a lazily created shared instance, which Dispose ignores. Internal code also uses a cache of data
 * source initialization properties keyed by provider class ID.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using fendevio.lib;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.lib.oledb;
using fendevio.lib.com;
using fendevio.data.oledb.core;

namespace fendevio.data.oledb
{
    // #b002 Подключено Structure_IComponentLifeTerminator
    public sealed partial class OleDbServices : IDisposable, Structure_IComponentLifeTerminator
    {
        const ErrSourceID c_ErrSrcID = ErrSourceID.OleDbServices;

        /// <summary>
        /// Used by the parameterless constructor and by the CreateWithComApiProvider overload that
        /// takes no class ID.
        /// </summary>
        static readonly Guid sm_DefaultClassID = SvcClassID.CLSID_MSDAINITIALIZE;
        /// <summary>
        /// Published at most once by Internal__Instance; Dispose returns early for this object.
        /// </summary>
        static OleDbServices sm_Instance = null;

        /// <summary>
        /// Guards the object's lifetime. Public members lock it with this object and release it in
        /// finally, and Dispose is routed through it.
        /// </summary>
        Structure_ComponentLifeManager m_ComponentLifeManager;
        
        IComApiProvider m_ComApiProvider;
        /// <summary>
        /// Assigned by Helper__CreateDataInitializeObject only after the interface query succeeds;
        /// cleared and released by the terminator.
        /// </summary>
        IDataInitialize m_spIDataInitialize;
        
        /// <summary>
        /// Keyed by provider class ID and guarded by locking on the dictionary itself; the
        /// terminator sets the field to null.
        /// </summary>
        Dictionary<Guid, Core_DataSource_InitProps> m_Cache__DsInitProps =
            new Dictionary<Guid, Core_DataSource_InitProps>(); // #b011

        public OleDbServices()
        {
            Helper__Init(NativeComApiProvider.Instance, sm_DefaultClassID);
        }

        public OleDbServices(Guid classID)
        {
            Helper__Init(NativeComApiProvider.Instance, classID);
        }

        /// <summary>
        /// A null ProgID is rejected before any COM work; other bad strings fail later in
        /// StringToClsid.
        /// </summary>
        public OleDbServices(string progID)
        {
            if (progID == null)
                ThrowSysError.argument_is_null(ErrSourceID.OleDbServices, "constructor", "progID");

            Helper__Init(NativeComApiProvider.Instance, progID);
        }

        // #b007
        OleDbServices(tagFactoryCnstr tag, IComApiProvider comApiProvider, Guid classID)
        {
            // Reached only from CreateWithComApiProvider, which has already checked comApiProvider
            // for null.
            Helper__Init(comApiProvider, classID);
        }

        // #b007
        OleDbServices(tagFactoryCnstr tag, IComApiProvider comApiProvider, string progID)
        {
            Helper__Init(comApiProvider, progID);
        }

        /// <summary>
        /// These overloads mirror the public constructors but use a caller-supplied COM API
        /// provider instead of NativeComApiProvider.Instance.
        /// </summary>
        public static OleDbServices CreateWithComApiProvider(IComApiProvider comApiProvider)
        { // #b007
            if ( comApiProvider == null)
                ThrowSysError.argument_is_null(ErrSourceID.OleDbServices, "CreateWithComApiProvider", "comApiProvider");

            return new OleDbServices(new tagFactoryCnstr(), comApiProvider, sm_DefaultClassID);
        }
        public static OleDbServices CreateWithComApiProvider(IComApiProvider comApiProvider, Guid classID)
        { // #b007
            if ( comApiProvider == null)
                ThrowSysError.argument_is_null(ErrSourceID.OleDbServices, "CreateWithComApiProvider", "comApiProvider");

            return new OleDbServices(new tagFactoryCnstr(), comApiProvider, classID);
        }
        public static OleDbServices CreateWithComApiProvider(IComApiProvider comApiProvider, string progID)
        { // #b007
            if ( comApiProvider == null)
                ThrowSysError.argument_is_null(ErrSourceID.OleDbServices, "CreateWithComApiProvider", "comApiProvider");

            if (progID == null)
                ThrowSysError.argument_is_null(ErrSourceID.OleDbServices, "CreateWithComApiProvider", "progID");

            return new OleDbServices(new tagFactoryCnstr(), comApiProvider, progID);
        }

        // #b006
        internal static OleDbServices Internal__Instance
        { get {
            // Lazy creation without a lock: two threads can both see null and each build an
            // instance.
            if (sm_Instance == null)
            {
                var new_inst = new OleDbServices();

                // CompareExchange stores only the first instance. If thread A publishes first,
                // thread B's instance is not sm_Instance, so disposing it goes through the full
                // teardown.
                if ( Interlocked.CompareExchange(ref sm_Instance, new_inst, null) != null)
                {
                    // Второй поток #v001 в этой точке удалит себя
                    DisposeUtils.Exec(ref new_inst);
                }
            }

            // Reads the field again, so every caller gets the published winner rather than its own
            // discarded instance.
            return sm_Instance;
        } }
        
        // #b004
        internal IComApiProvider Dangerous__GetComApiProvider() {return m_ComApiProvider;}

        internal t_com_ptr Dangerous__CreateDbInstance(t_com_call_ctx_std call_ctx, Guid ClassID, ClsCtxCode clsctx)
        {
            // A call context from a different COM API provider is refused with an
            // invalid-operation error before the COM object is used.
            if (!object.ReferenceEquals(call_ctx.ComApiProvider,m_ComApiProvider))
                Helper__ThrowErr__OleDbServicesUsesAnotherComApiProvider();

            return m_spIDataInitialize.CreateDBInstance(call_ctx, ClassID, clsctx);
        }

        /// <summary>
        /// Double-checked cache. The first lookup happens under the lock. On a miss, the properties
        /// are loaded outside the lock, and the lookup is repeated under the lock before adding. If
        /// two threads miss on the same class ID, both load, but the first to add wins and the
        /// second returns the cached object. Every caller therefore shares one instance per
        /// provider class ID.
        /// </summary>
        internal Core_DataSource_InitProps Dangerous__GetDsInitProps(Guid providerClassID, ErrSourceID errorSourceID, t_com_call_ctx_std call_ctx, IDBProperties pIDBProperties)
        {
            Core_DataSource_InitProps props = null;
            
            // Both lock statements use this one captured reference as the lock object.
            var dict_lock = m_Cache__DsInitProps;
            lock(dict_lock) if (m_Cache__DsInitProps.TryGetValue(providerClassID, out props))
            { return props; }

            // The provider check runs only on a cache miss; a hit returns before it.
            if (!object.ReferenceEquals(call_ctx.ComApiProvider, m_ComApiProvider))
                Helper__ThrowErr__OleDbServicesUsesAnotherComApiProvider();

            // Loaded without holding the lock, so a slow COM call does not block other lookups.
            props = Core_DataSource_InitProps.Load(errorSourceID, call_ctx, pIDBProperties);

            lock(dict_lock)
            { // #m001
                Core_DataSource_InitProps props_in_cache = null;
                
                if (m_Cache__DsInitProps.TryGetValue(providerClassID, out props_in_cache))
                { return props_in_cache; }
                
                m_Cache__DsInitProps.Add(providerClassID, props);
            }

            return props;
        }

        // #b002
        public IComApiProvider ComApiProvider
        { get
        {
            // Lock sets lock_flag only when it takes the lock, and finally releases only in that
            // case. PrepareConstrainedRegions makes the try/finally a constrained execution
            // region.
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The method name passed here is what the object-disposed error reports if the
                // object is already disposed.
                m_ComponentLifeManager.Lock(this, ref lock_flag, "get_ComApiProvider");
                return Implementation__get_ComApiProvider();
            }
            finally {if (lock_flag) m_ComponentLifeManager.UnLock(this);}
        } }

        // #b002
        public OleDbConnection CreateConnection()
        {
            // Same lock pattern as ComApiProvider; the connection is created while disposal is
            // held off.
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "CreateConnection");
                return Implementation__CreateConnection();
            }
            finally{if (lock_flag) m_ComponentLifeManager.UnLock(this);}
        }

        // #b002
        public OleDbConnection CreateConnection(String cn_str)
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "CreateConnection(cn_str)");
                return Implementation__CreateConnection(cn_str);
            }
            finally{if (lock_flag) m_ComponentLifeManager.UnLock(this);}
        }

        // #b002
        public void Dispose()
        {
            // The shared internal instance cannot be disposed through this method, so internal
            // users never lose it this way.
            if (this == sm_Instance) return; // #b006

            m_ComponentLifeManager.Dispose(this, true);
        }

        /// <summary>
        /// Raises the object-disposed error and names the member the caller tried to run.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(String ExecMethodName)
        {
            ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.OleDbServices, ExecMethodName);
        }
        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
        {
            // Only explicit disposal releases resources; with disposing false nothing is done.
            if (disposing)
            {
                // Each field is swapped to null atomically. The COM pointer is released only after
                // m_spIDataInitialize already reads null.
                Interlocked.Exchange(ref m_ComApiProvider, null);

                var inst = Interlocked.Exchange(ref m_spIDataInitialize, null);

                Interlocked.Exchange(ref m_Cache__DsInitProps, null);
                DisposeUtils.Exec(ref inst);
            }
        }

        
        // #b002 С семантикой как описано в структуре Structure_ComponentLifeManager
        internal void ComponentLife__TryLock(ref bool lock_flag)
        {
            // A try-variant of the lock for internal callers; the caller must pair a set lock_flag
            // with ComponentLife__UnLock.
            m_ComponentLifeManager.TryLock(this, ref lock_flag);
        }
        
        // #b002 С семантикой как описано в структуре Structure_ComponentLifeManager
        internal void ComponentLife__UnLock()
        {
            m_ComponentLifeManager.UnLock(this);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        internal void Debug__ComponentLife__CheckLifeIsLock()
        {
        }

        /* Реализация свойства ComApiProvider
         * #b002
         */
        IComApiProvider Implementation__get_ComApiProvider()
        {
            return m_ComApiProvider;
        }
        
        /* Реализация метода CreateConnection
         * #b002
         */
        OleDbConnection Implementation__CreateConnection()
        {
            // A null connection string yields a connection that must have its string set before it
            // is used.
            return new OleDbConnection(null, this);;
        }
        
        /* Реализация метода CreateConnection
         * #b002
         */
        OleDbConnection Implementation__CreateConnection(string cn_str)
        {
            return new OleDbConnection(cn_str, this);
        }
        
        void Helper__Init(IComApiProvider comApiProvider, Guid classID)
        {
            // The provider must be stored first because the call context below is built from it.
            m_ComApiProvider = comApiProvider;

            using(var call_ctx=new t_com_call_ctx_std(m_ComApiProvider))
            { Helper__CreateDataInitializeObject(call_ctx, classID); }
        }
        
        void Helper__Init(IComApiProvider comApiProvider, String progID)
        {
            m_ComApiProvider = comApiProvider;

            Guid clidDataInitialize = Guid.Empty;
            
            using(var call_ctx=new t_com_call_ctx_std(m_ComApiProvider))
            {
                // Converts the ProgID to a class ID. On a failed HRESULT, an OleDbException is
                // raised that carries the ProgID as its message argument.
                var hr = ClsidUtils.StringToClsid(call_ctx, progID, out clidDataInitialize);
                
                if (fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed(hr))
                {
                    OleDbException oleDbEx = new OleDbException(call_ctx);
                    oleDbEx.add_error(hr, ErrSourceID.OleDbServices, ErrMessageID.oledb_svc_err__cant_create_sys_oledb_initializer__1);
                    oleDbEx.push(progID).raise();
                }

                Helper__CreateDataInitializeObject(call_ctx, clidDataInitialize);
            }
        }
        
        void Helper__CreateDataInitializeObject(t_com_call_ctx_std call_ctx, Guid clsidDataInitialize)
        {
            t_com_ptr ptr = null;
            // Created strictly in-process. A failed HRESULT releases whatever pointer came back,
            // then raises with the requested class ID.
            var hr = ObjectUtils.CreateInstance(call_ctx, clsidDataInitialize, ClsCtxCode.ClsCtxCode_INPROC_SERVER, out ptr);
            if (fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed(hr))
            {
                DisposeUtils.Exec(ref ptr);

                OleDbException oleDbEx = new OleDbException(call_ctx);
                oleDbEx.add_error(hr, ErrSourceID.OleDbServices, ErrMessageID.oledb_svc_err__cant_create_sys_oledb_initializer__1);
                oleDbEx.push(clsidDataInitialize).raise();
            }

            // Success with an invalid pointer is treated as an E_FAIL error.
            if (ptr.IsInvalid)
            {
                DisposeUtils.Exec(ref ptr);

                OleDbException oleDbEx = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbServices, ErrMessageID.oledb_svc_err__cant_create_sys_oledb_initializer__got_null_ptr__1);
                oleDbEx.push(SvcClassID.CLSID_MSDAINITIALIZE).raise();
            }

            // The component pointer is released when this block ends; only the queried
            // IDataInitialize reference is kept.
            using(ptr)
            {
                IDataInitialize spIDataInitialize = null;
                
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    spIDataInitialize = IDataInitialize.FromComponent(ptr, out hr);
                    if (fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed(hr))
                        ThrowError.CantQueryInterface(ErrSourceID.OleDbServices, "IDataInitialize", hr);
                    
                    if(spIDataInitialize.IsInvalid)
                        ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbServices, "IDataInitialize", hr);

                    // Published only after both the HRESULT check and the null-pointer check pass.
                    Interlocked.Exchange(ref m_spIDataInitialize, spIDataInitialize);
                }
                catch
                {
                    // Releases the interface only if it was obtained but not yet stored, so a
                    // stored pointer is left for the terminator.
                    if ( (spIDataInitialize != null) && (spIDataInitialize != m_spIDataInitialize) )
                    {
                        spIDataInitialize.Dispose();
                    }
                    throw;
                }
            }
            
        }
        
        static void Helper__ThrowErr__OleDbServicesUsesAnotherComApiProvider()
        {
            // Raised when an internal call supplies a call context built on a different COM API
            // provider than this object's.
            ThrowSysError.invalid_operation(new Core_ExceptionRecord(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbServices,
                ErrMessageID.oledb_svc_err__oledb_services_object_uses_another_com_api_provider__0));
        }
    }
}
