/*
 * Lists OLE DB data sources and providers by obtaining a source-enumerator object, asking it
 * through ISourcesRowset for a rowset of sources, and wrapping that rowset in an OleDbDataReader.
 * The root enumerator is created from the MSDAENUM ProgID, while GetEnumerator(Type) instead
 * instantiates the given managed type; both paths meet in Helper__GetEnumeratorReader. The static
 * methods hand the reader to the caller, whereas GetElements drains the root reader into a
 * DataTable and disposes it. Each of the four public enumeration methods demands execute
 * permission first, and the IComApiProvider held by an instance is the one passed into the COM
 * call contexts and the reader.
 */
using System ;
using System.Data;
using System.Globalization;
using System.Reflection;
//
using fendevio.data.oledb.core;
using fendevio.lib.structure ;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;


namespace fendevio.data.oledb 
{
    /// <summary>
    /// Provides the ability to retrieve a list of available OLE DB data sources
    /// and providers on the local computer or network.
    /// </summary>
    public sealed class OleDbEnumerator
    {
        // ****************************************************************************************
        //    CONSTRUCTION AND PROPERTIES 
        // ****************************************************************************************

        private const ErrSourceID  c_err_src = ErrSourceID.OleDbEnumerator;
        /// <summary>
        /// ProgID used to create the root enumerator in-process; GetElements also uses it as the
        /// name of the DataTable it returns.
        /// </summary>
        private const string       c_progID_MSDAENUM                  = "MSDAENUM";
        /// <summary>
        /// Provider passed to every COM call context and reader that GetElements creates; the
        /// static methods take theirs from an argument or from NativeComApiProvider.Instance
        /// instead.
        /// </summary>
        private readonly IComApiProvider  m_ComApiProvider;

        /// <summary>
        /// Uses the shared NativeComApiProvider.Instance, the same provider the parameterless
        /// static GetRootEnumerator uses.
        /// </summary>
        public OleDbEnumerator()
        {
            m_ComApiProvider = NativeComApiProvider.Instance; 
        }

        public OleDbEnumerator(IComApiProvider comApiProvider)
        {
            if(comApiProvider == null)      ThrowSysError.argument_is_null(ErrSourceID.OleDbEnumerator, "constructor", "comApiProvider");
                
            m_ComApiProvider = comApiProvider; 
        }

        // ****************************************************************************************
        //    STATIC PUBLIC API 
        // ****************************************************************************************

        /// <summary>
        /// 获取根枚举器
        /// </summary>
        public static OleDbDataReader GetRootEnumerator(IComApiProvider comApiProvider)
        {
            // The permission demand comes before the null check, so a caller lacking permission
            // fails on the demand even when passing null.
            OleDbPermission.Demand_Execute();

            if(comApiProvider==null)        ThrowSysError.argument_is_null(ErrSourceID.OleDbEnumerator, "GetRootEnumerator", "comApiProvider");
            return Helper__GetRootEnumerator(comApiProvider);
        }

        /// <summary>
        /// 获取根枚举器
        /// </summary>
        public static OleDbDataReader GetRootEnumerator()
        {
            OleDbPermission.Demand_Execute();

            return Helper__GetRootEnumerator(NativeComApiProvider.Instance);
        }

        /// <summary>                        
        /// 获取从类型得到的枚举器
        /// </summary>
        public static OleDbDataReader GetEnumerator(Type type)
        {
            OleDbPermission.Demand_Execute();

            if(type == null)        ThrowSysError.argument_is_null(ErrSourceID.OleDbEnumerator, "GetEnumerator", "type");
            // The type needs a public parameterless instance constructor, and its instance must
            // expose ISourcesRowset; unlike the root enumerator, this path always uses
            // NativeComApiProvider.Instance.
            return Helper__GetEnumeratorFromType(type);
        }

        // ****************************************************************************************
        //    PUBLIC INSTANCE API 
        // ****************************************************************************************
        public IComApiProvider ComApiProvider
        {
            get { return m_ComApiProvider; }
        }

