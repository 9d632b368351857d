/*
 * Reads rows and typed column values from an OLE DB rowset for a public data reader. A static
 * factory queries IRowset and IAccessor from a command result, builds the column metadata and
 * registers the finished reader with the opened connection as a resource the connection can
 * deactivate. Most public members wrap a private Implementation__ method in a life-manager
 * Lock/UnLock pair. The implementation checks the ordinal, takes m_Guard, holds a life lock on the
 * connection during COM work, and reads from a column-value cache that is created lazily. Read
 * clears the current row and the cached values before it fetches. Value getters need a current
 * row, then pick a converter from the stored value's type ID and the requested target type.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using fendevio.data.oledb.core.dbvalues;
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core
{
    /// <summary>
    /// Forward-only reader over an OLE DB rowset. Every public member takes the life-manager lock
    /// first, so it cannot run after disposal. The Implementation__ methods then serialize access
    /// to the rowset under m_Guard. Each COM call also holds a life lock on the connection, and on
    /// the core connection where needed, so the connection cannot be torn down mid-call.
    /// </summary>
    sealed class Core_DataReader__FromRowset : 
        Core_DataReader,
        Core_IResourceController,
        Structure_IComponentLifeTerminator
    {
        /// <summary>
        /// Number of rows requested per fetch from the rowset. With CommandBehavior.SingleRow only
        /// one row is requested instead.
        /// </summary>
        const uint c_MaxReadRowBlockSize = 20;

        /// <summary>
        /// These names are passed to the life manager's Lock, to the no-current-row check and to
        /// the error records. A disposed-object or no-current-row error therefore names the public
        /// method the caller used. GetValue and both get_Item overloads share one implementation
        /// and differ only in the string they pass. The two GetBytes overloads share one name, and
        /// so do the two GetChars overloads.
        /// </summary>
        const string c_method_name__GetOrdinal                   = "GetOrdinal";
        const string c_method_name__FindOrdinal_by_columnID      = "FindOrdinal(columnID,...)";
        const string c_method_name__GetSchemaTable               = "GetSchemaTable";
        const string c_method_name__IsDBNull                     = "IsDBNull";
        const string c_method_name__GetSByte__by_ordinal         = "GetSByte";
        const string c_method_name__GetInt16__by_ordinal         = "GetInt16";
        const string c_method_name__GetInt32__by_ordinal         = "GetInt32";
        const string c_method_name__GetInt64__by_ordinal         = "GetInt64";
        const string c_method_name__GetByte__by_ordinal          = "GetByte";
        const string c_method_name__GetUInt16__by_ordinal        = "GetUInt16";
        const string c_method_name__GetUInt32__by_ordinal        = "GetUInt32";
        const string c_method_name__GetUInt32_N__by_ordinal      = "GetUInt32_N";
        const string c_method_name__GetUInt64__by_ordinal        = "GetUInt64";
        const string c_method_name__GetUIntPtr__by_ordinal       = "GetUIntPtr";
        const string c_method_name__GetFloat__by_ordinal         = "GetFloat";
        const string c_method_name__GetDouble__by_ordinal        = "GetDouble";
        const string c_method_name__GetDecimal__by_ordinal       = "GetDecimal";
        const string c_method_name__GetBoolean__by_ordinal       = "GetBoolean";
        const string c_method_name__GetGuid__by_ordinal          = "GetGuid";
        const string c_method_name__GetDateTime__by_ordinal      = "GetDateTime";
        const string c_method_name__GetTimeSpan__by_ordinal      = "GetTimeSpan";
        const string c_method_name__GetDateTimeOffset__by_ordinal = "GetDateTimeOffset";
        const string c_method_name__GetString__by_ordinal        = "GetString";
        const string c_method_name__GetChar__by_ordinal          = "GetChar";
        const string c_method_name__GetBytes__by_ordinal         = "GetBytes";
        const string c_method_name__GetChars__by_ordinal         = "GetChars";
        const string c_method_name__GetData__by_ordinal          = "GetData";
        const string c_method_name__GetTextReader__by_ordinal    = "GetTextReader";
        const string c_method_name__GetStream__by_ordinal        = "GetStream";
        const string c_method_name__GetArray__by_ordinal         = "GetArray";
        const string c_method_name__GetValue__by_ordinal         = "GetValue(ordinal)";
        const string c_method_name__get_Item__by_ordinal         = "get_Item(ordinal)";
        const string c_method_name__get_Item__by_name            = "get_Item(name)";
        const string c_method_name__GetValues                    = "GetValues";

        /// <summary>
        /// Each public wrapper pairs Lock and UnLock on this manager and passes this reader as the
        /// argument. Dispose and Resource__Deactivate both route through its Dispose, so the
        /// connection and the caller tear the reader down along the same path.
        /// </summary>
        Structure_ComponentLifeManager m_ComponentLifeManager;
        /// <summary>
        /// Kept as an int rather than a bool so Interlocked.Exchange can set it. 0 means active and
        /// 1 means terminated.
        /// </summary>
        int m_IsDeactivated;

        /// <summary>
        /// After construction, only HasRows and Read consult the SingleRow flag of this value. The
        /// rows-per-fetch count was already chosen from it in Dangerous__Create. GetEnumerator uses
        /// its own commandBehavior argument, not this field.
        /// </summary>
        readonly CommandBehavior  m_commandBehavior;
        /// <summary>
        /// This reader does not read the flag itself. It is handed unchanged to the column-value
        /// cache when Helper__CreateColumnValues builds it.
        /// </summary>
        readonly bool             m_CanReadGroupColumnValues;

        /// <summary>
        /// Lock object shared with the opened connection when it already has one. All rowset and
        /// column-value access is serialized on it.
        /// </summary>
        Core_MTGuard              m_Guard;
        /// <summary>
        /// The constructor sets these three references and the terminator clears them to null. The
        /// code below tests m_Connection2 and m_CoreConnection2 for null before locking them. A
        /// null reference therefore skips that life lock rather than throwing.
        /// </summary>
        IComApiProvider?          m_ComApiProvider;
        Core_Connection__Opened?  m_CoreConnection2;
        OleDbConnection?          m_Connection2;

        /// <summary>
        /// FinalConstructor assigns both wrappers and the terminator detaches and disposes them.
        /// Both are also passed to the column-value cache when the cache is created, so the cache
        /// works against the same rowset and accessor.
        /// </summary>
        Core_ComWrapper_IRowset?  m_spIRowset;
        IAccessor?                m_spIAccessor;
        /// <summary>
        /// Column metadata built once in FinalConstructor. Ordinal checks, names, field types, type
        /// names, the schema table and the native type-code gates of GetBytes, GetChars,
        /// GetTextReader and GetStream all read it.
        /// </summary>
        Core_ColumnInfoContainer? m_Columns;

        /// <summary>
        /// Set only after the extra schema info loads successfully. A failed load is therefore
        /// retried on the next GetSchemaTable call.
        /// </summary>
        bool    m_ColumnsAdditionalInfoWasLoaded; // Core_DataReaderSchemaBuilder.Dangerous__LoadColumnAdditionalInfo

        /// <summary>
        /// Created lazily on the first value access after construction and reused across rows. It
        /// is reset, not recreated, on each Read.
        /// </summary>
        Core_ColumnValues? m_ColumnValues;
        /// <summary>
        /// True once the rowset reports a row was read. HasRows and Read use it with SingleRow to
        /// stop after the first row.
        /// </summary>
        bool m_ReadWasExecuted;

        /// <summary>
        /// Stores references and the guard only, and makes no COM call. The rowset, accessor and
        /// column info are attached later by FinalConstructor, so an instance that has only been
        /// through this constructor has no rowset to read.
        /// </summary>
        Core_DataReader__FromRowset
        (
            OleDbConnection         Connection2,
            Core_Connection__Opened CoreConnection2,
            IComApiProvider         comApiProvider,
            CommandBehavior         commandBehavior,
            bool                    CanReadGroupColumnValues
        )
        {
            m_Connection2 = Connection2;
            m_CoreConnection2 = CoreConnection2;
            m_ComApiProvider = comApiProvider;
            // Reuses the connection's guard if it has one, so this reader and the connection
            // serialize on the same lock.
            m_Guard = Core_Connection__Opened.Dangerous__GetGuardOrCreateNew(CoreConnection2);
            m_commandBehavior = commandBehavior;
            m_CanReadGroupColumnValues = CanReadGroupColumnValues;
        }

        /// <summary>
        /// The IAccessor query must come before column info is built. A failure there throws before
        /// m_Columns is assigned, and Dangerous__Create then disposes the half-built reader.
        /// </summary>
        void FinalConstructor(t_com_call_ctx_std call_ctx, Core_ComWrapper_IRowset spIRowset, tagDBID[]? ReqColumnList)
        {
            // Assigned before the IAccessor query because that query reads the rowset from this
            // field, not from the parameter.
            m_spIRowset = spIRowset;
            FinalConstructor__Query_IAccessor();

            // Column metadata is read from the rowset through the given call context.
            // ReqColumnList may be null and is passed to the container as is. The connection
            // reference is also handed over.
            m_Columns = Core_ColumnInfoContainer.Create(call_ctx, m_spIRowset, ErrSourceID.Core_DataReader__FromRowset, m_Connection2, ReqColumnList);
        }

        /// <summary>
        /// The query result goes into m_spIAccessor before either check runs, so the field holds
        /// whatever wrapper came back even when a check throws.
        /// </summary>
        void FinalConstructor__Query_IAccessor()
        {
            HResultCode hrqi;
            m_spIAccessor = IAccessor.FromComponent(m_spIRowset, out hrqi);

            // A failed HRESULT and a successful call that yields an invalid pointer are reported
            // as two different errors.
            if (hrqi.failed())
            {
                // These two errors carry the public reader's source ID. The IRowset checks in
                // Dangerous__Create use this class's own source ID instead.
                ThrowError.CantQueryInterface(ErrSourceID.OleDbDataReader, "IAccessor", hrqi);
            }
            if (m_spIAccessor.IsInvalid)
            {
                ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbDataReader, "IAccessor", hrqi);
            }
        }

        /// <summary>
        /// Builds a reader over the rowset carried by SingleResult. With IsTry, a result that has
        /// no IRowset interface returns null instead of throwing. On any other failure, everything
        /// created here is disposed before rethrowing.
        /// </summary>
        public static Core_DataReader__FromRowset? Dangerous__Create
        (
            t_com_call_ctx_std?     call_ctx,
            OleDbConnection         Connection2,
            Core_Connection__Opened CoreConnection2,
            IComApiProvider         comApiProvider, 
            t_com_ptr_wrapper       SingleResult,
            CommandBehavior         commandBehavior,
            bool                    IsTry,
            tagDBID[]?              ReqColumnList,
            bool                    CanReadGroupColumnValues
        )
        {
            // Each local starts null so the catch and finally can tell which objects exist at the
            // point of failure.
            t_com_call_ctx_std?          _call_ctx = null;
            Core_DataReader__FromRowset? _reader = null;
            Core_ComWrapper_IRowset?     _spIRowset = null;

            // Marks the following try/catch/finally as a constrained region. The cleanup in catch
            // and finally is then prepared ahead of time, so it can still run when the region
            // exits abnormally.
            RuntimeHelpers.PrepareConstrainedRegions();
            try 
            {
                // SingleRow asks for 1 row per fetch. Otherwise 20 rows are fetched per block.
                uint rows_count = ((commandBehavior & CommandBehavior.SingleRow) == CommandBehavior.SingleRow ? 1 : c_MaxReadRowBlockSize);

                HResultCode hrqi;

                // Queries IRowset from the result and gives the wrapper the rows-per-fetch count.
                // The wrapper comes back together with hrqi, and the checks below test both the
                // HRESULT and the wrapper's IsInvalid state.
                _spIRowset = Core_ComWrapper_IRowset.FromComponent
                (
                    comApiProvider,
                    SingleResult,
                    out hrqi,
                    rows_count
                );

                // Only E_NOINTERFACE is treated as "not a rowset" in try mode. The wrapper is
                // released here because the catch block does not run on this return path.
                if (IsTry && hrqi == HResultCode.E_NOINTERFACE)
                {
                    DisposeUtils.Exec(_spIRowset);
                    return null;
                }

                // Outside try mode, E_NOINTERFACE is not special. It falls through to this check
                // and throws like any other failed HRESULT.
                if (hrqi.failed())
                {
                    ThrowError.CantQueryInterface(ErrSourceID.Core_DataReader__FromRowset, "IRowset", hrqi);
                }
                if (_spIRowset.IsInvalid)
                {
                    ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.Core_DataReader__FromRowset, "IRowset", hrqi);
                }

                // The reader is created only after IRowset is confirmed, so a null return never
                // leaves a reader behind.
                _reader = new Core_DataReader__FromRowset(Connection2, CoreConnection2, comApiProvider, commandBehavior, CanReadGroupColumnValues);

                // A call context is created only when the caller passed none. Only this locally
                // created one is disposed in the finally; a caller-supplied context is left to the
                // caller.
                if (call_ctx == null)
                {
                    _call_ctx = new t_com_call_ctx_std(comApiProvider);
                    call_ctx = _call_ctx;
                }

                // Uses either the caller's context or the one just created. The context is needed
                // only for this setup call, so the finally can dispose a locally created context
                // before the reader is returned.
                _reader.FinalConstructor(call_ctx, _spIRowset, ReqColumnList);

                // The reader is registered with the connection last, so the connection only ever
                // tracks a fully constructed reader. If registration throws, the catch disposes
                // both the reader and the rowset wrapper.
                Core_Connection__Opened.Dangerous__AddResource(CoreConnection2, _reader);
            }
            catch
            {
                // Cleanup runs in reverse order of creation. Either variable may still be null
                // when the failure happened earlier.
                DisposeUtils.Exec(_reader);
                DisposeUtils.Exec(_spIRowset);
                // A bare throw rethrows the original exception with its stack trace after the
                // cleanup above.
                throw;
            }
            finally
            {
                // Runs on success, on failure and on the try-mode null return. Whenever the caller
                // supplied the context, _call_ctx is still null here and nothing is disposed.
                DisposeUtils.Exec(_call_ctx);
            }

            // Non-null here, because every path that reaches this line constructed, finished and
            // registered the reader.
            return _reader;
        }

        bool Core_IResourceController.Resource__IsActive()
        {
            // Reports the flag set first thing during termination, so the connection sees the
            // reader as inactive as soon as disposal starts.
            return m_IsDeactivated == 0;
        }

        IDisposable? Core_IResourceController.Resource__GetCriticalData()
        {
            // This reader hands no critical data to the connection when the connection tears down
            // its resources.
            return null;
        }

        void Core_IResourceController.Resource__Deactivate()
        {
            // Called by the connection when it deactivates its resources. This goes through the
            // same life-manager path as Dispose(true).
            m_ComponentLifeManager.Dispose(this, true);
        }

        /// <summary>
        /// Installs a detached core reader into the public reader and returns the core it replaced.
        /// </summary>
        public override Core_DataReader SwitchToDetached(OleDbDataReader DataReader)
        {
            // The detached core replaces this one in the public reader. This method does not
            // dispose the instance it returns.
            Core_DataReader r = Core_DataReader__Detached.Create();

            Core_DataReader exist_r = DataReader.Dangerous__SetCoreDataReader(r, this);

            // The previous core must be this instance. Anything else means another thread swapped
            // the core concurrently, which is treated as an internal error.
            if (this != exist_r)
            {
                ThrowBugCheck.unexpected_mt_issue(ErrSourceID.Core_DataReader__FromRowset, "SwitchToDetached", "#001");
            }

            return exist_r;
        }

        public override Core_DataReader SwitchToActive(OleDbDataReader DataReader, Core_DataReader CoreDataReader)
        {
            // This reader is never switched back to active. The call always raises a bug check,
            // and the return below is not reached.
            ThrowBugCheck.unexpected_call__method_not_implemented(ErrSourceID.Core_DataReader__FromRowset, "SwitchToActive");
            return null!; // never reached
        }

        /// <summary>
        /// Holds only the life-manager lock. Implementation__IsClosedState touches no shared state,
        /// so m_Guard is not taken.
        /// </summary>
        public override bool IsClosedState()
        {
            bool r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Lock sets guard_taken only when it actually acquires the lock. The finally then
                // unlocks only in that case, so a failed Lock never triggers an unbalanced UnLock.
                // Every public member below follows this same pattern.
                m_ComponentLifeManager.Lock(this, ref guard_taken, "IsClosedState");

                r = Implementation__IsClosedState();
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Neither this method nor ReturnRecordsAffected takes the life-manager lock, so both still
        /// answer after disposal.
        /// </summary>
        public override 
        int ReturnDepth(int Depth)
        {
            // The depth and records-affected values are passed through unchanged by this reader.
            return Depth;
        }

        public override
        int ReturnRecordsAffected(int RecordsAffected)
        {
            return RecordsAffected;
        }

        /// <summary>
        /// Reads metadata only. Neither m_Guard nor a connection life lock is taken, and no COM
        /// call is made.
        /// </summary>
        public override
        int GetFieldCount()
        {
            int r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, "GetFieldCount");

                r = Implementation__GetFieldCount();
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Name of the column at a zero-based ordinal, read from metadata. An out-of-range ordinal
        /// throws from the implementation's check before any indexing.
        /// </summary>
        public override
        string? GetName(int ordinal)
        {
            string? r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, "GetName");

                r = Implementation__GetName(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Name matching is delegated to Core_DataReaderUtils.GetOrdinal, which receives the
        /// GetOrdinal method name for its errors.
        /// </summary>
        public override 
        int GetOrdinal(string name)
        {
            int r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetOrdinal);

                r = Implementation__GetOrdinal(name);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Looks a column up by its OLE DB column ID. The result and both out indexes come straight
        /// from m_Columns.FindOrdinal without further checks here.
        /// </summary>
        public override
        bool FindOrdinal(tagDBID columnID, out int firstIndex, out int secondIndex)
        {
            bool r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__FindOrdinal_by_columnID);

                r = Implementation__FindOrdinal(ref columnID, out firstIndex, out secondIndex);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Returns the .NET type recorded in the column metadata when the columns were built.
        /// Nothing is read from the current row.
        /// </summary>
        public override
        Type? GetFieldType(int ordinal)
        {
            Type? r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, "GetFieldType");

                r = Implementation__GetFieldType(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Returns the native type name from the column's type description, not the name of the
        /// .NET type that GetFieldType reports.
        /// </summary>
        public override string GetDataTypeName(int ordinal)
        {
            string r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, "GetDataTypeName");

                r = Implementation__GetDataTypeName(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// The first successful call also loads extended column info over COM. Later calls skip
        /// that load and build the table from metadata already loaded.
        /// </summary>
        public override DataTable? GetSchemaTable()
        {
            DataTable? r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetSchemaTable);

                r = Implementation__GetSchemaTable();
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Asks the rowset whether rows exist, except in SingleRow mode after a row was read, where
        /// it answers false without asking.
        /// </summary>
        public override bool HasRows()
        {
            bool r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, "HasRows");

                r = Implementation__HasRows();
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Returns false once no more rows come back. In SingleRow mode, every call after a first
        /// call that read a row returns false.
        /// </summary>
        public override bool Read()
        {
            bool r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, "Read");

                r = Implementation__Read();
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// The enumerator reads through ParentReader, the public reader, not through this core
        /// object. The commandBehavior argument here is separate from m_commandBehavior.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator(OleDbDataReader ParentReader, CommandBehavior commandBehavior)
        {
            System.Collections.IEnumerator r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, "GetEnumerator");

                r = Implementation__GetEnumerator(ParentReader, commandBehavior);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Unlike the typed getters, this asks the column-value cache for the NULL state directly
        /// and never selects a converter.
        /// </summary>
        public override bool IsDBNull(int ordinal)
        {
            bool r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__IsDBNull);

                r = Implementation__IsDBNull(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Signed 8-bit value of the current row's column. A NULL column throws an invalid-cast
        /// error instead of returning a default.
        /// </summary>
        public override sbyte GetSByte(int ordinal)
        {
            sbyte v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetSByte__by_ordinal);

                v = Implementation__GetSByte(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// 16-bit signed value. The Int16 converter decides what happens with a wider source value.
        /// This reader only reacts to the converter's HRESULT and its nullable result.
        /// </summary>
        public override short GetInt16(int ordinal)
        {
            short v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetInt16__by_ordinal);

                v = Implementation__GetInt16(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// 32-bit signed value. The same lock order as every typed getter applies: first the
        /// life-manager lock, then m_Guard, then a connection life lock inside Helper__GetDBValue.
        /// </summary>
        public override int GetInt32(int ordinal)
        {
            int v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetInt32__by_ordinal);

                v = Implementation__GetInt32(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// 64-bit signed value, produced by the Int64 converter for the column's stored type.
        /// </summary>
        public override long GetInt64(int ordinal)
        {
            long v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetInt64__by_ordinal);

                v = Implementation__GetInt64(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Unsigned 8-bit value. A missing converter, a failed conversion and a NULL column each
        /// raise a separate invalid-cast error.
        /// </summary>
        public override byte GetByte(int ordinal)
        {
            byte v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetByte__by_ordinal);

                v = Implementation__GetByte(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Unsigned 16-bit value from the UInt16 converter.
        /// </summary>
        public override ushort GetUInt16(int ordinal)
        {
            ushort v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetUInt16__by_ordinal);

                v = Implementation__GetUInt16(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Unsigned 32-bit value. A NULL column throws here, while GetUInt32_N returns null for the
        /// same column.
        /// </summary>
        public override uint GetUInt32(int ordinal)
        {
            uint v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetUInt32__by_ordinal);

                v = Implementation__GetUInt32(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Unsigned 64-bit value from the UInt64 converter.
        /// </summary>
        public override ulong GetUInt64(int ordinal)
        {
            ulong v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetUInt64__by_ordinal);

                v = Implementation__GetUInt64(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// nuint has the process pointer width, 4 or 8 bytes. Whether a stored value fits is
        /// decided by the UIntPtr converter and shows up here only as its HRESULT.
        /// </summary>
        public override nuint GetUIntPtr(int ordinal)
        {
            nuint v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetUIntPtr__by_ordinal);

                v = Implementation__GetUIntPtr(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Maps to Core_DBValueID.Single, the .NET System.Single type. The error records name
        /// System.Single as the requested type.
        /// </summary>
        public override float GetFloat(int ordinal)
        {
            float v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetFloat__by_ordinal);

                v = Implementation__GetFloat(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Double-precision value from the Double converter.
        /// </summary>
        public override double GetDouble(int ordinal)
        {
            double v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetDouble__by_ordinal);

                v = Implementation__GetDouble(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Decimal value from the Decimal converter. Any precision or scale handling happens inside
        /// that converter.
        /// </summary>
        public override decimal GetDecimal(int ordinal)
        {
            decimal v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetDecimal__by_ordinal);

                v = Implementation__GetDecimal(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Boolean value from the Boolean converter for the column's stored type.
        /// </summary>
        public override bool GetBoolean(int ordinal)
        {
            bool v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetBoolean__by_ordinal);

                v = Implementation__GetBoolean(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Guid value. The column must have a stored type the context can convert to Guid,
        /// otherwise the conversion-not-supported error is raised.
        /// </summary>
        public override Guid GetGuid(int ordinal)
        {
            Guid v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetGuid__by_ordinal);

                v = Implementation__GetGuid(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// DateTime value. The DateTime converter produces the value returned here, including its
        /// Kind.
        /// </summary>
        public override DateTime GetDateTime(int ordinal)
        {
            DateTime v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetDateTime__by_ordinal);

                v = Implementation__GetDateTime(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// TimeSpan value from the TimeSpan converter.
        /// </summary>
        public override TimeSpan GetTimeSpan(int ordinal)
        {
            TimeSpan v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetTimeSpan__by_ordinal);

                v = Implementation__GetTimeSpan(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// DateTimeOffset value from the DateTimeOffset converter.
        /// </summary>
        public override DateTimeOffset GetDateTimeOffset(int ordinal)
        {
            DateTimeOffset v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetDateTimeOffset__by_ordinal);

                v = Implementation__GetDateTimeOffset(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Whole string value. The implementation tests for DBNull.Value rather than HasValue,
        /// because the String converter returns an object.
        /// </summary>
        public override string GetString(int ordinal)
        {
            string v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetString__by_ordinal);

                v = Implementation__GetString(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Single character, produced by the Char converter. Its NULL handling follows the
        /// value-type getters.
        /// </summary>
        public override char GetChar(int ordinal)
        {
            char v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetChar__by_ordinal);

                v = Implementation__GetChar(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Whole-value form. It returns the byte array produced by the Bytes converter, while the
        /// chunked overload below reads through the cache directly.
        /// </summary>
        public override byte[] GetBytes(int ordinal)
        {
            byte[] v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetBytes__by_ordinal);

                v = Implementation__GetBytes(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Chunked form. It passes the same Lock name as the whole-value overload, so a
        /// use-after-dispose error names GetBytes either way.
        /// </summary>
        public override long GetBytes(int ordinal, long dataOffset, byte[]? buffer, int bufferOffset, int length)
        {
            long r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetBytes__by_ordinal);

                r = Implementation__GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Whole-value form. The array is copied from the String converter's result.
        /// </summary>
        public override char[] GetChars(int ordinal)
        {
            char[] v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetChars__by_ordinal);

                v = Implementation__GetChars(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Chunked form. It shares its Lock name with the whole-value GetChars.
        /// </summary>
        public override long GetChars(int ordinal, long dataOffset, char[]? buffer, int bufferOffset, int length)
        {
            long r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetChars__by_ordinal);

                r = Implementation__GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Returns a nested public reader produced by the DataReader converter for the column's
        /// stored value.
        /// </summary>
        public override OleDbDataReader GetData(int ordinal)
        {
            OleDbDataReader v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetData__by_ordinal);

                v = Implementation__GetData(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Transaction is passed unchanged to the text reader that gets created. It is not
        /// inspected here.
        /// </summary>
        public override TextReader GetTextReader(int ordinal, OleDbTransaction? Transaction)
        {
            TextReader v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetTextReader__by_ordinal);

                v = Implementation__GetTextReader(ordinal, Transaction);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Binary counterpart of GetTextReader. Transaction is passed unchanged to the stream that
        /// gets created.
        /// </summary>
        public override Stream GetStream(int ordinal, OleDbTransaction? Transaction)
        {
            Stream v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetStream__by_ordinal);

                v = Implementation__GetStream(ordinal, Transaction);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// Array value from the ARRAY converter. A null result is passed through as null.
        /// </summary>
        public override Array GetArray(int ordinal)
        {
            Array v;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetArray__by_ordinal);

                v = Implementation__GetArray(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return v;
        }

        /// <summary>
        /// GetValue and get_Item(int) run the same implementation. Only the method name passed
        /// along differs, and that name shows up in errors.
        /// </summary>
        public override object? GetValue(int ordinal)
        {
            object? r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetValue__by_ordinal);

                r = Implementation__GetValue(ordinal, c_method_name__GetValue__by_ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        public override object? get_Item(int ordinal)
        {
            object? r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__get_Item__by_ordinal);

                r = Implementation__GetValue(ordinal, c_method_name__get_Item__by_ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Resolves the name to an ordinal first. An unknown name throws with the get_Item(name)
        /// method name.
        /// </summary>
        public override object? get_Item(string name)
        {
            object? r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__get_Item__by_name);

                r = Implementation__GetValue(name, c_method_name__get_Item__by_name);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }

        /// <summary>
        /// Fills values from the current row and returns how many slots were written.
        /// </summary>
        public override int GetValues(object[] values)
        {
            int r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetValues);

                r = Implementation__GetValues(values);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }


        /// <summary>
        /// Same as GetUInt32, except that a NULL column value comes back as null instead of
        /// throwing.
        /// </summary>
        public uint? GetUInt32_N(int ordinal)
        {
            uint? r;

            bool guard_taken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref guard_taken, c_method_name__GetUInt32_N__by_ordinal);

                r = Implementation__GetUInt32_N(ordinal);
            }
            finally
            {
                if (guard_taken)
                {
                    m_ComponentLifeManager.UnLock(this);
                }
            }

            return r;
        }


        /// <summary>
        /// Disposal is routed through the life manager. It calls ComponentLife__Terminator once the
        /// object can be torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_ComponentLifeManager.Dispose(this, disposing);
        }

        /// <summary>
        /// Invoked by the life manager when a member is called after disposal. ExecMethodName is
        /// the name passed to Lock.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
        {
            // ExecMethodName is the string the failing member passed to Lock, such as one of the
            // c_method_name constants.
            ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.Core_DataReader__FromRowset, ExecMethodName);
        }

        /// <summary>
        /// Runs the teardown. The deactivated flag is set before anything else, so
        /// Resource__IsActive reports false from the start. Each field is detached with
        /// Interlocked.Exchange, and the COM wrappers and column values are disposed only after
        /// every field has been cleared. base.Dispose runs whether or not disposing is true.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
        {
            if (disposing)
            {
                Interlocked.Exchange(ref   m_IsDeactivated, 1);
                Interlocked.Exchange(ref   m_CoreConnection2, null);
                Interlocked.Exchange(ref   m_Connection2, null);
                Interlocked.Exchange(ref   m_ComApiProvider, null);

                var spIRowset = Interlocked.Exchange(ref   m_spIRowset, null);
                var spIAccessor = Interlocked.Exchange(ref   m_spIAccessor, null);
                   
                Interlocked.Exchange(ref   m_Columns, null);

                var column_values = Interlocked.Exchange(ref   m_ColumnValues, null);
                   
                // m_Guard is cleared after the objects it protects have been detached from their
                // fields.
                Interlocked.Exchange(ref   m_Guard, null);

                // The rowset is released before its accessor and the cached column values. All
                // three were already taken out of the fields above.
                DisposeUtils.Exec(spIRowset);
                DisposeUtils.Exec(spIAccessor);
                column_values?.Dispose();
            }

            // With disposing false nothing above runs: no field is cleared and no COM wrapper is
            // released here, and only the base class's teardown happens.
            base.Dispose(disposing);
        }

        bool Implementation__IsClosedState()
        {
            // While this core reader is installed, the public reader is never in the closed state.
            return false;
        }

        int Implementation__GetFieldCount()
        {
            // m_Columns is set in FinalConstructor, and the life-manager lock keeps it from being
            // read after termination clears it.
            return m_Columns!.Count;
        }

        string? Implementation__GetName(int ordinal)
        {
            // Validates the ordinal against the column container before indexing into it. Most
            // per-column methods below do this first, outside the guard lock.
            Helper__CheckArgWithColumnIndex(ordinal);
            return m_Columns![ordinal].m_Name;
        }

        /// <summary>
        /// No ordinal check is needed here, because Core_DataReaderUtils resolves the name against
        /// m_Columns and reports failures itself.
        /// </summary>
        int Implementation__GetOrdinal(string name)
        {
            return Core_DataReaderUtils.GetOrdinal(m_Columns!, name, c_method_name__GetOrdinal);
        }

        bool Implementation__FindOrdinal(ref tagDBID columnID, out int firstIndex, out int secondIndex)
        {
            // The two out indexes are filled by the container and are passed back without being
            // checked here.
            return m_Columns!.FindOrdinal(ref columnID, out firstIndex, out secondIndex);
        }

        Type? Implementation__GetFieldType(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);
            return m_Columns![ordinal].m_FieldType;
        }

        string Implementation__GetDataTypeName(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);
            // NativeDescr is the provider-side type description. Its Code is the value that
            // GetBytes, GetChars and the stream methods test.
            return m_Columns![ordinal].m_TypeDescr.NativeDescr.Name;
        }

        DataTable? Implementation__GetSchemaTable()
        {
            // The check and the load both happen under m_Guard, so concurrent callers load the
            // extra column info at most once. A load that throws leaves the flag false.
            lock (m_Guard!)
            {
                if (!m_ColumnsAdditionalInfoWasLoaded)
                {
                    Helper__GetSchemaTable__LoadColumnAdditionalInfo();
                }
            }

            // Runs outside m_Guard. Reaching this line means the extended info is loaded, because
            // a failed load throws before it.
            return m_Columns!.GetSchemaTable(ErrSourceID.OleDbDataReader);
        }

        bool Implementation__HasRows()
        {
            bool r = false;

            lock (m_Guard!)
            {
                // In SingleRow mode, once a row has been read the reader reports no further rows
                // without touching the rowset.
                if ((m_commandBehavior & CommandBehavior.SingleRow) == CommandBehavior.SingleRow && m_ReadWasExecuted)
                {
                    // Returns from inside the lock statement, which still releases m_Guard on the
                    // way out.
                    return false;
                }

                bool ol_cnct = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // With no connection reference held, the call goes ahead without the
                    // connection lock. If a reference is held but the connection is no longer
                    // alive, it throws.
                    if (m_Connection2 != null)
                    {
                        m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                        if (!ol_cnct)
                        {
                            Helper__ThrowError__ReqAliveConnection("get_HasRows");
                        }
                    }

                    // m_Connection2 is passed even when null, in which case no connection life
                    // lock is held during the call.
                    r = m_spIRowset!.HasRows(m_Connection2);
                }
                finally
                {
                    if (ol_cnct)
                    {
                        m_Connection2!.ComponentLife__UnLock();
                    }
                }
            }

            return r;
        }

        bool Implementation__Read()
        {
            bool r = false;

            lock (m_Guard!)
            {
                // The current row and its cached values are released before the SingleRow check.
                // Even a Read that returns false leaves no current row, so value getters then
                // report "no current record".
                Helper__ResetColumnValues();

                if ((m_commandBehavior & CommandBehavior.SingleRow) == CommandBehavior.SingleRow && m_ReadWasExecuted)
                {
                    // The rowset is not touched again, so no fetch is made after the single row.
                    return false;
                }

                bool ol_cnct = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_Connection2 != null)
                    {
                        m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                        if (!ol_cnct)
                        {
                            Helper__ThrowError__ReqAliveConnection("Read");
                        }
                    }

                    // Cleared before the call because the rowset sets it through the ref argument
                    // only when a row is actually read.
                    m_ReadWasExecuted = false;
                    // The rowset wrapper was created with the per-fetch row count. r is its
                    // answer, and m_ReadWasExecuted reports whether a row was actually read.
                    r = m_spIRowset!.Read(m_Connection2, ref m_ReadWasExecuted);
                }
                finally
                {
                    if (ol_cnct)
                    {
                        m_Connection2!.ComponentLife__UnLock();
                    }
                }
            }

            return r;
        }

        System.Collections.IEnumerator Implementation__GetEnumerator(OleDbDataReader ParentReader, CommandBehavior commandBehavior)
        {
            // The enumerator closes the connection when it finishes only if the caller's behavior
            // includes CloseConnection.
            return new DbEnumerator(ParentReader,(commandBehavior & CommandBehavior.CloseConnection) == CommandBehavior.CloseConnection);
        }

        bool Implementation__IsDBNull(int ordinal)
        {
            // The ordinal is checked before m_Guard is taken, so a bad ordinal fails without
            // waiting for the lock.
            Helper__CheckArgWithColumnIndex(ordinal);

            bool r;

            lock (m_Guard!)
            {
                // A current row is required before the column-value cache is created or used.
                Helper__CheckExistOfCurrentHRow(c_method_name__IsDBNull);
                Helper__CreateColumnValues();

                bool ol_cnct = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_Connection2 != null)
                    {
                        m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                        if (!ol_cnct)
                        {
                            Helper__ThrowError__ReqAliveConnection(c_method_name__IsDBNull);
                        }
                    }

                    // Reads the NULL state for the current row from the cache while the connection
                    // life lock is held.
                    r = m_ColumnValues!.IsDBNull(ordinal);
                }
                finally
                {
                    if (ol_cnct)
                    {
                        m_Connection2!.ComponentLife__UnLock();
                    }
                }
            }

            return r;
        }

        sbyte Implementation__GetSByte(int ordinal)
        {
            // Pattern for all typed getters below. The ordinal is checked before the lock. A
            // missing converter raises "conversion not supported". A failed HRESULT from the
            // converter raises "cannot convert" carrying that code. A converter that yields no
            // value means the column is NULL, and a NULL cannot become a value type, so that
            // raises an InvalidCast as well.
            Helper__CheckArgWithColumnIndex(ordinal);

            sbyte? r;

            lock (m_Guard!)
            {
                // Fetches the stored value for the current row while m_Guard is held.
                // Helper__GetDBValue throws first when there is no current row or the connection
                // is no longer alive.
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetSByte__by_ordinal);

                // One shared conversion context is used. The converter is chosen from the stored
                // value's type ID and the requested target type.
                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID SByte. The cast on the converter call below must name the matching
                // converter subtype, so changing one means changing the other.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.SByte);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_SByte);
                }

                // The converter for the target type is always this subtype here, so the cast
                // matches the ID passed to GetConverterTo.
                HResultCode hr = ((Core_DBValueCvt_to_SByte)converter).to_SByte(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_SByte, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_SByte);
                }
            }

            // r has a value here, because every failing branch above throws.
            return r!.Value;
        }

        short Implementation__GetInt16(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            short? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetInt16__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Range handling belongs to the Int16 converter. This method sees only its HRESULT
                // and its nullable result.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Int16);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Int16);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Int16)converter).to_Int16(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Int16, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Int16);
                }
            }

            return r!.Value;
        }

        int Implementation__GetInt32(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            int? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetInt32__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // The int? out value lets the converter report a NULL column without a separate
                // status. A null with a successful hr becomes the null-value error below.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Int32);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Int32);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Int32)converter).to_Int32(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Int32, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Int32);
                }
            }

            return r!.Value;
        }

        long Implementation__GetInt64(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            long? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetInt64__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Int64, paired with the Core_DBValueCvt_to_Int64 cast on the converter
                // call.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Int64);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Int64);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Int64)converter).to_Int64(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Int64, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Int64);
                }
            }

            return r!.Value;
        }

        byte Implementation__GetByte(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            byte? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetByte__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Byte. Its errors name System.Byte as the requested type.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Byte);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Byte);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Byte)converter).to_Byte(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Byte, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Byte);
                }
            }

            return r!.Value;
        }

        ushort Implementation__GetUInt16(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            ushort? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetUInt16__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID UInt16, paired with the to_UInt16 converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.UInt16);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_UInt16);
                }

                HResultCode hr = ((Core_DBValueCvt_to_UInt16)converter).to_UInt16(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_UInt16, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_UInt16);
                }
            }

            return r!.Value;
        }

        uint Implementation__GetUInt32(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            uint? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetUInt32__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID UInt32. This converter is also the one GetUInt32_N uses.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.UInt32);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_UInt32);
                }

                HResultCode hr = ((Core_DBValueCvt_to_UInt32)converter).to_UInt32(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_UInt32, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_UInt32);
                }
            }

            return r!.Value;
        }

        uint? Implementation__GetUInt32_N(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            uint? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetUInt32_N__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Same lookup as GetUInt32. The two methods differ only after the conversion.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.UInt32);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_UInt32);
                }

                // No HasValue check follows the conversion. A null r is the NULL-column case and
                // is returned to the caller as is.
                HResultCode hr = ((Core_DBValueCvt_to_UInt32)converter).to_UInt32(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_UInt32, hr);
                }
            }

            return r;
        }

        ulong Implementation__GetUInt64(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            ulong? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetUInt64__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.UInt64);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_UInt64);
                }

                HResultCode hr = ((Core_DBValueCvt_to_UInt64)converter).to_UInt64(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_UInt64, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_UInt64);
                }
            }

            return r!.Value;
        }

        nuint Implementation__GetUIntPtr(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            nuint? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetUIntPtr__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID UIntPtr, paired with the to_UIntPtr converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.UIntPtr);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_UIntPtr);
                }

                HResultCode hr = ((Core_DBValueCvt_to_UIntPtr)converter).to_UIntPtr(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_UIntPtr, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_UIntPtr);
                }
            }

            return r!.Value;
        }

        float Implementation__GetFloat(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            float? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetFloat__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Single for a float result. The cast names Core_DBValueCvt_to_Single.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Single);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Single);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Single)converter).to_Single(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Single, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Single);
                }
            }

            return r!.Value;
        }

        double Implementation__GetDouble(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            double? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetDouble__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Double, paired with the to_Double converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Double);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Double);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Double)converter).to_Double(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Double, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Double);
                }
            }

            return r!.Value;
        }

        decimal Implementation__GetDecimal(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            decimal? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetDecimal__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Decimal, paired with the to_Decimal converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Decimal);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Decimal);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Decimal)converter).to_Decimal(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Decimal, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Decimal);
                }
            }

            return r!.Value;
        }

        bool Implementation__GetBoolean(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            bool? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetBoolean__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Boolean, paired with the to_Boolean converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Boolean);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Boolean);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Boolean)converter).to_Boolean(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Boolean, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Boolean);
                }
            }

            return r!.Value;
        }

        Guid Implementation__GetGuid(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            Guid? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetGuid__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Guid. A stored type with no Guid converter raises the
                // conversion-not-supported error.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Guid);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Guid);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Guid)converter).to_Guid(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Guid, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Guid);
                }
            }

            return r!.Value;
        }

        DateTime Implementation__GetDateTime(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            DateTime? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetDateTime__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID DateTime. A column of another date or time type reaches the conversion
                // only if the context has a converter from its type ID.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.DateTime);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_DateTime);
                }

                HResultCode hr = ((Core_DBValueCvt_to_DateTime)converter).to_DateTime(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_DateTime, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_DateTime);
                }
            }

            return r!.Value;
        }

        TimeSpan Implementation__GetTimeSpan(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            TimeSpan? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetTimeSpan__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID TimeSpan, paired with the to_TimeSpan converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.TimeSpan);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_TimeSpan);
                }

                HResultCode hr = ((Core_DBValueCvt_to_TimeSpan)converter).to_TimeSpan(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_TimeSpan, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_TimeSpan);
                }
            }

            return r!.Value;
        }

        DateTimeOffset Implementation__GetDateTimeOffset(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            DateTimeOffset? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetDateTimeOffset__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID DateTimeOffset, paired with the to_DateTimeOffset converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.DateTimeOffset);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_DateTimeOffset);
                }

                HResultCode hr = ((Core_DBValueCvt_to_DateTimeOffset)converter).to_DateTimeOffset(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_DateTimeOffset, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_DateTimeOffset);
                }
            }

            return r!.Value;
        }

        string Implementation__GetString(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            Object? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetString__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID String. The converter's result comes back as object?, so the NULL test
                // below differs from the one in the value-type getters.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.String);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_String);
                }

                HResultCode hr = ((Core_DBValueCvt_to_String)converter).to_String(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_String, hr);
                }
                // Reference-type converters signal a NULL column with DBNull.Value rather than a
                // null reference, so the check compares against DBNull.Value.
                if (r == DBNull.Value)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_String);
                }
            }

            // A plain reference cast: a null r comes back as a null string, and a non-string
            // object would raise InvalidCastException.
            return (string?)r!;
        }

        char Implementation__GetChar(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            char? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetChar__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Char. Unlike GetChars, this goes through a char converter rather than
                // the String converter.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Char);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Char);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Char)converter).to_Char(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Char, hr);
                }

                if (!r.HasValue)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Char);
                }
            }

            return r!.Value;
        }

        byte[] Implementation__GetBytes(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            Object? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetBytes__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID Bytes. The error records name the byte-array type as the requested
                // type.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.Bytes);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Array_Byte);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Bytes)converter).to_Bytes(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Array_Byte, hr);
                }
                if (r == DBNull.Value)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Array_Byte);
                }
            }

            // A null r is returned as a null array. DBNull.Value was already turned into an
            // exception above.
            return (byte[]?)r!;
        }

        long Implementation__GetBytes(int ordinal, long dataOffset, byte[]? buffer, int bufferOffset, int length)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            long r;

            // The range checks apply only when a buffer is supplied. A null buffer asks for the
            // total length instead. For example, with a 10-byte buffer, bufferOffset may be 0 to
            // 10. At bufferOffset 4, length may be at most 6; at bufferOffset 10, only length 0
            // passes.
            if (buffer != null)
            {
                // dataOffset is checked only for its sign. This method checks no upper bound
                // against the value's length.
                if (dataOffset < 0)
                {
                    Helper__ThrowError__InvalidSourceDataOffset(ordinal, c_method_name__GetBytes__by_ordinal, "dataOffset", dataOffset);
                }

                long bufferLen = buffer.Length;

                if (bufferOffset < 0 || bufferOffset > bufferLen)
                {
                    Helper__ThrowError__InvalidDestBufferOffset(ordinal, c_method_name__GetBytes__by_ordinal, "bufferOffset", bufferLen, bufferOffset);
                }

                // bufferLen is a long, so bufferLen - bufferOffset is computed in long and cannot
                // overflow for any int offset. With a 10-byte buffer and bufferOffset 4, length 6
                // passes and length 7 throws.
                if (length < 0 || (bufferLen - bufferOffset) < length)
                {
                    Helper__ThrowError__InvalidRequestedLength(ordinal, c_method_name__GetBytes__by_ordinal, "length", bufferLen, bufferOffset, length);
                }
            }

            /* GetBytes works with the columns which had type DBTYPE_BYTES, DBTYPE_STR or DBTYPE_ARRAY|DBTYPE_UI1 */
            DBTypeCode ColumnTypeCode = m_Columns![ordinal].m_TypeDescr.NativeDescr.Code;
            // Only these native column types are read as raw bytes. This check needs no lock
            // because column metadata does not change while the reader is alive.
            if (ColumnTypeCode != DBTypeCode.BYTES &&
                ColumnTypeCode != DBTypeCode.STR &&
                ColumnTypeCode != (DBTypeCode.ARRAY | DBTypeCode.UI1))
            {
                Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Array_Byte);
            }

            // Both branches below either assign r or throw. The initial value only satisfies
            // definite assignment.
            r = 0;
            lock (m_Guard!)
            {
                // The row check and cache creation come before both branches, so even a
                // length-only request with a null buffer needs a current row.
                Helper__CheckExistOfCurrentHRow(c_method_name__GetBytes__by_ordinal);
                Helper__CreateColumnValues();

                if (buffer == null)
                {
                    DBSTATUS status;
                    UIntPtr length2 = UIntPtr.Zero;

                    bool ol_cnct = false;
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        if (m_Connection2 != null)
                        {
                            m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                            if (!ol_cnct)
                            {
                                Helper__ThrowError__ReqAliveConnection(c_method_name__GetBytes__by_ordinal);
                            }
                        }

                        // With a null buffer the method returns the full value length in bytes,
                        // not a byte count copied.
                        m_ColumnValues!.GetLengthInBytes(ordinal, out status, out length2);
                    }
                    finally
                    {
                        if (ol_cnct)
                        {
                            m_Connection2!.ComponentLife__UnLock();
                        }
                    }

                    // status was filled inside the try and is tested after the connection life
                    // lock is released.
                    if (status == DBSTATUS.VALUE_IS_NULL)
                    {
                        Helper__ThrowError__ColumnValueContainsNull(ordinal); // DBNull.Value
                    }

                    // The length arrives as a native-size unsigned value. Anything above
                    // long.MaxValue cannot be returned as a long and is reported as too large. The
                    // error carries the one-based column number.
                    ulong length_ulong = UIntPtrUtils.ToNumeric(length2);

                    if (length_ulong > long.MaxValue)
                    {
                        OleDbException exc_len = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.column_vread_err__result_bytes_is_too_large_3);
                        exc_len.push(ordinal + 1).push(m_Columns![ordinal].m_Name).push(length_ulong).raise();
                    }

                    // length_ulong is at most long.MaxValue at this point, so the cast keeps the
                    // value. For example, a 5000-byte value returns 5000.
                    r = (long)length_ulong;
                }
                else
                {
                    DBSTATUS status = 0;
                    int retValueLen = 0;

                    bool ol_cnct = false;
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        if (m_Connection2 != null)
                        {
                            m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                            if (!ol_cnct)
                            {
                                Helper__ThrowError__ReqAliveConnection(c_method_name__GetBytes__by_ordinal);
                            }
                        }

                        // Copies up to length bytes starting at dataOffset into buffer at
                        // bufferOffset. The return value is the number of bytes actually copied,
                        // which can be less than length near the end of the value.
                        m_ColumnValues!.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length, out status, out retValueLen);
                    }
                    finally
                    {
                        if (ol_cnct)
                        {
                            m_Connection2!.ComponentLife__UnLock();
                        }
                    }

                    if (status == DBSTATUS.VALUE_IS_NULL)
                    {
                        Helper__ThrowError__ColumnValueContainsNull(ordinal); // DBNull.Value
                    }

                    // For example, a 25-byte value read with dataOffset 20 and length 10 copies 5
                    // bytes and returns 5.
                    r = retValueLen;
                }
            }

            return r;
        }

        char[] Implementation__GetChars(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            Object? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetChars__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Chars are produced through the string converter and then copied into a new
                // array.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.String);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Array_Char);
                }

                HResultCode hr = ((Core_DBValueCvt_to_String)converter).to_String(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Array_Char, hr);
                }
                if (r == DBNull.Value)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Array_Char);
                }
            }
            // A null string from the converter is passed through as a null array.
            if (r == null)
            {
                return null!;
            }

            string str = (string)r;

            // ToCharArray creates a new array on each call, so changing the result does not affect
            // the string or later calls.
            return str.ToCharArray();
        }

        long Implementation__GetChars(int ordinal, long dataOffset, char[]? buffer, int bufferOffset, int length)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            long r;
            if (buffer != null)
            {
                if (dataOffset < 0)
                {
                    Helper__ThrowError__InvalidSourceDataOffset(ordinal, c_method_name__GetChars__by_ordinal, "dataOffset", dataOffset);
                }

                long bufferLen = buffer.Length;

                if (bufferOffset < 0 || bufferOffset > bufferLen)
                {
                    Helper__ThrowError__InvalidDestBufferOffset(ordinal, c_method_name__GetChars__by_ordinal, "bufferOffset", bufferLen, bufferOffset);
                }

                if (length < 0 || (bufferLen - bufferOffset) < length)
                {
                    Helper__ThrowError__InvalidRequestedLength(ordinal, c_method_name__GetChars__by_ordinal, "length", bufferLen, bufferOffset, length);
                }
            }

            /* GetChars works with the columns which had type DBTYPE_STR or DBTYPE_WSTR */
            DBTypeCode ColumnTypeCode = m_Columns![ordinal].m_TypeDescr.NativeDescr.Code;
            // Character access accepts only narrow and wide string columns. The error names char[]
            // as the requested type.
            if (ColumnTypeCode != DBTypeCode.STR &&
                ColumnTypeCode != DBTypeCode.WSTR)
            {
                Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Array_Char);
            }

            r = 0;
            lock (m_Guard!)
            {
                Helper__CheckExistOfCurrentHRow(c_method_name__GetChars__by_ordinal);
                Helper__CreateColumnValues();

                if (buffer == null)
                {
                    DBSTATUS status;
                    UIntPtr length2 = UIntPtr.Zero;

                    bool ol_cnct = false;
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        if (m_Connection2 != null)
                        {
                            m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                            if (!ol_cnct)
                            {
                                Helper__ThrowError__ReqAliveConnection(c_method_name__GetChars__by_ordinal);
                            }
                        }

                        // With a null buffer the method returns the value length in characters.
                        m_ColumnValues!.GetLengthInChars(ordinal, out status, out length2);
                    }
                    finally
                    {
                        if (ol_cnct)
                        {
                            m_Connection2!.ComponentLife__UnLock();
                        }
                    }

                    if (status == DBSTATUS.VALUE_IS_NULL)
                    {
                        Helper__ThrowError__ColumnValueContainsNull(ordinal); // DBNull.Value
                    }

                    ulong length_ulong = UIntPtrUtils.ToNumeric(length2);

                    if (length_ulong > long.MaxValue)
                    {
                        OleDbException exc_len = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.column_vread_err__result_wstr_is_too_large_3);
                        exc_len.push(ordinal + 1).push(m_Columns![ordinal].m_Name).push(length_ulong).raise();
                    }

                    // The length counts characters, not bytes. A value of 12 characters returns
                    // 12.
                    r = (long)length_ulong;
                }
                else
                {
                    DBSTATUS status = 0;
                    int retValueLen = 0;

                    bool ol_cnct = false;
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        if (m_Connection2 != null)
                        {
                            m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                            if (!ol_cnct)
                            {
                                Helper__ThrowError__ReqAliveConnection(c_method_name__GetChars__by_ordinal);
                            }
                        }

                        // Copies up to length characters starting at dataOffset. The return value
                        // is the number of characters actually copied.
                        m_ColumnValues!.GetChars(ordinal, dataOffset, buffer, bufferOffset, length, out status, out retValueLen);
                    }
                    finally
                    {
                        if (ol_cnct)
                        {
                            m_Connection2!.ComponentLife__UnLock();
                        }
                    }

                    if (status == DBSTATUS.VALUE_IS_NULL)
                    {
                        Helper__ThrowError__ColumnValueContainsNull(ordinal); // DBNull.Value
                    }

                    // For example, a 12-character value read with dataOffset 8 and length 10
                    // copies 4 characters and returns 4.
                    r = retValueLen;
                }
            }

            return r;
        }

        OleDbDataReader Implementation__GetData(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            Object? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetData__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.DataReader);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__OleDbDataReader);
                }

                HResultCode hr = ((Core_DBValueCvt_to_DataReader)converter).to_DataReader(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__OleDbDataReader, hr);
                }
                if (r == DBNull.Value)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__OleDbDataReader);
                }
            }

            // The converter's result is cast to the public reader type. A null r comes back as
            // null.
            return (OleDbDataReader?)r!;
        }

        TextReader Implementation__GetTextReader(int ordinal, OleDbTransaction? Transaction)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            OleDbTextReader r;

            // Only narrow and wide string columns can be streamed as text. The check reads
            // metadata and runs before m_Guard is taken.
            DBTypeCode ColumnTypeCode = m_Columns![ordinal].m_TypeDescr.NativeDescr.Code;
            if (ColumnTypeCode != DBTypeCode.STR &&
                ColumnTypeCode != DBTypeCode.WSTR)
            {
                Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__SystemIO_TextReader);
            }

            // Starts as null so the catch block can tell whether the public text reader was
            // created before the failure.
            r = null!;

            lock (m_Guard!)
            {
                Helper__CheckExistOfCurrentHRow(c_method_name__GetTextReader__by_ordinal);

                Helper__CreateColumnValues();

                DBSTATUS status = 0;
                IBP_ISequentialStream_WideChar? _stream = null;
                Core_TextReader_For_IBP_SS_WC? _reader = null;

                bool ol_cnct = false;
                bool ol_core = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_Connection2 != null)
                    {
                        m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                        if (!ol_cnct)
                        {
                            Helper__ThrowError__ReqAliveConnection(c_method_name__GetTextReader__by_ordinal);
                        }
                    }
                    // The core connection is locked as well, because the text reader created below
                    // takes the core connection and provider. It must not be torn down while the
                    // reader is being built.
                    if (m_CoreConnection2 != null)
                    {
                        m_CoreConnection2.ComponentLife__TryLock(ref ol_core);

                        if (!ol_core)
                        {
                            Helper__ThrowError__ReqAliveCoreConnection(c_method_name__GetTextReader__by_ordinal);
                        }
                    }

                    // Opens a sequential wide-char stream over the column value. A NULL value
                    // throws before any reader object is created.
                    m_ColumnValues!.GetTextSS(ordinal, out status, out _stream);

                    if (status == DBSTATUS.VALUE_IS_NULL)
                    {
                        Helper__ThrowError__ColumnValueContainsNull(ordinal); // DBNull.Value
                    }

                    // Builds the inner text reader over the stream. It receives the connection,
                    // transaction, provider and the column's own ordinal and name from metadata.
                    Core_TextReader_For_IBP_SS_WC.Dangerous_Create
                    (
                        m_Connection2!,
                        Transaction,
                        m_CoreConnection2!,
                        m_ComApiProvider!,
                        _stream,
                        m_Columns![ordinal].m_iOrdinal,
                        m_Columns![ordinal].m_Name,
                        Core_TextReader_For_IBP_SS_WC.sm_MsgForColumnStorage,
                        out _reader
                    );

                    // Wraps the inner reader in the public OleDbTextReader. On success nothing is
                    // disposed here and r goes back to the caller.
                    OleDbTextReader.Dangerous_Create(m_CoreConnection2!, _reader, out r);
                }
                catch
                {
                    // Disposes outermost first: the public wrapper, then the inner reader, then
                    // the raw stream. Each one may still be null, depending on where the failure
                    // happened.
                    DisposeUtils.Exec(r);
                    DisposeUtils.Exec(_reader);
                    DisposeUtils.Exec(_stream);
                    throw;
                }
                finally
                {
                    // Locks are released in reverse order of acquisition: the core connection
                    // first, then the connection.
                    if (ol_core)
                    {
                        m_CoreConnection2!.ComponentLife__UnLock();
                    }
                    if (ol_cnct)
                    {
                        m_Connection2!.ComponentLife__UnLock();
                    }
                }
            }

            // m_Guard and both life locks are already released when the new text reader is
            // returned.
            return r;
        }

        Stream Implementation__GetStream(int ordinal, OleDbTransaction? Transaction)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            OleDbStream r;

            DBTypeCode ColumnTypeCode = m_Columns![ordinal].m_TypeDescr.NativeDescr.Code;
            // Binary streaming accepts the same native column types as GetBytes.
            if (ColumnTypeCode != DBTypeCode.BYTES &&
                ColumnTypeCode != DBTypeCode.STR &&
                ColumnTypeCode != (DBTypeCode.ARRAY | DBTypeCode.UI1))
            {
                Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__SystemIO_Stream);
            }

            // r stays null until OleDbStream.Dangerous_Create succeeds, so until then the catch
            // passes null to DisposeUtils.Exec.
            r = null!;

            lock (m_Guard!)
            {
                Helper__CheckExistOfCurrentHRow(c_method_name__GetStream__by_ordinal);

                Helper__CreateColumnValues();

                DBSTATUS status = 0;
                ISequentialStream? _stream = null;
                Core_Stream_For_SS? _reader = null;

                bool ol_cnct = false;
                bool ol_core = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_Connection2 != null)
                    {
                        m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                        if (!ol_cnct)
                        {
                            Helper__ThrowError__ReqAliveConnection(c_method_name__GetStream__by_ordinal);
                        }
                    }
                    if (m_CoreConnection2 != null)
                    {
                        m_CoreConnection2.ComponentLife__TryLock(ref ol_core);

                        if (!ol_core)
                        {
                            Helper__ThrowError__ReqAliveCoreConnection(c_method_name__GetStream__by_ordinal);
                        }
                    }

                    // Opens a sequential byte stream over the column value. The cleanup in the
                    // catch mirrors GetTextReader.
                    m_ColumnValues!.GetBinSS(ordinal, out status, out _stream);

                    if (status == DBSTATUS.VALUE_IS_NULL)
                    {
                        Helper__ThrowError__ColumnValueContainsNull(ordinal); // DBNull.Value
                    }

                    // The stream wrapper is built with the same connection, transaction, provider
                    // and column identity that GetTextReader passes.
                    Core_Stream_For_SS.Dangerous_Create
                    (
                        m_Connection2!,
                        Transaction,
                        m_CoreConnection2!,
                        m_ComApiProvider!,
                        _stream,
                        m_Columns![ordinal].m_iOrdinal,
                        m_Columns![ordinal].m_Name,
                        Core_Stream_For_SS.sm_MsgForColumnStorage,
                        out _reader
                    );

                    // The public OleDbStream wraps the inner stream object and is what the caller
                    // receives.
                    OleDbStream.Dangerous_Create(m_CoreConnection2!, _reader, out r);
                }
                catch
                {
                    DisposeUtils.Exec(r);
                    DisposeUtils.Exec(_reader);
                    DisposeUtils.Exec(_stream);
                    throw;
                }
                finally
                {
                    if (ol_core)
                    {
                        m_CoreConnection2!.ComponentLife__UnLock();
                    }
                    if (ol_cnct)
                    {
                        m_Connection2!.ComponentLife__UnLock();
                    }
                }
            }

            return r;
        }

        Array Implementation__GetArray(int ordinal)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            Object? r;

            lock (m_Guard!)
            {
                Core_DBValue dbValue = Helper__GetDBValue(ordinal, c_method_name__GetArray__by_ordinal);

                Core_DBValueCvtCtx_Std ctx = Core_DBValueCvtCtx_Std.Instance;

                // Target ID ARRAY, paired with the to_Array converter subtype.
                Core_DBValueCvt? converter = ctx.GetConverterTo(dbValue.GetTypeID(), Core_DBValueID.ARRAY);

                if (converter == null)
                {
                    Helper__ThrowError__ColumnValueConversionNotSupport(ordinal, Structure_TypeCache.TypeOf__System_Array);
                }

                HResultCode hr = ((Core_DBValueCvt_to_Array)converter).to_Array(ctx, dbValue, out r);

                if (hr.failed())
                {
                    Helper__ThrowError__CantConvertColumnValue(ordinal, Structure_TypeCache.TypeOf__System_Array, hr);
                }
                if (r == DBNull.Value)
                {
                    Helper__ThrowError__ColumnValueIsNull(ordinal, Structure_TypeCache.TypeOf__System_Array);
                }
            }
            // A null array from the converter is passed through as null.
            if (r == null)
            {
                return null!;
            }

            // The converter's object is returned as an Array. An object of another type would make
            // this cast throw InvalidCastException.
            return (Array)r;
        }

        object? Implementation__GetValue(int ordinal, string root_method_name)
        {
            Helper__CheckArgWithColumnIndex(ordinal);

            object? r;

            lock (m_Guard!)
            {
                // No converter and no NULL check apply here. The stored value's own GetValue
                // result is returned, whatever it produces for a NULL column.
                r = Helper__GetDBValue(ordinal, root_method_name).GetValue();
            }

            return r;
        }

        object? Implementation__GetValue(string name, string root_method_name)
        {
            // The name lookup happens before the guard lock. An unknown name throws with the name
            // of the public method that called it.
            int ordinal = Core_DataReaderUtils.GetOrdinal(m_Columns!, name, root_method_name);

            object? r;

            lock (m_Guard!)
            {
                // The ordinal came from the name lookup, which runs outside m_Guard. The value
                // read itself runs under the lock, as in the ordinal overload.
                r = Helper__GetDBValue(ordinal, root_method_name).GetValue();
            }

            return r;
        }

        int Implementation__GetValues(object?[] values)
        {
            // A null array is rejected before the lock is taken.
            if (values == null)
            {
                // The throw ends the method here, which is what the null-forgiving values! below
                // depends on.
                ThrowSysError.argument_is_null(ErrSourceID.OleDbDataReader, c_method_name__GetValues, "values");
            }

            int r;
            lock (m_Guard!)
            {
                // Runs under m_Guard so the row check, cache creation and the copy loop all see
                // the same current row.
                r = Helper__GetValues(values!, c_method_name__GetValues);
            }

            return r;
        }

        /// <summary>
        /// The cache is built on first use and then kept for the reader's lifetime. Callers must
        /// hold m_Guard.
        /// </summary>
        void Helper__CreateColumnValues()
        {
            // Not locked by itself. Callers hold m_Guard, which keeps two threads from building
            // two caches.
            if (m_ColumnValues == null)
            {
                m_ColumnValues = new Core_ColumnValues(m_Columns!, m_Connection2, m_ComApiProvider, m_CanReadGroupColumnValues, m_spIRowset!, m_spIAccessor);
            }
        }

        void Helper__ResetColumnValues()
        {
            // The work is placed in the finally of an empty try inside a constrained region.
            // Resetting the current row and the cached values therefore runs to completion once it
            // starts, and is never left half done.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {

            }
            finally
            {
                // Clears the current row held by the rowset wrapper.
                // Helper__CheckExistOfCurrentHRow then throws until a later Read makes a row
                // current.
                m_spIRowset!.ResetCurrentHRow();

                if (m_ColumnValues != null)
                {
                    // The cache object is kept and only its values are cleared. A cache that was
                    // never built needs no reset.
                    m_ColumnValues.ResetValues();
                }
            }
        }

        void Helper__CheckArgWithColumnIndex(int ordinal)
        {
            // The range rules and the error thrown live in Core_DataReaderUtils. This wrapper only
            // supplies m_Columns.
            Core_DataReaderUtils.CheckArgWithColumnIndex(m_Columns!, ordinal);
        }

        Core_DBValue Helper__GetDBValue(int ordinal, string root_method_name)
        {
            // The current row is checked before the cache is created, so a call with no current
            // row does not allocate the cache.
            Helper__CheckExistOfCurrentHRow(root_method_name);
            Helper__CreateColumnValues();

            Core_DBValue r;

            bool ol_cnct = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                if (m_Connection2 != null)
                {
                    m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                    if (!ol_cnct)
                    {
                        Helper__ThrowError__ReqAliveConnection(root_method_name);
                    }
                }

                // Returns the cache's stored value for the column in the current row. Conversion
                // to a requested type is left to the caller.
                r = m_ColumnValues!.GetDBValue(ordinal);
            }
            finally
            {
                if (ol_cnct)
                {
                    m_Connection2!.ComponentLife__UnLock();
                }
            }

            return r;
        }

        int Helper__GetValues(object?[] values, string root_method_name)
        {
            // The row check runs even for an empty array, so an empty array with no current row
            // still throws.
            Helper__CheckExistOfCurrentHRow(root_method_name);
            int values_count = values.Length;

            // An empty array copies nothing and returns 0 without touching the rowset.
            if (values_count == 0)
            {
                return 0;
            }

            Helper__CreateColumnValues();

            // GetCount is the cache's column count, the upper bound for the copy below.
            int retValueLen = m_ColumnValues!.GetCount();

            // Copies the smaller of the array length and the column count. For example, a 3-slot
            // array over 5 columns fills 3 slots and returns 3. A 7-slot array over 5 columns
            // fills the first 5 and leaves the other 2 untouched.
            if (values_count < retValueLen)
            {
                retValueLen = values_count;
            }

            bool ol_cnct = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                if (m_Connection2 != null)
                {
                    m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                    if (!ol_cnct)
                    {
                        Helper__ThrowError__ReqAliveConnection(root_method_name);
                    }
                }

                // One life lock covers the whole loop, so all values are read with the connection
                // held. A throw from any column stops the loop and leaves the earlier slots
                // already written.
                for (int i = 0; i != retValueLen; ++i)
                {
                    values[i] = m_ColumnValues!.GetDBValue(i).GetValue();
                }
            }
            finally
            {
                if (ol_cnct)
                {
                    m_Connection2!.ComponentLife__UnLock();
                }
            }

            return retValueLen;
        }

        void Helper__CheckExistOfCurrentHRow(string root_method_name)
        {
            // No current row exists before the first Read, after a Read that returned false, or
            // after a reset.
            if (m_spIRowset!.GetCurrentHRow() == null)
            {
                // Each value access and chunked read passes its public method name here, so the
                // no-current-row error names that method.
                Helper__ThrowError__NoCurrentRecord(root_method_name);
            }
        }

        /// <summary>
        /// Loads the extra per-column schema info with both connections held alive. Any failure,
        /// including a dead connection, is rethrown as an OleDbException with an added "cannot get
        /// extended column info" error. The loaded flag is set only when no exception occurred.
        /// </summary>
        void Helper__GetSchemaTable__LoadColumnAdditionalInfo()
        {
            try
            {
                bool ol_cnct = false;
                bool ol_core = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_Connection2 != null)
                    {
                        m_Connection2.ComponentLife__TryLock(ref ol_cnct);

                        if (!ol_cnct)
                        {
                            Helper__ThrowError__ReqAliveConnection(c_method_name__GetSchemaTable);
                        }
                    }
                    if (m_CoreConnection2 != null)
                    {
                        m_CoreConnection2.ComponentLife__TryLock(ref ol_core);

                        if (!ol_core)
                        {
                            Helper__ThrowError__ReqAliveCoreConnection(c_method_name__GetSchemaTable);
                        }
                    }

                    // A fresh call context is created for this load and disposed right after it.
                    using (t_com_call_ctx_std com_ctx = new t_com_call_ctx_std(m_ComApiProvider))
                    {
                        // Loads extra per-column info into m_Columns in place, using both
                        // connections, the rowset and the fresh call context.
                        Core_DataReaderSchemaBuilder.Dangerous__LoadColumnAdditionalInfo(com_ctx, m_Connection2, m_CoreConnection2, m_spIRowset, m_Columns);
                    }
                    
                }
                finally
                {
                    if (ol_core)
                    {
                        m_CoreConnection2!.ComponentLife__UnLock();
                    }
                    if (ol_cnct)
                    {
                        m_Connection2!.ComponentLife__UnLock();
                    }
                }
            }
            catch (Exception ex)
            {
                OleDbException ole_exc = new OleDbException(ex);
                ole_exc.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.data_reader__cant_get_ext_col_info_0);
                ole_exc.raise();
            }

            m_ColumnsAdditionalInfoWasLoaded = true;
        }

        static void Helper__ThrowError__ReqAliveConnection(string method_name)
        {
            // Reported as an invalid operation whose message carries the public method name.
            ThrowSysError.invalid_operation(ErrSourceID.OleDbDataReader, ErrMessageID.common_err__for_exec_this_method_req_alive_connection__1, method_name);
        }

        static void Helper__ThrowError__ReqAliveCoreConnection(string method_name)
        {
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.common_err__for_exec_this_method_req_alive_obj__2);
            // The message receives the method name first and then CoreConnection as the object
            // that is no longer alive.
            err_rec.push(method_name).push("CoreConnection");
            ThrowSysError.invalid_operation(err_rec);
        }

        static void Helper__ThrowError__NoCurrentRecord(string method_name)
        {
            ThrowSysError.invalid_operation(ErrSourceID.OleDbDataReader, ErrMessageID.data_reader__cant_exec_method__no_current_row_1, method_name);
        }

        void Helper__ThrowError__ColumnValueConversionNotSupport(int ordinal, Type destType)
        {
            // DB_E_UNSUPPORTEDCONVERSION marks the type pair itself as unsupported. The per-value
            // failure below carries the converter's own HRESULT instead.
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(HResultCode.DB_E_UNSUPPORTEDCONVERSION, ErrSourceID.OleDbDataReader, ErrMessageID.column_err__cvt_to_req_type_not_support_4);
            // The column error records carry the zero-based ordinal, the column name, its OleDb
            // type and the requested .NET type. All of them are raised as InvalidCast.
            err_rec.push(ordinal).push(m_Columns![ordinal].m_Name).push(m_Columns![ordinal].m_TypeDescr.OleDbType).push(destType.FullName);
            ThrowSysError.invalid_cast(err_rec);
        }

        void Helper__ThrowError__CantConvertColumnValue(int ordinal, Type destType, HResultCode err_code)
        {
            // err_code is the converter's failed HRESULT, kept as the error record's code.
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(err_code, ErrSourceID.OleDbDataReader, ErrMessageID.column_err__cant_convert_value_4);
            err_rec.push(ordinal).push(m_Columns![ordinal].m_Name).push(m_Columns![ordinal].m_TypeDescr.OleDbType).push(destType.FullName);
            ThrowSysError.invalid_cast(err_rec);
        }
        
        void Helper__ThrowError__ColumnValueIsNull(int ordinal, Type destType)
        {
            // Uses DB_E_CANTCONVERTVALUE with a message that names the target type.
            // Helper__ThrowError__ColumnValueContainsNull has a message that takes only the
            // ordinal and name.
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(HResultCode.DB_E_CANTCONVERTVALUE, ErrSourceID.OleDbDataReader, ErrMessageID.column_err__cant_convert_null_value_4);
            err_rec.push(ordinal).push(m_Columns![ordinal].m_Name).push(m_Columns![ordinal].m_TypeDescr.OleDbType).push(destType.FullName);
            ThrowSysError.invalid_cast(err_rec);
        }

        /// <summary>
        /// Used when the provider reports a NULL status for streamed or chunked access, where no
        /// target type is involved.
        /// </summary>
        void Helper__ThrowError__ColumnValueContainsNull(int ordinal)
        {
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(HResultCode.DB_E_CANTCONVERTVALUE, ErrSourceID.OleDbDataReader, ErrMessageID.column_err__value_is_null_2);
            err_rec.push(ordinal).push(m_Columns![ordinal].m_Name);
            ThrowSysError.invalid_cast(err_rec);
        }

        /// <summary>
        /// Argument-range errors carry the public method and argument names, plus the offending
        /// value for ArgumentOutOfRange.
        /// </summary>
        void Helper__ThrowError__InvalidSourceDataOffset(int ordinal, string methodName, string argumentName, long offsetValue)
        {
            // Pushes the method, the argument, the offset, then the zero-based ordinal and the
            // column name.
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, ErrSourceID.OleDbDataReader, ErrMessageID.data_reader__invalid_source_data_offset_5);
            err_rec.push(methodName).push(argumentName).push(offsetValue).push(ordinal).push(m_Columns![ordinal].m_Name);
            ThrowSysError.argument_out_of_range(err_rec, argumentName, offsetValue);
        }

        void Helper__ThrowError__InvalidDestBufferOffset(int ordinal, string methodName, string argumentName, long bufferLength, int offsetValue)
        {
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, ErrSourceID.OleDbDataReader, ErrMessageID.column_err__invalid_dest_buffer_offset_6);
            // Pushes m_iOrdinal from the column metadata rather than the ordinal argument, after
            // the buffer length and offset.
            err_rec.push(methodName).push(argumentName).push(bufferLength).push(offsetValue).push(m_Columns![ordinal].m_iOrdinal).push(m_Columns![ordinal].m_Name);
            ThrowSysError.argument_out_of_range(err_rec, argumentName, offsetValue);
        }

        void Helper__ThrowError__InvalidRequestedLength(int ordinal, string methodName, string argumentName, long bufferLength, int offsetValue, int lengthValue)
        {
            Core_ExceptionRecord err_rec = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, ErrSourceID.OleDbDataReader, ErrMessageID.column_err__invalid_requested_data_block_length_7);
            // The record also carries the requested length. The ArgumentOutOfRange value reported
            // is lengthValue.
            err_rec.push(methodName).push(argumentName).push(bufferLength).push(offsetValue).push(lengthValue).push(m_Columns![ordinal].m_iOrdinal).push(m_Columns![ordinal].m_Name);
            ThrowSysError.argument_out_of_range(err_rec, argumentName, lengthValue);
        }
    }
}
