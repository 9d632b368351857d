/*
 * Keeps a command's text, type, timeout, connection, transaction and ordered parameter list, and
 * runs the command through a provider command object from an open OLE DB connection. Each
 * execution path takes m_Guard, then calls Helper__BeginExec, which life-locks the connection and
 * the command object, and finishes with Helper__EndExec in a finally block.
 * Helper__SendCommandText builds the provider text and sends text and timeout only when they
 * differ from what the command object was last given. Helper__Execute binds the input values,
 * executes, and writes output values and statuses back into the parameters. ExecuteReader turns
 * the raw result into a chain of Core_SingleResult items for OleDbDataReader. Every change to the
 * parameter list raises a state number, and every listed parameter has this command as its parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core
{
    /// <summary>
    /// The engine behind OleDbCommand and its OleDbParameterCollection: the command settings, the
    /// parameter list and the execution through an OLE DB command object (Core_CommandResource)
    /// of the connection's session, or of the transaction's session when a transaction is set.
    /// </summary>
    internal sealed class Core_Command : Structure_IComponentLifeTerminator
    {
        /// <summary>
        /// Source id for most error records raised here; the argument structs below carry the
        /// caller's own id instead.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.OleDbCommand;

        /// <summary>
        /// Starting value of m_CommandTimeout. SetCommandTimeout accepts any value from 0 up.
        /// </summary>
        private const int c_DefaultCommandTimeout = 30;

        /// <summary>
        /// Every flag ExecuteReader accepts. A behavior with any other bit set is rejected, so
        /// Default (0) and any mix of these pass, while a value such as (CommandBehavior)64 fails.
        /// </summary>
        private const CommandBehavior c_KnownBehaviors
            = CommandBehavior.SingleResult
            | CommandBehavior.SchemaOnly
            | CommandBehavior.KeyInfo
            | CommandBehavior.SingleRow
            | CommandBehavior.SequentialAccess
            | CommandBehavior.CloseConnection;

        #region argument lists of the Parameters__ methods
        /// <summary>
        /// These argument structs are passed by ref and carry the caller's source id, method name
        /// and argument name along with the values, so an error raised here names the public member
        /// the caller used.
        /// </summary>
        public struct tag_args__Parameters__Add
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__parameter;
            public OleDbParameter parameter;
        }

        public struct tag_args__Parameters__AddRange
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__parameters;
            public List<OleDbParameter> parameters;
        }

        public struct tag_args__Parameters__Insert
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__parameter;
            public int index;
            public OleDbParameter parameter;
        }

        public struct tag_args__Parameters__Remove
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__parameter;
            public OleDbParameter parameter;
        }

        public struct tag_args__CopyTo__typed_target
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__target;
            public int index;
            public OleDbParameter[] target;
        }

        public struct tag_args__CopyTo__untyped_target
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__target;
            public int index;
            public Array target;
        }

        public struct tag_args__Parameters__get_Item__by_index
        {
            public ErrSourceID src_id;
            public string method_name;
            public int index;
            public bool can_generate_param_list;
        }

        public struct tag_args__Parameters__get_Item__by_name
        {
            public ErrSourceID src_id;
            public string method_name;
            public string parameterName;
            public bool can_generate_param_list;
        }

        public struct tag_args__Parameters__set_Item__by_index
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__parameter;
            public int index;
            public OleDbParameter parameter;
        }

        public struct tag_args__Parameters__set_Item__by_name
        {
            public ErrSourceID src_id;
            public string method_name;
            public string arg_name__parameter;
            public string parameterName;
            public OleDbParameter parameter;
        }
        #endregion

        #region data
        /// <summary>
        /// Tracks disposal and the life locks that other objects take through
        /// ComponentLife__TryLock and ComponentLife__UnLock.
        /// </summary>
        private Structure_ComponentLifeManager m_ComponentLifeManager;

        /// <summary>
        /// One lock guards the settings, the parameter list and every execution. It is also handed
        /// out as the collection's SyncRoot, so code that locks SyncRoot blocks executions as well.
        /// </summary>
        private readonly object m_Guard = new object();

        private string m_CommandText = string.Empty;
        private int m_CommandTimeout = c_DefaultCommandTimeout;
        private CommandType m_CommandType = CommandType.Text;
        private OleDbConnection m_Connection;
        private OleDbTransaction m_Transaction;

        /// <summary>
        /// Parameters in binding order: Helper__Execute and Helper__ReadParameterData map a binding
        /// ordinal n to m_Params[n - 1].
        /// </summary>
        private List<OleDbParameter> m_Params = new List<OleDbParameter>();
        /// <summary>
        /// Goes up by one on every change to m_Params, including Clear, Refresh and disposal, so a
        /// caller of Dangerous__Parameters__GetStateID can compare two readings to tell whether the
        /// list changed.
        /// </summary>
        private int m_Params_StateID;

        /// <summary>
        /// The provider's command object; the text and timeout it was given are remembered, so they
        /// are sent again only after a change.
        /// </summary>
        private Core_CommandResource m_Resource;
        /// <summary>
        /// Null means no text is known to have been sent. m_CommandText is never null, so a null
        /// here makes the next ordinal comparison differ and forces a send.
        /// </summary>
        private string m_Resource_CommandText;
        /// <summary>
        /// SetCommandTimeout rejects negative values, so -1 never equals a stored timeout and
        /// forces the next Helper__SendCommandText to send the timeout.
        /// </summary>
        private int m_Resource_CommandTimeout = -1;
        #endregion

        #region ctors
        public Core_Command()
        {
        }

        public Core_Command(string commandText)
        {
            // A null text is stored as empty, which keeps m_CommandText non-null for the text
            // builders below.
            m_CommandText = commandText ?? string.Empty;
        }

        public Core_Command(string commandText, OleDbConnection connection)
            : this(commandText)
        {
            // The connection is not checked here; Helper__BeginExec checks it on each execution.
            m_Connection = connection;
        }

        public Core_Command(string commandText, OleDbConnection connection, OleDbTransaction transaction)
            : this(commandText, connection)
        {
            m_Transaction = transaction;
        }

        /// <summary>
        /// A copy with the same settings and copies of the parameters; the provider's command
        /// object is not shared.
        /// </summary>
        public Core_Command Clone()
        {
            Core_Command cmd = new Core_Command();

            lock (m_Guard)
            {
                cmd.m_CommandText = m_CommandText;
                cmd.m_CommandTimeout = m_CommandTimeout;
                cmd.m_CommandType = m_CommandType;
                // Connection and transaction are shared by reference. m_Resource stays null in the
                // copy, so the copy creates its own command object on its first execution.
                cmd.m_Connection = m_Connection;
                cmd.m_Transaction = m_Transaction;

                foreach (OleDbParameter p in m_Params)
                {
                    // Each copy is attached to the new command before it enters that command's
                    // list, which keeps the rule that every listed parameter has its command as
                    // parent.
                    OleDbParameter copy = p.Clone();
                    copy.TryAttachToParent(cmd);
                    cmd.m_Params.Add(copy);
                }
            }

            return cmd;
        }

        public void Dispose()
        {
            m_ComponentLifeManager.Dispose(this, true);
        }
        #endregion

        #region Structure_IComponentLifeTerminator
        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
        {
            ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.Core_Command, ExecMethodName);
        }

        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
        {
            // Only an explicit dispose does any work here; with disposing false nothing is
            // touched.
            if (!disposing)
                return;

            lock (m_Guard)
            {
                // The command object is released first. Then every parameter is detached so it can
                // join another collection, and the state number moves so a holder of an older
                // number sees a change.
                Helper__ReleaseResource();

                foreach (OleDbParameter p in m_Params)
                    p.DetachFromParent(this);

                m_Params.Clear();
                ++m_Params_StateID;

                // Without a connection, any later execution fails in Helper__BeginExec.
                m_Connection = null;
                m_Transaction = null;
            }
        }

        public void ComponentLife__TryLock(ref bool lock_flag)
        {
            m_ComponentLifeManager.TryLock(this, ref lock_flag);
        }

        public void ComponentLife__UnLock()
        {
            m_ComponentLifeManager.UnLock(this);
        }
        #endregion

        #region settings
        public string GetCommandText()
        {
            return m_CommandText;
        }

        public void SetCommandText(string commandText)
        {
            lock (m_Guard)
            {
                m_CommandText = commandText ?? string.Empty;
            }
        }

        public int GetCommandTimeout()
        {
            return m_CommandTimeout;
        }

        public void SetCommandTimeout(int commandTimeout)
        {
            if (commandTimeout < 0)
            {
                Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, c_ErrSrcID, ErrMessageID.cmd_err__set_wrong_command_timeout_1);
                err.push(commandTimeout);
                ThrowSysError.argument_out_of_range(err, "CommandTimeout", commandTimeout);
            }

            m_CommandTimeout = commandTimeout;
        }

        public CommandType GetCommandType()
        {
            return m_CommandType;
        }

        public void SetCommandType(CommandType commandType)
        {
            switch (commandType)
            {
                case CommandType.Text:
                case CommandType.StoredProcedure:
                case CommandType.TableDirect:
                    break;
                default:
                    Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, c_ErrSrcID, ErrMessageID.cmd_err__set_wrong_command_type_1);
                    err.push(commandType);
                    ThrowSysError.invalid_arg(err, "CommandType");
                    break;
            }

            lock (m_Guard)
            {
                m_CommandType = commandType;
            }
        }

        public OleDbConnection GetConnection()
        {
            return m_Connection;
        }

        /// <summary>
        /// Another connection drops the transaction of the old one.
        /// </summary>
        public void SetConnection(OleDbConnection connection)
        {
            lock (m_Guard)
            {
                // Setting the same connection again keeps the current command object and
                // transaction.
                if (m_Connection == connection)
                    return;

                // The command object came from a session of the old connection, so it is released
                // here, and the transaction is dropped for the same reason.
                Helper__ReleaseResource();
                m_Connection = connection;
                m_Transaction = null;
            }
        }

        /// <summary>
        /// A transaction that has ended reads as null.
        /// </summary>
        public OleDbTransaction GetTransaction()
        {
            // The field is read once into a local, so the detach check and the return use the same
            // object even if SetTransaction runs at the same time.
            OleDbTransaction tr = m_Transaction;
            if (tr != null && tr.IsDetached)
                return null;
            return tr;
        }

        public void SetTransaction(OleDbTransaction transaction)
        {
            lock (m_Guard)
            {
                // The command object is not released here; Helper__BeginExec finds through
                // Dangerous__IsValid that it no longer fits and creates a new one.
                m_Transaction = transaction;
            }
        }
        #endregion

        #region Prepare, Cancel, Execute
        public void Prepare()
        {
            lock (m_Guard)
            {
                // A TableDirect command returns before Helper__BeginExec, so it is never sent to
                // the provider and needs no connection.
                if (m_CommandType == CommandType.TableDirect)
                    return;

                tagExecCtx ctx = Helper__BeginExec("Prepare");
                try
                {
                    using (t_com_call_ctx_std call_ctx = ctx.Resource.Dangerous__CreateComCallCtx())
                    {
                        Helper__SendCommandText(call_ctx, ctx);
                        // The text and the parameter descriptions both reach the command object
                        // before the prepare call.
                        ctx.Resource.Dangerous__SetParameterInfo(call_ctx, ctx.Connection, m_Params);

                        ctx.Resource.Dangerous__Call_Prepare(call_ctx, 0u);

                        OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ctx.Connection, c_ErrSrcID,
                            ErrMessageID.cmd_err__command_prepare__by_reason_1);
                    }
                }
                finally
                {
                    // Runs on success and on failure, so the life locks taken by Helper__BeginExec
                    // are always given back.
                    Helper__EndExec(ref ctx);
                }
            }
        }

        /// <summary>
        /// Asks the provider to stop the running execution; without a command object there is
        /// nothing to cancel. Not taken under the command's lock, which the execution holds.
        /// </summary>
        public void Cancel()
        {
            // Both fields are read without m_Guard, because an execution holds that lock while it
            // runs. The command object may be released on another thread right after this read;
            // the life lock below detects that.
            Core_CommandResource resource = m_Resource;
            OleDbConnection cn = m_Connection;
            if (resource == null)
                return;

            bool lock_flag = false;
            // Marks the following try/finally as a constrained region, so the unlock in the
            // finally still runs after an out-of-band failure.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                resource.ComponentLife__TryLock(ref lock_flag);
                // A command object that has already been disposed refuses the lock, and Cancel
                // then returns without an error.
                if (!lock_flag)
                    return;

                using (t_com_call_ctx_std call_ctx = resource.Dangerous__CreateComCallCtx())
                {
                    resource.Dangerous__Call_Cancel(call_ctx);

                    OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, cn, c_ErrSrcID,
                        ErrMessageID.cmd_err__command_cancel__by_reason_1);
                }
            }
            finally
            {
                if (lock_flag)
                    resource.ComponentLife__UnLock();
            }
        }

        /// <summary>
        /// The rows the command changed, or -1 when the provider does not tell.
        /// </summary>
        public int ExecuteNonQuery()
        {
            lock (m_Guard)
            {
                tagExecCtx ctx = Helper__BeginExec("ExecuteNonQuery");
                try
                {
                    IntPtr rowsAffected;
                    // IID_NULL asks for no result object; anything returned is still disposed, and
                    // only the row count is used.
                    t_com_ptr spUnkResult = Helper__Execute(ref ctx, StdComIID.IID_NULL, out rowsAffected);
                    DisposeUtils.Exec(spUnkResult);

                    // For example, a provider count of 5 gives 5, and the unavailable count
                    // (negative) gives -1.
                    return Helper__RowsAffectedToInt(rowsAffected);
                }
                finally
                {
                    Helper__EndExec(ref ctx);
                }
            }
        }

        /// <summary>
        /// The first column of the first row of the first result, or null when there is none.
        /// </summary>
        public object ExecuteScalar()
        {
            object value = null;

            // At most one row of one result is requested. An empty result, or a row with no
            // columns, leaves value null.
            using (OleDbDataReader reader = ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SingleRow))
            {
                if (reader.Read() && reader.FieldCount > 0)
                    value = reader.GetValue(0);
            }

            return value;
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            // The flags are checked before the lock and before any connection is touched. For
            // example, SingleRow | KeyInfo passes, while any bit outside c_KnownBehaviors fails.
            if ((behavior & ~c_KnownBehaviors) != 0)
            {
                Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, c_ErrSrcID, ErrMessageID.cmd_err__unk_cmd_behavior_flags_1);
                err.push(behavior);
                ThrowSysError.invalid_arg(err, "behavior");
            }

            lock (m_Guard)
            {
                tagExecCtx ctx = Helper__BeginExec("ExecuteReader");
                try
                {
                    // SchemaOnly prepares the command instead of executing it and returns a reader
                    // over column metadata only.
                    if ((behavior & CommandBehavior.SchemaOnly) != 0)
                        return Helper__ExecuteSchemaOnly(ref ctx, behavior);

                    IntPtr rowsAffected;
                    // Asking for IMultipleResults lets a batch yield several results.
                    // Helper__Execute falls back to a single rowset when the provider lacks that
                    // interface.
                    t_com_ptr spUnkResult = Helper__Execute(ref ctx, StdOleDbIID.IID_IMultipleResults, out rowsAffected);

                    Core_SingleResult head = null;
                    try
                    {
                        // The finally releases this method's reference to the result object
                        // whether or not the list was built.
                        head = Helper__BuildResultList(ref ctx, spUnkResult, rowsAffected);
                    }
                    finally
                    {
                        DisposeUtils.Exec(spUnkResult);
                    }

                    // With SequentialAccess, the reader is told it cannot read group column
                    // values.
                    bool canReadGroupColumnValues = ((behavior & CommandBehavior.SequentialAccess) == 0);

                    try
                    {
                        return OleDbDataReader.Create(ctx.Connection, ctx.Transaction, ctx.CoreConnection,
                            ctx.ComApiProvider, head, true, behavior, canReadGroupColumnValues);
                    }
                    catch
                    {
                        // If the reader cannot be created, the result chain built above is
                        // disposed here before the error goes on.
                        Core_SingleResult.DisposeList(head);
                        throw;
                    }
                }
                finally
                {
                    Helper__EndExec(ref ctx);
                }
            }
        }
        #endregion

        #region Parameters
        public int Dangerous__Parameters__GetStateID()
        {
            return m_Params_StateID;
        }

        /// <summary>
        /// Returns the new index; for example, when three parameters were already listed, it
        /// returns 3.
        /// </summary>
        public int Parameters__Add(ref tag_args__Parameters__Add args)
        {
            if (args.parameter == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__parameter);

            lock (m_Guard)
            {
                // Attaching before adding means a parameter that is already here or in another
                // collection fails while the list is still unchanged.
                Helper__Attach(args.src_id, args.arg_name__parameter, args.parameter);

                m_Params.Add(args.parameter);
                ++m_Params_StateID;
                return m_Params.Count - 1;
            }
        }

        /// <summary>
        /// A parameter made by the collection itself: it has no parent yet.
        /// </summary>
        public void Parameters__AddNew(OleDbParameter parameter)
        {
            lock (m_Guard)
            {
                Helper__Attach(c_ErrSrcID, "parameter", parameter);

                m_Params.Add(parameter);
                ++m_Params_StateID;
            }
        }

        /// <summary>
        /// All or nothing: every parameter is checked before any is added.
        /// </summary>
        public void Parameters__AddRange(ref tag_args__Parameters__AddRange args)
        {
            if (args.parameters == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__parameters);

            lock (m_Guard)
            {
                List<OleDbParameter> items = args.parameters;

                // The first pass checks every item without changing anything. For [a, b, a], at i
                // = 2 the inner loop finds items[0], and the error reports indexes 0 and 2.
                for (int i = 0; i != items.Count; ++i)
                {
                    OleDbParameter p = items[i];

                    object parent = p.Parent;
                    if (parent == this)
                    {
                        Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, args.src_id, ErrMessageID.params_err__array_has_param_already_contains_in_current_collection_2);
                        err.push(p.ParameterName).push(i);
                        ThrowSysError.invalid_arg(err, args.arg_name__parameters);
                    }
                    if (parent != null)
                    {
                        Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, args.src_id, ErrMessageID.params_err__array_has_param_already_contains_in_other_collection_2);
                        err.push(p.ParameterName).push(i);
                        ThrowSysError.invalid_arg(err, args.arg_name__parameters);
                    }

                    for (int j = 0; j != i; ++j)
                    {
                        if (items[j] == p)
                        {
                            Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, args.src_id, ErrMessageID.params_err__array_has_multiple_include_of_same_param_3);
                            err.push(p.ParameterName).push(j).push(i);
                            ThrowSysError.invalid_arg(err, args.arg_name__parameters);
                        }
                    }
                }

                // attached counts the items attached so far, so the catch detaches exactly those.
                // For example, if the third attach fails, items 0 and 1 are detached.
                int attached = 0;
                try
                {
                    for (; attached != items.Count; ++attached)
                        Helper__Attach(args.src_id, args.arg_name__parameters, items[attached]);
                }
                catch
                {
                    // another collection took one of them meanwhile
                    for (int k = 0; k != attached; ++k)
                        items[k].DetachFromParent(this);
                    throw;
                }

                // The items join the list only after all of them are attached, with a single state
                // change for the whole range.
                m_Params.AddRange(items);
                ++m_Params_StateID;
            }
        }

        public void Parameters__Insert(ref tag_args__Parameters__Insert args)
        {
            if (args.parameter == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__parameter);

            lock (m_Guard)
            {
                // index may equal Count, which appends. For example, with 2 parameters, 0 to 2 are
                // accepted.
                if (args.index < 0 || args.index > m_Params.Count)
                {
                    Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, args.src_id, ErrMessageID.params_err__insert__bad_index_2);
                    err.push(args.index).push(m_Params.Count);
                    ThrowSysError.argument_out_of_range(err, "index", args.index);
                }

                // Attach comes after the index check, so a bad index leaves the parameter's parent
                // unchanged.
                Helper__Attach(args.src_id, args.arg_name__parameter, args.parameter);

                m_Params.Insert(args.index, args.parameter);
                ++m_Params_StateID;
            }
        }

        public void Parameters__Remove(ref tag_args__Parameters__Remove args)
        {
            if (args.parameter == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__parameter);

            lock (m_Guard)
            {
                // The lookup is by reference, so a different object with the same name counts as
                // unknown here.
                int index = Helper__IndexOf_ByRef(args.parameter);
                if (index < 0)
                {
                    Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, args.src_id, ErrMessageID.params_err__remove__unk_param_1);
                    err.push(args.parameter.ParameterName);
                    ThrowSysError.invalid_arg(err, args.arg_name__parameter);
                }

                Helper__RemoveAt(index);
            }
        }

        public void Parameters__RemoveAt(int index)
        {
            lock (m_Guard)
            {
                // Unlike Insert, an index equal to Count is out of range here.
                if (index < 0 || index >= m_Params.Count)
                {
                    Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, ErrSourceID.OleDbParameterCollection, ErrMessageID.params_err__remove_at__bad_index_2);
                    err.push(index).push(m_Params.Count);
                    ThrowSysError.argument_out_of_range(err, "index", index);
                }

                Helper__RemoveAt(index);
            }
        }

        public void Parameters__RemoveAt(string parameterName)
        {
            lock (m_Guard)
            {
                // The name lookup may raise its ambiguity error before the unknown-name check
                // runs.
                int index = Helper__IndexOf_ByName(ErrSourceID.OleDbParameterCollection, parameterName);
                if (index < 0)
                {
                    Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, ErrSourceID.OleDbParameterCollection, ErrMessageID.params_err__remove_at__unk_param_name_1);
                    err.push(parameterName);
                    ThrowSysError.invalid_arg(err, "parameterName");
                }

                Helper__RemoveAt(index);
            }
        }

        public bool Parameters__Contains_ByRef(OleDbParameter parameter)
        {
            return Parameters__IndexOf_ByRef(parameter) >= 0;
        }

        public bool Parameters__Contains_ByName(string parameterName)
        {
            return Parameters__IndexOf_ByName(parameterName) >= 0;
        }

        public int Parameters__IndexOf_ByRef(OleDbParameter parameter)
        {
            lock (m_Guard)
            {
                return Helper__IndexOf_ByRef(parameter);
            }
        }

        public int Parameters__IndexOf_ByName(string parameterName)
        {
            lock (m_Guard)
            {
                return Helper__IndexOf_ByName(ErrSourceID.OleDbParameterCollection, parameterName);
            }
        }

        public void Parameters__CopyTo(ref tag_args__CopyTo__typed_target args)
        {
            if (args.target == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__target);

            lock (m_Guard)
            {
                // For a target of length 5 and 3 parameters, index 0 to 2 is accepted; index 2
                // fills slots 2 to 4.
                Helper__CheckCopyTarget(args.src_id, args.method_name, args.index, args.target.Length);
                m_Params.CopyTo(args.target, args.index);
            }
        }

        public void Parameters__CopyTo(ref tag_args__CopyTo__untyped_target args)
        {
            if (args.target == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__target);

            lock (m_Guard)
            {
                // The untyped copy goes through List's ICollection.CopyTo, which rejects a target
                // whose element type cannot hold the parameters.
                Helper__CheckCopyTarget(args.src_id, args.method_name, args.index, args.target.Length);
                ((ICollection)m_Params).CopyTo(args.target, args.index);
            }
        }

        /// <summary>
        /// Replaces the parameters by the ones the provider derives from the command text.
        /// </summary>
        public void Parameters__Refresh()
        {
            lock (m_Guard)
            {
                // Runs whatever the connection state; Helper__BeginExec reports a missing or
                // closed connection.
                Helper__GenerateParameters("Refresh");
            }
        }

        public void Parameters__Clear()
        {
            lock (m_Guard)
            {
                // Every parameter is detached before the list is emptied, so each one can be added
                // elsewhere afterwards.
                foreach (OleDbParameter p in m_Params)
                    p.DetachFromParent(this);

                m_Params.Clear();
                ++m_Params_StateID;
            }
        }

        public IEnumerator Parameters__GetEnumerator()
        {
            lock (m_Guard)
            {
                // The enumerator walks a copy of the list taken under the lock, so later changes
                // to m_Params do not alter what it yields.
                return new Core_ParameterEnumerator(this, m_Params.ToArray());
            }
        }

        public int Parameters__get_Count()
        {
            // Read without the lock, so a concurrent change may give a count that is already out
            // of date.
            return m_Params.Count;
        }

        public object Parameters__get_SyncRoot()
        {
            return m_Guard;
        }

        /// <summary>
        /// With can_generate_param_list an empty list is first filled from the provider.
        /// </summary>
        public OleDbParameter Parameters__get_Item(ref tag_args__Parameters__get_Item__by_index args)
        {
            lock (m_Guard)
            {
                // The list is filled from the provider only when it is empty and the connection is
                // open; an index out of range after that is still reported.
                if (args.can_generate_param_list && m_Params.Count == 0 && Helper__CanGenerateParameters())
                    Helper__GenerateParameters(args.method_name);

                Helper__CheckIndex(args.src_id, args.index);
                return m_Params[args.index];
            }
        }

        public OleDbParameter Parameters__get_Item(ref tag_args__Parameters__get_Item__by_name args)
        {
            lock (m_Guard)
            {
                // Same rule as the lookup by index: an empty list on an open connection is first
                // filled from the command text.
                if (args.can_generate_param_list && m_Params.Count == 0 && Helper__CanGenerateParameters())
                    Helper__GenerateParameters(args.method_name);

                int index = Helper__IndexOf_ByName(args.src_id, args.parameterName);
                if (index < 0)
                    Helper__ThrowError__UnkParamName(args.src_id, args.parameterName);

                return m_Params[index];
            }
        }

        public void Parameters__set_Item(ref tag_args__Parameters__set_Item__by_index args)
        {
            if (args.parameter == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__parameter);

            lock (m_Guard)
            {
                Helper__CheckIndex(args.src_id, args.index);
                // Helper__Replace leaves everything unchanged when the same object is set again at
                // its own index.
                Helper__Replace(args.src_id, args.arg_name__parameter, args.index, args.parameter);
            }
        }

        public void Parameters__set_Item(ref tag_args__Parameters__set_Item__by_name args)
        {
            if (args.parameter == null)
                ThrowSysError.argument_is_null(args.src_id, args.method_name, args.arg_name__parameter);

            lock (m_Guard)
            {
                // The name must already exist. Setting by name never adds a parameter, it only
                // replaces one.
                int index = Helper__IndexOf_ByName(args.src_id, args.parameterName);
                if (index < 0)
                    Helper__ThrowError__UnkParamName(args.src_id, args.parameterName);

                Helper__Replace(args.src_id, args.arg_name__parameter, index, args.parameter);
            }
        }
        #endregion

        #region helpers: parameters
        private void Helper__Attach(ErrSourceID src_id, string arg_name, OleDbParameter parameter)
        {
            // A null result is treated as a successful attach; any other value tells where the
            // parameter already belongs, and that decides which error is raised.
            object prevParent = parameter.TryAttachToParent(this);
            if (prevParent == null)
                return;

            Core_ExceptionRecord err;
            if (prevParent == this)
                err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, src_id, ErrMessageID.params_err__param_already_contains_in_current_collection_1);
            else
                err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, src_id, ErrMessageID.params_err__param_already_contains_in_other_collection_1);

            err.push(parameter.ParameterName);
            ThrowSysError.invalid_arg(err, arg_name);
        }

        private void Helper__Replace(ErrSourceID src_id, string arg_name, int index, OleDbParameter parameter)
        {
            OleDbParameter old = m_Params[index];
            // Setting the same object again changes nothing, not even the state number.
            if (old == parameter)
                return;

            // The new parameter is attached first, so if it belongs elsewhere the old one stays
            // attached and in place.
            Helper__Attach(src_id, arg_name, parameter);
            old.DetachFromParent(this);

            m_Params[index] = parameter;
            ++m_Params_StateID;
        }

        private void Helper__RemoveAt(int index)
        {
            OleDbParameter p = m_Params[index];
            m_Params.RemoveAt(index);
            ++m_Params_StateID;
            // The parameter is detached only after it has left the list.
            p.DetachFromParent(this);
        }

        private int Helper__IndexOf_ByRef(OleDbParameter parameter)
        {
            // Null never matches, so Contains_ByRef(null) is false and Remove(null) is stopped
            // earlier by its null check.
            if (parameter == null)
                return -1;

            for (int i = 0; i != m_Params.Count; ++i)
            {
                if (m_Params[i] == parameter)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// An exact match wins; otherwise the name is compared without case, and more than one
        /// such match is an error.
        /// </summary>
        private int Helper__IndexOf_ByName(ErrSourceID src_id, string parameterName)
        {
            if (parameterName == null)
                return -1;

            // An exact match returns at once. A case-only match is remembered, and a second
            // case-only match raises at once, even if an exact match would come later. With "@Id"
            // and "@ID", looking up "@ID" returns 1; with "@Id" and "@iD", looking up "@ID" raises
            // the ambiguity error.
            int found = -1;
            for (int i = 0; i != m_Params.Count; ++i)
            {
                string name = m_Params[i].ParameterName;
                if (string.Equals(name, parameterName, StringComparison.Ordinal))
                    return i;
                if (string.Equals(name, parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    if (found >= 0)
                    {
                        Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, src_id, ErrMessageID.params_err__indexof__ambiguous_select_by_name_5);
                        err.push(parameterName).push(found).push(m_Params[found].ParameterName).push(i).push(name);
                        ThrowSysError.invalid_arg(err, "parameterName");
                    }
                    found = i;
                }
            }
            return found;
        }

        private void Helper__CheckIndex(ErrSourceID src_id, int index)
        {
            if (index < 0 || index >= m_Params.Count)
            {
                Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.COR_E_ARGUMENTOUTOFRANGE, src_id, ErrMessageID.params_err__bad_index_2);
                err.push(index).push(m_Params.Count);
                ThrowSysError.argument_out_of_range(err, "index", index);
            }
        }

        private void Helper__CheckCopyTarget(ErrSourceID src_id, string method_name, int index, int targetLength)
        {
            // The check is repeated from the copy methods under the lock, so the room is measured
            // against the count that is then copied.
            if (index < 0 || index > targetLength - m_Params.Count)
            {
                ThrowSysError.argument_out_of_range(src_id, method_name, "index", index, 0, targetLength - m_Params.Count);
            }
        }

        private static void Helper__ThrowError__UnkParamName(ErrSourceID src_id, string parameterName)
        {
            Core_ExceptionRecord err = new Core_ExceptionRecord(HResultCode.E_INVALIDARG, src_id, ErrMessageID.params_err__unk_param_name_1);
            err.push(parameterName);
            ThrowSysError.invalid_arg(err, "parameterName");
        }

        /// <summary>
        /// An item lookup fills an empty list only on an open connection; otherwise it reports the
        /// missing item.
        /// </summary>
        private bool Helper__CanGenerateParameters()
        {
            OleDbConnection cn = m_Connection;
            // A closed connection makes the item lookup report the name or index as missing,
            // rather than a connection error.
            return cn != null && cn.State == ConnectionState.Open;
        }

        private void Helper__GenerateParameters(string methodName)
        {
            tagExecCtx ctx = Helper__BeginExec(methodName);
            try
            {
                TDBParamInfo[] infos;
                // The provider describes the parameters of the current text, so that text is sent
                // first.
                using (t_com_call_ctx_std call_ctx = ctx.Resource.Dangerous__CreateComCallCtx())
                {
                    Helper__SendCommandText(call_ctx, ctx);
                    infos = ctx.Resource.Dangerous__GetParameterInfo(call_ctx, ctx.Connection);
                }

                // The new list is built completely before the old one is touched. If the provider
                // call fails, m_Params and its parents stay as they were, and null infos give an
                // empty list.
                List<OleDbParameter> generated = new List<OleDbParameter>();
                if (infos != null)
                {
                    foreach (TDBParamInfo info in infos)
                    {
                        OleDbParameter p = new OleDbParameter(info);
                        p.TryAttachToParent(this);
                        generated.Add(p);
                    }
                }

                // Old parameters lose this command as parent; the generated ones were attached as
                // they were made.
                foreach (OleDbParameter p in m_Params)
                    p.DetachFromParent(this);

                m_Params = generated;
                ++m_Params_StateID;
            }
            finally
            {
                Helper__EndExec(ref ctx);
            }
        }
        #endregion

        #region helpers: execution
        /// <summary>
        /// What one execution holds. The two flags record which life locks must be given back, and
        /// Helper__EndExec clears each flag as it does so, which makes a second call harmless.
        /// </summary>
        private struct tagExecCtx
        {
            public OleDbConnection Connection;
            public OleDbTransaction Transaction;
            public Core_Connection__Opened CoreConnection;
            public IComApiProvider ComApiProvider;
            public Core_CommandResource Resource;
            public bool ConnectionLocked;
            public bool ResourceLocked;
        }

        /// <summary>
        /// Checks the connection and transaction and gets the provider's command object for
        /// them; Helper__EndExec must follow.
        /// </summary>
        private tagExecCtx Helper__BeginExec(string methodName)
        {
            tagExecCtx ctx = new tagExecCtx();

            // The connection is read once, so the checks and the locks all apply to the same
            // object.
            OleDbConnection cn = m_Connection;
            if (cn == null)
                ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.common_err__for_exec_this_method_req_connection__1, methodName);

            try
            {
                // If the lock is refused, the connection is no longer usable, and that is reported
                // with its own message.
                cn.ComponentLife__TryLock(ref ctx.ConnectionLocked);
                if (!ctx.ConnectionLocked)
                    ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.common_err__for_exec_this_method_req_alive_connection__1, methodName);

                ctx.Connection = cn;

                // Only an opened core connection supplies the COM API provider and the sessions;
                // any other state is reported as not open.
                Core_Connection__Opened opened = cn.Dangerous_GetCoreConnection() as Core_Connection__Opened;
                if (opened == null)
                    ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.common_err__for_exec_this_method_req_open_connection__1, methodName);

                ctx.CoreConnection = opened;
                ctx.ComApiProvider = opened.Dangerous__GetComApiProvider();

                OleDbTransaction tr = m_Transaction;
                // An explicit transaction must still be active and must belong to this connection.
                if (tr != null)
                {
                    if (tr.IsDetached)
                        ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.common_err__cant_exec_method__trans_was_completed__1, methodName);
                    if (tr.Connection != cn)
                        ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.common_err__cant_exec_method__trans_from_other_cn__1, methodName);
                }
                else if (opened.Dangerous__HasActiveLocalTransaction())
                {
                    ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.cmd_err__cant_run_ExecuteReader__cmd_not_connected_to_local_tr_0);
                }

                ctx.Transaction = tr;

                // The existing command object is kept only if it still fits this connection and
                // transaction; otherwise it is released and replaced.
                Core_CommandResource resource = m_Resource;
                if (resource != null && !resource.Dangerous__IsValid(opened, tr))
                {
                    Helper__ReleaseResource();
                    resource = null;
                }

                if (resource == null)
                {
                    resource = (tr != null) ? Core_CommandResource.Create(tr) : Core_CommandResource.Create(opened);
                    m_Resource = resource;
                    // A new command object has been given neither text nor timeout, so the cache
                    // is reset to force both to be sent.
                    m_Resource_CommandText = null;
                    m_Resource_CommandTimeout = -1;
                }

                // The command object is locked last, after every check has passed.
                resource.ComponentLife__TryLock(ref ctx.ResourceLocked);
                if (!ctx.ResourceLocked)
                {
                    // closed with its connection meanwhile
                    Helper__ReleaseResource();
                    // The command object was closed along with its connection, so the command is
                    // reported as lacking an open connection.
                    ThrowSysError.invalid_operation(c_ErrSrcID, ErrMessageID.common_err__for_exec_this_method_req_open_connection__1, methodName);
                }

                ctx.Resource = resource;
            }
            catch
            {
                // Helper__EndExec gives back the resource lock and, when ctx.Connection is set,
                // the connection lock. The extra unlock covers a connection lock taken before
                // ctx.Connection was recorded.
                Helper__EndExec(ref ctx);
                if (ctx.ConnectionLocked)
                    cn.ComponentLife__UnLock();
                throw;
            }

            return ctx;
        }

        private static void Helper__EndExec(ref tagExecCtx ctx)
        {
            // Locks are given back in the reverse order from how they were taken: the command
            // object first, then the connection.
            if (ctx.ResourceLocked)
            {
                ctx.ResourceLocked = false;
                ctx.Resource.ComponentLife__UnLock();
            }

            if (ctx.ConnectionLocked && ctx.Connection != null)
            {
                ctx.ConnectionLocked = false;
                ctx.Connection.ComponentLife__UnLock();
            }
        }

        private void Helper__ReleaseResource()
        {
            // The exchange is atomic, so Cancel, which reads m_Resource without m_Guard, sees
            // either the old object or null.
            Core_CommandResource resource = Interlocked.Exchange(ref m_Resource, null);
            m_Resource_CommandText = null;
            m_Resource_CommandTimeout = -1;
            DisposeUtils.Exec(resource);
        }

        /// <summary>
        /// The text for the provider: a stored procedure is called with the ODBC call escape and
        /// one marker per parameter (the return value first); a table is read whole.
        /// </summary>
        private string Helper__BuildProviderCommandText()
        {
            switch (m_CommandType)
            {
                case CommandType.StoredProcedure:
                {
                    // With parameters [ReturnValue, Input, Output] and text "proc", this builds "{
                    // ? = call proc(?, ?) }"; with no parameters it builds "{ call proc }".
                    StringBuilder sb = new StringBuilder("{ ");
                    int markers = 0;
                    foreach (OleDbParameter p in m_Params)
                    {
                        // The break means a single "? = " is written, however many ReturnValue
                        // parameters there are.
                        if (p.Direction == ParameterDirection.ReturnValue)
                        {
                            sb.Append("? = ");
                            break;
                        }
                    }
                    sb.Append("call ").Append(m_CommandText);
                    // Each non-return parameter gets one marker in list order; the first opens the
                    // parenthesis.
                    foreach (OleDbParameter p in m_Params)
                    {
                        if (p.Direction == ParameterDirection.ReturnValue)
                            continue;
                        sb.Append(markers == 0 ? "(?" : ", ?");
                        ++markers;
                    }
                    if (markers != 0)
                        sb.Append(")");
                    sb.Append(" }");
                    return sb.ToString();
                }

                case CommandType.TableDirect:
                    // For example, "Orders" becomes "SELECT * FROM Orders"; the text is used as it
                    // stands.
                    return "SELECT * FROM " + m_CommandText;
            }

            return m_CommandText;
        }

        private void Helper__SendCommandText(t_com_call_ctx_std call_ctx, tagExecCtx ctx)
        {
            string text = Helper__BuildProviderCommandText();

            // The text is compared with what the command object already holds, so it is sent again
            // only when it changes.
            if (!string.Equals(text, m_Resource_CommandText, StringComparison.Ordinal))
            {
                // The cache is cleared before the call, so if setting the text fails, the next
                // call sends it again.
                m_Resource_CommandText = null;

                ctx.Resource.Dangerous__Call_SetCommandText(call_ctx, DBGuid.DBGUID_DEFAULT, text);

                OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ctx.Connection, c_ErrSrcID,
                    ErrMessageID.cmd_err__set_command_text__by_reason_2, text);

                m_Resource_CommandText = text;
            }

            if (m_CommandTimeout != m_Resource_CommandTimeout)
            {
                // optional: a provider without the property runs without a timeout
                using (TDBPropertySet_Buffer2 propSet = TDBPropertySet_Buffer2.Create(call_ctx,
                    new TDBProperty(Core_OleDbPropID.Rowset.CommandTimeout, DBPROPOPTIONS.OPTIONAL, m_CommandTimeout)))
                {
                    // DangerousAddRef keeps the property buffer's handle alive while its raw
                    // pointer is in use, and the finally releases that reference.
                    bool propSet_needs_release = false;
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        propSet.DangerousAddRef(ref propSet_needs_release);
                        ctx.Resource.Dangerous__Call_SetProperties(call_ctx, propSet.PropSetCount, propSet.DangerousGetHandle());
                    }
                    finally
                    {
                        if (propSet_needs_release)
                            propSet.DangerousRelease();
                    }
                }

                // DB_E_ERRORSOCCURRED, the result when the optional property is refused, is
                // accepted; any other failure raises.
                if (call_ctx.ResultErrorCode.failed() && call_ctx.ResultErrorCode != HResultCode.DB_E_ERRORSOCCURRED)
                {
                    OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ctx.Connection, c_ErrSrcID,
                        ErrMessageID.cmd_err__set_command_props__by_reason_1);
                }

                // Recorded even when the property was refused, so the timeout is not tried again
                // until it changes.
                m_Resource_CommandTimeout = m_CommandTimeout;
            }
        }

        /// <summary>
        /// Sends the text and the parameters, executes and reads the output parameters. The
        /// returned object (of iid) belongs to the caller.
        /// </summary>
        private t_com_ptr Helper__Execute(ref tagExecCtx ctx, Guid iid, out IntPtr rowsAffected)
        {
            // These values stay as they are if the call does not set them.
            rowsAffected = DBConst.CountUnavailable;
            t_com_ptr spUnkResult = null;

            using (t_com_call_ctx_std call_ctx = ctx.Resource.Dangerous__CreateComCallCtx())
            {
                Helper__SendCommandText(call_ctx, ctx);

                ctx.Resource.Dangerous__SetParameterInfo(call_ctx, ctx.Connection, m_Params);

                Core_Bindings2 bindings = ctx.Resource.Dangerous__CreateParameterBindings(call_ctx, ctx.Connection, m_Params);

                Core_BindingDataBuffer buffer = null;
                bool dataWritten = false;
                try
                {
                    if (bindings != null)
                    {
                        buffer = bindings.CreateDataBuffer();
                        // The buffer is zeroed before any value is written into it.
                        buffer.ZeroMemory();

                        // Set before the loop, so a failure partway through still releases
                        // whatever binding data has been written.
                        dataWritten = true;
                        BindService_ParamIn.tagGetDataCtx getCtx = new BindService_ParamIn.tagGetDataCtx(ctx.ComApiProvider);
                        for (int i = 0, n = bindings.Count; i != n; ++i)
                        {
                            Core_Binding binding = bindings[i];
                            // Only bindings whose ParamIO is exactly INPUT get data written here.
                            if (binding.ParamIO != DBPARAMIO.INPUT)
                                continue;

                            // Binding ordinals start at 1; for example, ordinal 1 reads
                            // m_Params[0].
                            OleDbParameter p = m_Params[(int)UIntPtrUtils.ToNumeric(binding.iOrdinal) - 1];
                            p.BuildInputData(ref getCtx, binding, buffer.Dangerous__GetPtrToData(), buffer.Dangerous__GetPtrToRefData());
                        }
                    }

                    ctx.Resource.Dangerous__Call_Execute(call_ctx, iid, bindings, buffer, out rowsAffected, out spUnkResult);

                    // a provider without multiple results gives the single result as a rowset
                    if (call_ctx.ResultErrorCode == HResultCode.E_NOINTERFACE && iid == StdOleDbIID.IID_IMultipleResults)
                    {
                        DisposeUtils.Exec(spUnkResult);
                        ctx.Resource.Dangerous__Call_Execute(call_ctx, StdOleDbIID.IID_IRowset, bindings, buffer, out rowsAffected, out spUnkResult);
                    }

                    // The errors are returned rather than thrown, so the parameter statuses and
                    // outputs can be read before anything is raised.
                    OleDbException errors = OleDbConnection.Dangerous__ProcessResult(call_ctx, ctx.Connection, c_ErrSrcID,
                        ErrMessageID.cmd_err__command_execute__by_reason_1);

                    if (bindings != null)
                        Helper__ReadParameterData(ref ctx, bindings, buffer, call_ctx.ResultErrorCode.failed(), ref errors);

                    if (errors != null)
                    {
                        // The result object is disposed before the errors are raised, so it is not
                        // left behind.
                        DisposeUtils.Exec(ref spUnkResult);
                        errors.raise();
                    }
                }
                finally
                {
                    if (dataWritten)
                    {
                        // Releases whatever each binding's data holds in the buffer, and only
                        // after the provider has read the values and the outputs have been taken.
                        IntPtr pData = buffer.Dangerous__GetPtrToData();
                        for (int i = 0, n = bindings.Count; i != n; ++i)
                            bindings[i].Core__ReleaseBindData(ctx.ComApiProvider, pData);
                    }

                    DisposeUtils.Exec(buffer);
                }
            }

            return spUnkResult;
        }

        /// <summary>
        /// The status of each input value and, after a successful execution, the output values.
        /// </summary>
        private void Helper__ReadParameterData(ref tagExecCtx ctx, Core_Bindings2 bindings, Core_BindingDataBuffer buffer, bool failed, ref OleDbException errors)
        {
            IntPtr pData = buffer.Dangerous__GetPtrToData();
            BindService_ParamOut.tagSetDataCtx setCtx = new BindService_ParamOut.tagSetDataCtx(ctx.Connection, ctx.Transaction, ctx.CoreConnection, ctx.ComApiProvider);

            for (int i = 0, n = bindings.Count; i != n; ++i)
            {
                Core_Binding binding = bindings[i];
                OleDbParameter p = m_Params[(int)UIntPtrUtils.ToNumeric(binding.iOrdinal) - 1];
                // The status is read for every binding; what is done with it depends on the
                // direction and on whether the execution failed.
                DBSTATUS status = DBMarshal.Read__DBSTATUS(pData, binding.obStatus);

                if (binding.ParamIO == DBPARAMIO.INPUT)
                {
                    // An input binding only gets its status back.
                    p.SetInputDataStatus(status);
                }
                else if (failed)
                {
                    // After a failed execution, output values are not read; each output parameter
                    // gets only its status.
                    p.SetOutputDataStatus(status, true);
                }
                else
                {
                    // After a successful execution, the output value is copied into the parameter;
                    // conversion problems are added to errors instead of being thrown.
                    p.SetOutputData(ref setCtx, binding, pData, ref errors);
                }
            }
        }

        private Core_SingleResult Helper__BuildResultList(ref tagExecCtx ctx, t_com_ptr spUnkResult, IntPtr rowsAffected)
        {
            if (spUnkResult == null || spUnkResult.IsInvalid)
            {
                // no result object: a result with only the count of changed rows
                Core_SingleResult empty = new Core_SingleResult(new t_com_ptr());
                empty.m_RowsAffected = rowsAffected;
                return empty;
            }

            HResultCode hrqi;
            using (IMultipleResults spMR = IMultipleResults.FromComponent(spUnkResult, out hrqi))
            {
                // A result object without IMultipleResults, such as the rowset from the fallback
                // execute, becomes the whole list.
                if (hrqi.failed() || spMR.IsInvalid)
                {
                    Core_SingleResult single = new Core_SingleResult(spUnkResult);
                    single.m_RowsAffected = rowsAffected;
                    return single;
                }

                Core_SingleResult head = null;
                Core_SingleResult tail = null;
                try
                {
                    // resultNumber counts from 1 and names the failing statement in its error.
                    for (ulong resultNumber = 1; ; ++resultNumber)
                    {
                        using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(ctx.ComApiProvider))
                        {
                            IntPtr resultRows;
                            t_com_ptr spResult;
                            HResultCode hr = spMR.GetResult(call_ctx, out resultRows, out spResult);

                            Core_SingleResult item;
                            using (spResult)
                            {
                                // DB_S_NORESULT ends the list, and the using still disposes the
                                // empty spResult.
                                if (hr == HResultCode.DB_S_NORESULT)
                                    break;

                                item = new Core_SingleResult(spResult);
                            }

                            item.m_ResultCode = hr;
                            item.m_RowsAffected = resultRows;

                            // A failed result keeps its error in m_Exc rather than throwing, so
                            // the results before it can still be read.
                            if (hr.failed())
                            {
                                item.m_Exc = OleDbConnection.Dangerous__ProcessResult(call_ctx, ctx.Connection, c_ErrSrcID,
                                    ErrMessageID.cmd_err__stmt_exec__by_reason_2, resultNumber);
                            }

                            if (head == null)
                                head = item;
                            else
                                tail.m_Next = item;
                            tail = item;

                            // the results after a failed one are not read
                            if (hr.failed())
                                break;
                        }
                    }
                }
                catch
                {
                    // If reading a later result throws, every result already chained is disposed
                    // before the error goes on.
                    Core_SingleResult.DisposeList(head);
                    throw;
                }

                return head;
            }
        }

        private OleDbDataReader Helper__ExecuteSchemaOnly(ref tagExecCtx ctx, CommandBehavior behavior)
        {
            Core_ColumnInfoContainer columns;

            using (t_com_call_ctx_std call_ctx = ctx.Resource.Dangerous__CreateComCallCtx())
            {
                // The schema path sends the text and the parameter descriptions just as an
                // execution does, but never executes.
                Helper__SendCommandText(call_ctx, ctx);
                ctx.Resource.Dangerous__SetParameterInfo(call_ctx, ctx.Connection, m_Params);

                // the columns are known once the command is prepared
                ctx.Resource.Dangerous__Call_Prepare(call_ctx, 0u);
                OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ctx.Connection, c_ErrSrcID,
                    ErrMessageID.cmd_err__command_prepare__by_reason_1);

                // The column metadata is read while the call context is still open, and it is the
                // only data the returned reader holds.
                columns = ctx.Resource.Dangerous__GetColumnsMetaData(call_ctx, ctx.Connection);
            }

            return OleDbDataReader.Create(ctx.Connection, ctx.CoreConnection, ctx.ComApiProvider,
                new Core_DataReader__SchemaOnly(columns), behavior);
        }

        private static int Helper__RowsAffectedToInt(IntPtr rowsAffected)
        {
            long rows = rowsAffected.ToInt64();
            // Any negative count, including the unavailable marker, becomes -1.
            if (rows < 0)
                return -1;

            // For example, a count of 3000000000 does not fit in an int, so it raises instead of
            // wrapping around.
            if (rows > int.MaxValue)
            {
                OleDbException exc = new OleDbException(HResultCode.E_FAIL, c_ErrSrcID, ErrMessageID.cmd_err__cant_convert_row_affected_number_to_int_1);
                exc.push(rows).raise();
            }

            return (int)rows;
        }
        #endregion
    }
}