        /// <summary>
        /// 枚举
        /// </summary>
        public DataTable GetElements()
        {
            OleDbPermission.Demand_Execute();

            // The table is named after the enumerator ProgID and uses the invariant culture, so
            // sorting, filtering and string comparisons on it do not vary with the current thread
            // culture.
            DataTable table = new DataTable(c_progID_MSDAENUM) ; 
            table.Locale = CultureInfo.InvariantCulture ; // invariant 
        
            // The reader is disposed when the using block ends, including on an exception, so only
            // the copied table outlives this call.
            using(OleDbDataReader enumerator = Helper__GetRootEnumerator(m_ComApiProvider))
            {
                DataColumnCollection columns = table.Columns;
                {
                    // Columns are created from the reader's field names and types before any row
                    // is read; with zero fields nothing is added and every row is empty, and a
                    // repeated field name would make Columns.Add throw DuplicateNameException.
                    int N = enumerator.FieldCount;
                    { 
                        for(int i=0; i!=N; i++)
                        { 
                            columns.Add(enumerator.GetName(i), enumerator.GetFieldType(i)) ;
                        }
                    }
                }

                while(enumerator.Read() == true)
                {
                    DataRow row = table.NewRow(); // read row 
                    {
                        int N = enumerator.FieldCount ;
                        {
                            for(int i=0; i!=N; i++) 
                            { 
                                // Values are set by ordinal, which lines up with the columns
                                // because they were added in the reader's field order.
                                row[i] = enumerator.GetValue(i) ;
                            }
                        }
                    }
                    table.Rows.Add(row); 
                }
            }

            return table ;
        }

        // *********************************************************************************************/
        //   IMPL 
        // *********************************************************************************************/

        private static OleDbDataReader Helper__GetRootEnumerator(IComApiProvider comApiProvider)
        {
            // The call context wraps the provider for the creation call and its error reporting;
            // it is disposed only after the reader has been built.
            using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider) )  
            {
                // [1] CREATE THE ENUMERATOR 
                t_com_ptr pUnknown;
                // Only an in-process server is requested for the enumerator object.
                HResultCode hr = ObjectUtils.CreateInstance(call_ctx, c_progID_MSDAENUM, ClsCtxCode.InprocServer, out pUnknown);
                 
                if(hr.failed())   
                {
                    // The pointer is released before raising, so the failure path keeps no COM
                    // reference.
                    DisposeUtils.Exec(ref pUnknown);

                    // An object-not-found result gets its own message naming the ProgID; any other
                    // failure code gets the general cannot-create message below.
                    if(ErrorUtils.IsObjectNotFoundErr(hr))
                    {
                        OleDbException ex1 = new OleDbException(call_ctx);

                        ex1.add_error(hr, ErrSourceID.OleDbEnumerator, ErrMessageID.com_err__com_object_not_found_1);
                        ex1.push_object(c_progID_MSDAENUM).raise();
                    }

                    OleDbException ex2 = new OleDbException(call_ctx);

                    ex2.add_error(hr, ErrSourceID.OleDbEnumerator, ErrMessageID.com_err__cant_create_com_object_1);
                    ex2.push_object(c_progID_MSDAENUM).raise();
                }

                // A success code can still come with an invalid pointer; that case is reported as
                // E_FAIL, with the ProgID and the original result pushed as details.
                if(pUnknown.IsInvalid == true)  
                {
                    DisposeUtils.Exec(ref pUnknown);

                    OleDbException ex = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbEnumerator, ErrMessageID.com_err__cant_create_oledb_provider__got_null_ptr_2) ;
                    ex.push_object(c_progID_MSDAENUM).push(hr).raise();
                }

                // [2] CALL THE IMPL METHOD 
                return Helper__GetEnumeratorReader(comApiProvider, pUnknown); 
            }
        }

        private static OleDbDataReader Helper__GetEnumeratorFromType(Type type) 
        {
            // Only public instance constructors are considered and no arguments are passed, so the
            // type needs a public parameterless constructor or Activator throws
            // MissingMethodException.
            BindingFlags  bindingFlags = BindingFlags.Instance
                                            | BindingFlags.Public;

            object vSourcesRowset = Activator.CreateInstance( 
                                              type, 
                                              bindingFlags,
                                              null, // Binder - null, use the default binder
                                              null, // Object[] args - null, no args
                                              CultureInfo.InvariantCulture,
                                              null  // Object[] activationAttributes - null, no activation attrs
                                      );

            // A null result is treated as an internal bug check rather than as an ordinary
            // failure.
            if(vSourcesRowset == null)
            {
                ThrowBugCheck.Activator_CreateInstance_return_null_ptr(ErrSourceID.OleDbEnumerator, "Helper__GetEnumeratorFromType", "#001", type);
            }

            return Helper__GetEnumeratorReader(NativeComApiProvider.Instance, vSourcesRowset); 
        }

        private static OleDbDataReader Helper__GetEnumeratorReader(IComApiProvider comApiProvider, object vSourcesRowset)
        {
            // The managed object is wrapped as a COM pointer only for the lookup; the wrapper is
            // released once the reader has been built.
            using(t_com_ptr pUnknown = t_com_ptr.CreateFromObject(vSourcesRowset)) 
            {            
                return Helper__GetEnumeratorReader(comApiProvider, pUnknown) ;
            }
        }

        /// <summary>
        /// Queries the source for ISourcesRowset, asks it for the sources rowset with bookmarks
        /// turned off, checks the call result, and wraps the rowset in a Core_SingleResult owned by
        /// a new OleDbDataReader. On failure the partly built objects are disposed, and the local
        /// rowset pointer is released on every path.
        /// </summary>
        private static OleDbDataReader Helper__GetEnumeratorReader(IComApiProvider comApiProvider, t_com_ptr pUnkSource) 
        {
            OleDbDataReader reader = null ;
            using(ISourcesRowset spISourcesRowset = ISourcesRowset.FromComponent(pUnkSource, out HResultCode hr))
            {
                // A failed query and a success that returns an invalid pointer are reported as two
                // different errors.
                if(hr.failed()) 
                {
                    ThrowError.CantQueryInterface(ErrSourceID.OleDbEnumerator, "ISourcesRowset", hr);
                }

                if(spISourcesRowset.IsInvalid) 
                {
                    ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbEnumerator, "ISourcesRowset", hr) ;
                }
                                        
                t_com_ptr pIRowset = null ;
                Core_SingleResult core_single_result = null ;

                try
                {
                    using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
                    {
                        // Bookmarks are requested off as an optional property, which under OLE DB
                        // rules lets a provider that cannot honour it still return the rowset.
                        TDBProperty prop = new TDBProperty(Core_OleDbPropID.Rowset.UseBookmarks, DBPROPOPTIONS.Optional, false);
                        using(TDBPropertySet_Buffer2 propSetBuffer = TDBPropertySet_Buffer2.Create(call_ctx, prop))
                        {
                            // mustReleaseRef turns true only once DangerousAddRef has taken its
                            // reference, so the finally block releases exactly what was added;
                            // that reference keeps the buffer's native memory alive while its raw
                            // handle is in the native call, and the constrained region prepares
                            // the finally block in advance.
                            bool mustReleaseRef = false;
                            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                            try
                            {
                                propSetBuffer.DangerousAddRef(ref mustReleaseRef);

                                spISourcesRowset.GetSourcesRowset(call_ctx, 
                                                                                      propSetBuffer.PropSetCount, 
                                                                                      propSetBuffer.DangerousGetHandle(), 
                                                                                      out pIRowset);
                            }
                            finally
                            {
                                if(mustReleaseRef)  propSetBuffer.DangerousRelease() ;
                            }
                        }

                        // The result recorded in call_ctx by GetSourcesRowset is processed here,
                        // inside the using block and before the context is disposed; failures
                        // surface with the cannot-get-rowset message.
                        OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, null, ErrSourceID.OleDbEnumerator,
                                                                             ErrMessageID.oledb_src_enum__cant_get_rowset__by_reason__1);
                    }

                    // A success that still leaves an invalid rowset pointer is reported as E_FAIL.
                    if(pIRowset.IsInvalid) 
                    {
                        OleDbException ex = new OleDbException( HResultCode.E_FAIL, ErrSourceID.OleDbEnumerator, ErrMessageID.oledb_src_enum__bug_check__GetSourcesRowset_returns_the_null_ptr__0);
                        ex.raise();
                    }

                    System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                    // Building core_single_result inside the finally of an empty try keeps a
                    // thread abort from landing between its construction and the assignment, so
                    // the catch below can always dispose it.
                    try{} finally
                    {
                        core_single_result = new Core_SingleResult( pIRowset );
                    }

                    // The reader has no connection or transaction, owns core_single_result, and is
                    // created for a single result set.
                    reader = OleDbDataReader.Create(null,                        // owningConnection
                                                    null,                        // owningTransaction 
                                                    null,                        // owningConnectionCore
                                                    comApiProvider,
                                                    core_single_result,     // ownedCoreReader 
                                                    true,      // ownedCoreRederShouldBeReleasedBeforeReadNext
                                                    CommandBehavior.SingleResult,// behavior,
                                                    true) ;                   // dataReaderOwnsConnection 
                }
                catch
                {
                    // On failure, whatever was built is disposed before rethrowing; throw without
                    // an operand keeps the original stack trace.
                    DisposeUtils.Exec(reader);
                    DisposeUtils.Exec(core_single_result);

                    throw ;
                }
                finally
                {
                    // The local rowset pointer is released whether or not the reader was created.
                    DisposeUtils.Exec(pIRowset);
                }
            }
            return reader;
        }
    }
}
