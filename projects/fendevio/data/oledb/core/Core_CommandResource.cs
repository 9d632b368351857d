/*
 * Wraps one OLE DB command object, created from the session behind either an opened connection or
 * a transaction, together with the command interfaces queried from it. Creation goes through a
 * static Create, then Create_Finish, which runs the constructor and FinalConstructor and registers
 * the object with the connection. Callers then set properties and text, describe parameters with
 * Dangerous__SetParameterInfo, build an accessor with Dangerous__CreateParameterBindings, and pass
 * those bindings plus a data buffer to Dangerous__Call_Execute. Parameter type info is cached so
 * the provider is told again only when the parameter shape changes, and an accessor is reused when
 * a new binding layout equals the old one. Dispose and Resource__Deactivate go through
 * m_ComponentLifeManager; ComponentLife__Terminator detaches every interface and the bindings
 * before releasing them.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Threading;
using System.Transactions;

using fendevio.lib.oledb;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core
{
/// <summary>
/// Implements the resource-controller interface so the owning connection can query and deactivate
/// it, and the life-terminator interface so m_ComponentLifeManager can raise disposed errors and
/// run the teardown.
/// </summary>
internal sealed class Core_CommandResource : System.IDisposable,
    Core_IResourceController,
    Structure_IComponentLifeTerminator
{
    /// <summary>
    /// Passed to the bug-check report raised for an unknown binding direction, so the report names
    /// the failing method.
    /// </summary>
    private const string c_method_name__Helper__SaveParameterBindingStatus = "Helper__SaveParameterBindingStatus";

    // Управление жизненным циклом
    private Structure_ComponentLifeManager m_ComponentLifeManager;

    // одно состояние с соединением
    private Core_MTGuard m_DataSourceStateGuard;

    /// <summary>
    /// Owning connection; set to null on termination, which makes Dangerous__IsValid return false
    /// from then on.
    /// </summary>
    private Core_Connection__Opened m_CoreConnection;
    private IComApiProvider m_ComApiProvider;

    /// <summary>
    /// Null when the command was created straight from the connection; otherwise it is the
    /// transaction whose session produced the command.
    /// </summary>
    private OleDbTransaction m_Transaction;

    /// <summary>
    /// IUnknown of the provider command; every interface field below is queried from it in
    /// FinalConstructor.
    /// </summary>
    private t_com_ptr m_spUnkCommand;
    private ICommandText m_spICommandText;
    private ICommandProperties m_spICommandProperties;
    /// <summary>
    /// Null when the provider answered E_NOINTERFACE; Dangerous__Call_Prepare checks for this
    /// before use.
    /// </summary>
    private ICommandPrepare m_spICommandPrepare;
    /// <summary>
    /// Null when unsupported; the parameter-info methods return early or throw on null.
    /// </summary>
    private ICommandWithParameters m_spICommandWithParameters;
    /// <summary>
    /// Null when unsupported; Dangerous__CreateParameterBindings needs it to build a parameter
    /// accessor.
    /// </summary>
    private IAccessor m_spIAccessor;

    // specify parameters types
    private List<TDBParamBindInfo> m_ParamBindInfos;
    /// <summary>
    /// True when the provider's parameter info may differ from m_ParamBindInfos, so the next
    /// Dangerous__SetParameterInfo must clear and resend it rather than return early.
    /// </summary>
    private bool m_ParamBindInfos__NeedRebuild;

    // Биндинг параметров команды
    private Core_Bindings2 m_ParamBindings;

/// <summary>Конструктор</summary>
    private Core_CommandResource(Core_Connection__Opened CoreConnection, OleDbTransaction Transaction)
    {
        // Kept so the command shares the connection's state guard; the terminator clears it.
        m_DataSourceStateGuard = CoreConnection.Dangerous__GetGuard();

        m_ComApiProvider = CoreConnection.Dangerous__GetComApiProvider();
        m_CoreConnection = CoreConnection;
        // May be null; Dangerous__IsValid compares it with the caller's transaction, so a null
        // here only matches a null argument.
        m_Transaction = Transaction;
    }
    /// <summary>
    /// The command object must be created first because each query step reads m_spUnkCommand.
    /// ICommandText and ICommandProperties are required and throw if missing; the last three are
    /// optional and their bool results are not used here.
    /// </summary>
    private void FinalConstructor(IDBCreateCommand pIDBCreateCommand)
    {
        FinalConstructor__Create_Command(pIDBCreateCommand);

        FinalConstructor__Query_CommandText();
        FinalConstructor__Query_CommandProperties();
        FinalConstructor__Query_CommandPrepare();
        FinalConstructor__Query_CommandWithParameters();
        FinalConstructor__Query_Accessor();
    }
    private void FinalConstructor__Create_Command(IDBCreateCommand pIDBCreateCommand)
    {
        using (var call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
        {
            // The call context records the HRESULT; a failure is raised with the provider's error
            // info attached.
            m_spUnkCommand = pIDBCreateCommand.CreateCommand(call_ctx);

            if (call_ctx.ResultErrorCode.failed())
            {
                var exc = new OleDbException(call_ctx);
                exc.add_error(call_ctx.ResultErrorCode, ErrSourceID.OleDbCommand, ErrMessageID.cmd_err__cant_create_oledb_command_object_0);
                exc.raise();
            }

            // A success code with an invalid pointer is still treated as failure, reported as
            // E_FAIL with the original result code pushed as detail.
            if (m_spUnkCommand.IsInvalid)
            {
                var exc = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbCommand, ErrMessageID.cmd_err__cant_create_oledb_command_object__got_null_ptr_1);
                exc.push(call_ctx.ResultErrorCode).raise();
            }
        }
    }
    private void FinalConstructor__Query_CommandText()
    {
        HResultCode xResult;
        
        // Required interface: any failed HRESULT or a null pointer throws, which makes
        // Create_Finish dispose the half-built object.
        m_spICommandText = ICommandText.FromComponent(this.m_spUnkCommand, out xResult);
        if (xResult.failed())
        {
            ThrowError.CantQueryInterface(ErrSourceID.OleDbCommand, "ICommandText", xResult);
        }

        if (m_spICommandText.IsInvalid)
        {
            ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbCommand, "ICommandText", xResult);
        }
    }
    private void FinalConstructor__Query_CommandProperties()
    {
        HResultCode xResult;

        // Also required; property get and set calls use it without a null check.
        m_spICommandProperties = ICommandProperties.FromComponent(this.m_spUnkCommand, out xResult);
        if (xResult.failed())
        {
            ThrowError.CantQueryInterface(ErrSourceID.OleDbCommand, "ICommandProperties", xResult);
        }

        if (m_spICommandProperties.IsInvalid)
        {
            ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbCommand, "ICommandProperties", xResult);
        }
    }
    private bool FinalConstructor__Query_CommandPrepare()
    {
        HResultCode xResult;

        m_spICommandPrepare = ICommandPrepare.FromComponent(this.m_spUnkCommand, out xResult);
        // E_NOINTERFACE means the provider lacks prepare support, not an error: the returned
        // wrapper is disposed, the field is set to null and false is returned. Any other failure
        // throws.
        if (xResult == HResultCode.E_NOINTERFACE)
        {
            DisposeUtils.Exec(m_spICommandPrepare);
            m_spICommandPrepare = null;
            return false;
        }
        if (xResult.failed())
        {
            ThrowError.CantQueryInterface(ErrSourceID.OleDbCommand, "ICommandPrepare", xResult);
        }

        if (m_spICommandPrepare.IsInvalid)
        {
            ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbCommand, "ICommandPrepare", xResult);
        }

        return true;
    }
    private bool FinalConstructor__Query_CommandWithParameters()
    {
        HResultCode xResult;

        m_spICommandWithParameters = ICommandWithParameters.FromComponent(this.m_spUnkCommand, out xResult);
        // Same optional pattern as ICommandPrepare; a null field later makes
        // Dangerous__GetParameterInfo return null and Dangerous__SetParameterInfo throw for a
        // non-empty list.
        if (xResult == HResultCode.E_NOINTERFACE)
        {
            DisposeUtils.Exec(m_spICommandWithParameters);
            m_spICommandWithParameters = null;
            return false;
        }
        if (xResult.failed())
        {
            ThrowError.CantQueryInterface(ErrSourceID.OleDbCommand, "ICommandWithParameters", xResult);
        }
        
        if (m_spICommandWithParameters.IsInvalid)
        {
            ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbCommand, "ICommandWithParameters", xResult);
        }

        return true;
    }
    private bool FinalConstructor__Query_Accessor()
    {
        HResultCode xResult;

        m_spIAccessor = IAccessor.FromComponent(this.m_spUnkCommand, out xResult);
        // Same optional pattern; without IAccessor no parameter accessor can be created, so only
        // parameterless execution is possible.
        if (xResult == HResultCode.E_NOINTERFACE)
        {
            DisposeUtils.Exec(m_spIAccessor);
            m_spIAccessor = null;
            return false;
        }
        if (xResult.failed())
        {
            ThrowError.CantQueryInterface(ErrSourceID.OleDbCommand, "IAccessor", xResult);
        }

        if (this.m_spIAccessor.IsInvalid)
        {
            ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbCommand, "IAccessor", xResult);
        }

        return true;
    }

    /// <summary> Создать component ICommand внутри соединения 
    /// </summary>
    public static Core_CommandResource Create(Core_Connection__Opened CoreConnection)
    {
        // A connection whose provider has no IDBCreateCommand cannot host commands, so this
        // reports not-supported instead of a query failure.
        IDBCreateCommand pIDBCreateCommand = CoreConnection.Dangerous__GetIDBCreateCommand__optional();
        if (pIDBCreateCommand == null)
        {
            ThrowSysError.not_supported(new Core_ExceptionRecord(HResultCode.DB_E_NOTSUPPORTED, ErrSourceID.OleDbCommand, ErrMessageID.common_err__provider_does_not_support_cmds_0));
        }
        return Create_Finish(CoreConnection,
            null,
            pIDBCreateCommand
            );
    }

    /// <summary> Создать component ICommand внутри транзакции 
    /// </summary>
    public static Core_CommandResource Create(OleDbTransaction Transaction)
    {
        HResultCode hr;
        // The queried interface is released when the using block ends, after Create_Finish has
        // created the command through it.
        using (var pIDBCreateCommand = IDBCreateCommand.FromComponent(Transaction.Dangerous__GetSessionPtr(), out hr))
        {
            // E_NOINTERFACE is reported as not-supported, like the connection overload; other
            // failures and a null pointer report a query error.
            if (hr == HResultCode.E_NOINTERFACE)
            {
                ThrowSysError.not_supported(new Core_ExceptionRecord(HResultCode.DB_E_NOTSUPPORTED, ErrSourceID.OleDbCommand, ErrMessageID.common_err__provider_does_not_support_cmds_0));
            }

            if (hr.failed())
            {
                ThrowError.CantQueryInterface(ErrSourceID.OleDbCommand, "IDBCreateCommand", hr);
            }

            if (pIDBCreateCommand.IsInvalid)
            {
                ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbCommand, "IDBCreateCommand", hr);
            }

            return Create_Finish(Transaction.Dangerous__GetParentCoreConnection(),
                Transaction,
                pIDBCreateCommand
                );
        }
    }
    private static Core_CommandResource Create_Finish(Core_Connection__Opened CoreConnection, OleDbTransaction Transaction, IDBCreateCommand pIDBCreateCommand)
    {
        Core_CommandResource cmd = null;
        // The creation steps run in a try whose catch disposes the partial object, so a failure in
        // any FinalConstructor step or in registration does not leave COM pointers behind.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            cmd = new Core_CommandResource(CoreConnection, Transaction);
            cmd.FinalConstructor(pIDBCreateCommand);
            // Registered only after all interfaces were obtained, so the connection never tracks a
            // half-built command.
            CoreConnection.Dangerous__AddResource(cmd);
        }
        catch
        {
            // Disposes whatever was acquired, including a command already registered if a later
            // step failed, then rethrows the original exception.
            DisposeUtils.Exec(cmd);
            throw;
        }
        return cmd;
    }

    /// <summary> Проверить состояние команды внутри соединения 
    /// </summary>
    public bool Dangerous__IsValid(Core_Connection__Opened CoreConnection, OleDbTransaction Transaction)
    {
        // A terminated command has a null connection and is never valid; otherwise both the
        // connection and the transaction (null for none) must match what the command was created
        // with.
        if (null == this.m_CoreConnection) { return false; }

        if (this.m_CoreConnection != CoreConnection)
        {
            return false;
        }

        if (this.m_Transaction != Transaction)
        {
            return false;
        }

        return true;
    }

    /// <summary> Получить родительский коннект 
    /// </summary>
    public Core_Connection__Opened Dangerous__GetCoreConnection()
    {
        return m_CoreConnection;
    }

    /// <summary> Получить поставщика vt-таблицы для вызова COM-методов
    /// </summary>
    public IComApiProvider Dangerous__GetComApiProvider()
    {
        return this.m_ComApiProvider;
    }

    /// <summary>Создать контекст вызова COM-метода из провайдера команды</summary>
    public t_com_call_ctx_std Dangerous__CreateComCallCtx()
    {
        // Each call gets a fresh context bound to this command's COM API provider; the caller owns
        // and disposes it.
        return new t_com_call_ctx_std(this.m_ComApiProvider);
    }

// -------------------------------- Command COM methods
    public TDBPropertySet_Buffer Dangerous__Call_GetProperties(t_com_call_ctx_std call_ctx, TDBPropIDSet_Buffer propIDs_Buffer)
    {
        // Asks ICommandProperties for the property IDs in the buffer and wraps the returned
        // property sets.
        return TDBPropertySet_Buffer.Create(call_ctx, this.m_spICommandProperties, propIDs_Buffer);
    }
    public void Dangerous__Call_SetProperties(t_com_call_ctx_std call_ctx, uint cPropertySets, IntPtr rgPropertySets)
    {
        this.m_spICommandProperties.SetProperties(call_ctx, cPropertySets, rgPropertySets);
    }

    public void Dangerous__Call_SetCommandText(t_com_call_ctx_std call_ctx, Guid guidDialect, string commandText)
    {
        // New text may have different parameters, so the cached parameter info is dropped first;
        // the next Dangerous__SetParameterInfo then resends it to the provider.
        this.Helper__ResetParameterInfoCopy();
        this.m_spICommandText.SetCommandText(call_ctx, guidDialect, commandText);
    }

    public void Dangerous__Call_Prepare(t_com_call_ctx_std call_ctx, uint cExpectedRuns)
    {
        // Prepare support is optional; calling it on a provider without ICommandPrepare is an
        // invalid operation.
        if (this.m_spICommandPrepare == null)
        {
            ThrowSysError.invalid_operation(ErrSourceID.OleDbCommand, ErrMessageID.cmd_err__provider_not_support_cmd_prepare_0);
        }

        // Preparing can change the parameter info the provider holds, so the cache is invalidated
        // as with new command text.
        this.Helper__ResetParameterInfoCopy();
        this.m_spICommandPrepare.Prepare(call_ctx, cExpectedRuns);
    }

    public void Dangerous__Call_Cancel(t_com_call_ctx_std call_ctx)
    {
        // Cancel is reached through ICommandText, which is always present on a live command.
        this.m_spICommandText.Cancel(call_ctx);
    }

    public void Dangerous__Call_Execute(t_com_call_ctx_std call_ctx, Guid iid, Core_Bindings2 Bindings, Core_BindingDataBuffer DataBuffer, out IntPtr outRowsAffected, out t_com_ptr outUnkResult)
    {
        // With no bindings the command runs without parameter data. When Bindings is given,
        // DataBuffer must be given too, since both are used together below.
        if (Bindings == null)
        {
            this.m_spICommandText.Execute(call_ctx, iid, out outRowsAffected, out outUnkResult);
        }
        else
        {
            bool bindingSuccess = false;
            bool dataBufferSuccess = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Both handles are AddRef'd so neither the accessor nor the buffer memory can be
                // released during the native call. The finally releases only the handles whose
                // AddRef actually succeeded, in reverse order.
                Bindings.DangerousAddRef(ref bindingSuccess);
                DataBuffer.DangerousAddRef(ref dataBufferSuccess);

                // One parameter set (UIntPtr 1) is passed: the accessor handle describes the
                // layout and the buffer pointer holds the values for that single set.
                this.m_spICommandText.Execute(call_ctx, iid,
                    Bindings.Dangerous_GetAccessorHandle(),
                    new UIntPtr(1),
                    DataBuffer.Dangerous__GetPtrToData(),
                    out outRowsAffected,
                    out outUnkResult);
            }
            finally
            {
                if (dataBufferSuccess)
                {
                    DataBuffer.DangerousRelease();
                }

                if (bindingSuccess)
                {
                    Bindings.DangerousRelease();
                }
            }
        }
    }

    /// <summary>
    /// Same as the overload above but without the rows-affected output.
    /// </summary>
    public void Dangerous__Call_Execute(t_com_call_ctx_std call_ctx, Guid iid, Core_Bindings2 Bindings, Core_BindingDataBuffer DataBuffer, out t_com_ptr outUnkResult)
    {
        if (Bindings == null)
        {
            this.m_spICommandText.Execute(call_ctx, iid, out outUnkResult);
        }
        else
        {
            bool bindingSuccess = false;
            bool dataBufferSuccess = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Bindings.DangerousAddRef(ref bindingSuccess);
                DataBuffer.DangerousAddRef(ref dataBufferSuccess);

                this.m_spICommandText.Execute(call_ctx, iid,
                    Bindings.Dangerous_GetAccessorHandle(),
                    new UIntPtr(1),
                    DataBuffer.Dangerous__GetPtrToData(),
                    out outUnkResult);
            }
            finally
            {
                if (dataBufferSuccess)
                {
                    DataBuffer.DangerousRelease();
                }

                if (bindingSuccess)
                {
                    Bindings.DangerousRelease();
                }
            }
        }
    }

    // ------------------------------------ command with parameters
    //
    public void Dangerous__SetParameterInfo(t_com_call_ctx_std call_ctx, OleDbConnection Connection, List<OleDbParameter> ParamList)
    {
        // An empty or null list means clear parameters. If the provider lacks
        // ICommandWithParameters there is nothing to clear; otherwise the provider is cleared only
        // when a cache exists or a rebuild is pending.
        if ((ParamList == null) || (ParamList.Count == 0)) // clear parameters?
        {
            if (m_spICommandWithParameters == null) { return; }

            if (this.m_ParamBindInfos != null) { this.m_ParamBindInfos__NeedRebuild = true; }
            if (this.m_ParamBindInfos__NeedRebuild)
            {
                // Zero count with null arrays removes any parameter info previously set on the
                // provider; the result is checked and thrown before the cache is dropped.
                m_spICommandWithParameters.SetParameterInfo(call_ctx, UIntPtr.Zero, IntPtr.Zero, IntPtr.Zero);

                OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, Connection, ErrSourceID.OleDbCommand,
                        ErrMessageID.cmd_err__clear_params_in_oledb_cmd__by_reason_1);

                Interlocked.Exchange(ref m_ParamBindInfos, null);
                this.m_ParamBindInfos__NeedRebuild = false;
            }

            return;
        }

        // build binding parameter info
        if (m_spICommandWithParameters == null)
        {
            // A non-empty parameter list on a provider without ICommandWithParameters cannot be
            // described, so this is an invalid operation.
            ThrowSysError.invalid_operation(ErrSourceID.OleDbCommand, ErrMessageID.cmd_err__provider_not_support_cmd_with_params_0);
        }


        // --------------------------------------- correct parameters if need
        List<TDBParamBindInfo> list = this.m_ParamBindInfos;
        // No cache yet: a rebuild is forced and a new list is filled below. A pending rebuild with
        // an existing list clears it, so list_count becomes 0 and every entry is appended.
        if (list == null)
        {
            this.m_ParamBindInfos__NeedRebuild = true;
            list = new List<TDBParamBindInfo>(ParamList.Count);
        }
        else if (this.m_ParamBindInfos__NeedRebuild)
        {
            list.Clear();
        }

        int list_count = list.Count;
        int pars__count = ParamList.Count;
        int parameterIndex = 0;

        // correct count of parameters
        for (; (parameterIndex < pars__count) && (parameterIndex < list_count); parameterIndex++)
        {
            TDBParamBindInfo bindinfo = Helper__BuildParamBindInfo(ParamList[parameterIndex], parameterIndex);

            // Once a mismatch sets the flag, the remaining entries are overwritten without
            // comparing, since everything will be resent anyway.
            if (this.m_ParamBindInfos__NeedRebuild)
            {
                list[parameterIndex] = bindinfo;
                continue;
            }

            TDBParamBindInfo bindinfo_x = list[parameterIndex];
            if (!bindinfo_x.IsEqual(bindinfo))
            {
                this.m_ParamBindInfos__NeedRebuild = true;
                list[parameterIndex] = bindinfo;
            }
        }

        // More parameters than cached entries, so the extra ones are appended. Example: cache 2,
        // parameters 3, so index 2 is built and added.
        if (parameterIndex < pars__count)
        {
            this.m_ParamBindInfos__NeedRebuild = true;
            for (; parameterIndex < pars__count; parameterIndex++)
            {
                TDBParamBindInfo bindinfo = Helper__BuildParamBindInfo(ParamList[parameterIndex], parameterIndex);
                list.Add(bindinfo);
            }
        }
        else if (parameterIndex < list_count)
        {
            this.m_ParamBindInfos__NeedRebuild = true;
            list.RemoveRange(parameterIndex, (list_count - parameterIndex));
        }

        // Reaching past here means the shape changed: provider info is first cleared, then set
        // from the list.
        if (!this.m_ParamBindInfos__NeedRebuild) { return; }


        // we not need call SetParameterInfo every time
        m_spICommandWithParameters.SetParameterInfo(call_ctx, UIntPtr.Zero, IntPtr.Zero, IntPtr.Zero);

        OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, Connection, ErrSourceID.OleDbCommand,
                ErrMessageID.cmd_err__clear_params_in_oledb_cmd__by_reason_1);

        // The buffer lays out the list as an ordinal array and a bind-info array for one
        // SetParameterInfo call and is disposed right after.
        using (TDBParamBindInfo_Buffer b = TDBParamBindInfo_Buffer.Create(list))
        {
            m_spICommandWithParameters.SetParameterInfo(call_ctx, b.GetItemCount(), b.Dangerous__GetPtrToOrdinals(), b.Dangerous__GetPtrToItems());

            OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, Connection, ErrSourceID.OleDbCommand,
                    ErrMessageID.cmd_err__set_param_info_to_oledb_cmd__by_reason_1);
        }

        // The cache and flag are committed only after both provider calls succeeded. If either
        // throws, the flag stays true, so the next call rebuilds from scratch even though the
        // cached list was already edited in place.
        Interlocked.Exchange(ref m_ParamBindInfos, list);
        this.m_ParamBindInfos__NeedRebuild = false;
    }

    public Core_ColumnInfoContainer Dangerous__GetColumnsMetaData(t_com_call_ctx_std call_ctx, OleDbConnection Connection)
    {
        // Column info is read through ICommandText; no data reader is passed because none exists
        // yet.
        Core_ColumnInfoContainer colInfo = Core_ColumnInfoContainer.Create(call_ctx, m_spICommandText, 
            ErrSourceID.OleDbCommand, 
            Connection, 
            null  // DbDataReader
            );

        // If the data reader has been just prepared we want to get extended metadata like IsReadOnly, IsHidden, ...
        try
        {
            Core_DataReaderSchemaBuilder.Dangerous__LoadColumnAdditionalInfo(call_ctx, Connection, m_CoreConnection, m_spICommandText, colInfo);
        }
        catch (Exception exc)
        {
            // Any failure while loading extended column info is wrapped, with the original
            // exception kept inside, and raised as an OleDbException with its own message.
            OleDbException newExc = new OleDbException(exc);
            newExc.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbCommand, 
                ErrMessageID.data_reader__cant_get_ext_col_info_0);
            newExc.raise();
        }

        return colInfo;
    }

    /// <summary>
    /// Returns null, not an empty array, when the provider has no ICommandWithParameters.
    /// </summary>
    public TDBParamInfo[] Dangerous__GetParameterInfo(t_com_call_ctx_std call_ctx, OleDbConnection Connection)
    {
        if (m_spICommandWithParameters == null)
        {
            return null;
        }

        // Drops the cache and clears provider info before asking, so the result is not the info
        // this class set earlier; the flag makes the next Dangerous__SetParameterInfo resend its
        // list.
        this.m_ParamBindInfos__NeedRebuild = true;
        System.Threading.Interlocked.Exchange(ref this.m_ParamBindInfos, null);

        m_spICommandWithParameters.SetParameterInfo(call_ctx, UIntPtr.Zero, IntPtr.Zero, IntPtr.Zero);

        OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, Connection, ErrSourceID.OleDbCommand,
                ErrMessageID.cmd_err__clear_params_in_oledb_cmd__by_reason_1);


        TDBParamInfo[] paramInfos;
        using (TDBParamInfo_Buffer b = TDBParamInfo_Buffer.Create(call_ctx, m_spICommandWithParameters))
        {
            // TDBParamInfo_Buffer.Create makes the provider call through call_ctx, so its result
            // is checked right after creation and before the values are read.
            OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, Connection, ErrSourceID.OleDbCommand,
                    ErrMessageID.cmd_err__get_cmd_parameter_info__by_reason_1);

            paramInfos = b.GetValues();
        }

        return paramInfos;
    }

    /// <summary> Построить биндинг для параметров команды
    /// </summary>
    public Core_Bindings2 Dangerous__CreateParameterBindings(t_com_call_ctx_std call_ctx, OleDbConnection Connection, List<OleDbParameter> ParamList)
    {
        // No parameters: existing bindings are disposed and null is returned, which
        // Dangerous__Call_Execute treats as run without parameter data.
        if ((ParamList == null) || (ParamList.Count == 0))
        {
            if (this.m_spIAccessor == null)
            {
                return null;
            }
            else if (this.m_ParamBindings != null)
            {
                Helper__DisposeCurrentParamBindings();
            }

            return null;
        }

        if (this.m_spIAccessor == null)
        {
            // Parameters exist but the provider cannot create accessors, so they cannot be bound.
            ThrowSysError.invalid_operation(ErrSourceID.OleDbCommand, ErrMessageID.cmd_err__provider_not_support_cmd_accessors_0);
        }

        //
        Core_Bindings2 __new_ParamBindings = null;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Создаем DBBINDING для входящих параметров
            Int32 xBindCount = Helper__CalcBindCount(ParamList);
            // Capacity is the sum of GetBindingCount over all parameters; each parameter below
            // adds one binding for input and one for output as its direction flags say.
            __new_ParamBindings = Core_Bindings2.Create(m_ComApiProvider, m_spIAccessor, xBindCount);
            for (int i = 0, count = ParamList.Count; i != count; i++)
            {
                OleDbParameter outParam = ParamList[i];

                // получим входной биндинг
                if (outParam.IsInputParameter)
                {
                    Core_Binding __cb = null;
                    try
                    {
                        __cb = outParam.BuildInputBinding();
                    }
                    catch (Exception exc)
                    {
                        Core_ExceptionRecord err = new Core_ExceptionRecord(ErrorUtils.MapExceptionToHResultCode(exc),
                            ErrSourceID.OleDbCommand,
                            ErrMessageID.cmd_err__failed_to_create_param_in_bind_2);
                        err.push(i).push(outParam.ParameterName);
                        ThrowSysError.invalid_operation(err, exc);
                    }

                    // Ordinals are 1-based: the parameter at index 0 gets ordinal 1.
                    // Helper__SaveParameterBindingStatus subtracts 1 to map a binding back to its
                    // parameter.
                    __cb.iOrdinal = (UIntPtr)(ulong)(i + 1); // zero reserved by bookmark
                    __new_ParamBindings.Add(__cb);
                }

                // получим выходной биндинг
                if (outParam.IsOutputParameter)
                {
                    Core_Binding __cb = null;
                    try
                    {
                        __cb = outParam.BuildOutputBinding();
                    }
                    catch (Exception exc)
                    {
                        Core_ExceptionRecord err = new Core_ExceptionRecord(ErrorUtils.MapExceptionToHResultCode(exc),
                            ErrSourceID.OleDbCommand,
                            ErrMessageID.cmd_err__failed_to_create_param_out_bind_2);
                        err.push(i).push(outParam.ParameterName);
                        ThrowSysError.invalid_operation(err, exc);
                    }

                    // An input-output parameter gets two bindings with the same ordinal, one per
                    // direction.
                    __cb.iOrdinal = (UIntPtr)(ulong)(i + 1); // zero reserved by bookmark
                    __new_ParamBindings.Add(__cb);
                }
            }

            __new_ParamBindings.BuildOffsets();

            // dispose old
            if ((m_ParamBindings != null) && (!__new_ParamBindings.IsEqualBindings(m_ParamBindings)))
            {
                // The new layout differs, so the old bindings and their accessor are released;
                // m_ParamBindings becomes null and a new accessor is created below.
                Helper__DisposeCurrentParamBindings();
            }

            // Создаем binding accessor
            if (m_ParamBindings == null)
            {
                // The empty try with work in finally makes accessor creation a constrained region,
                // so it is not cut off halfway by an asynchronous exception.
                RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    // ------------------------------- CER
                    Helper__CreateParameterBindings__CER(call_ctx, Connection, ParamList, ref __new_ParamBindings);
                }
            }
            else
            {
                // The layout matches the current bindings, so the existing accessor handle is
                // moved into the new object instead of creating another one. The local is set to
                // null so the outer finally does not dispose the now-current bindings, and the old
                // object, whose handle was moved, is disposed.
                RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    // ---------------------------- CER
                    Core_Bindings2 x = Interlocked.Exchange(ref m_ParamBindings, null);

                    __new_ParamBindings.Dangerous_MoveAccessorHandle(x);

                    Interlocked.Exchange(ref m_ParamBindings, __new_ParamBindings);
                    __new_ParamBindings = null;

                    x.Dispose();
                }
            }
        }
        finally
        {
            // Reached with a non-null value only when something failed before the new bindings
            // were published, so their handles are released here.
            if (null != __new_ParamBindings) { __new_ParamBindings.Dispose(); } // releases handles

        }


        return m_ParamBindings;
    }

    /// <summary>
    /// Only acts when a cache exists; with no cache the next Dangerous__SetParameterInfo rebuilds
    /// anyway.
    /// </summary>
    private void Helper__ResetParameterInfoCopy()
    {
        if (this.m_ParamBindInfos == null)
        {
            return;
        }

        this.m_ParamBindInfos__NeedRebuild = true;
        Interlocked.Exchange(ref this.m_ParamBindInfos, null);
    }

    private void Helper__CreateParameterBindings__CER(t_com_call_ctx_std call_ctx, OleDbConnection Connection, List<OleDbParameter> Parameters, ref Core_Bindings2 Bindings)
    {
        // формируем параметры
        Bindings.Dangerous_CreateAccessor(call_ctx, DBACCESSORFLAGS.DBACCESSOR_PARAMETERDATA); // ------ Create Accessor!!!

        // The accessor result is turned into an exception object but not thrown yet, so bind
        // statuses can first be written to the parameters and merged into it.
        OleDbException xError = OleDbConnection.Dangerous__ProcessResult(call_ctx, Connection, ErrSourceID.OleDbCommand,
                ErrMessageID.cmd_err__create_params_accessor__by_reason_1);

        // Per-binding errors are built only for DB_E_ERRORSOCCURRED, the code for some bindings
        // being rejected; statuses are saved in every case.
        OleDbException xStatus = Helper__SaveParameterBindingStatus(Parameters, Bindings, 
            (call_ctx.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED));
        
        OleDbException.Append(ref xError, xStatus);
        if (xError != null) { xError.raise(); }

        // A success result without an accessor handle is still treated as failure, so
        // m_ParamBindings never holds bindings without an accessor.
        if (!Bindings.Dangerous_HasAccessorHandle())
        {
            OleDbException exc = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbCommand,
                                        ErrMessageID.cmd_err__provider_return_null_param_accessor_handle_0);
            exc.raise();
        }

        // command done, commit
        var newBindings = Interlocked.Exchange(ref Bindings, null);
        Interlocked.Exchange(ref m_ParamBindings, newBindings);
    }

    /// <summary> Save status after creating OLE parameter accessor 
    /// </summary>
    private static OleDbException Helper__SaveParameterBindingStatus(List<OleDbParameter> Parameters, Core_Bindings2 Bindings, bool generate_exc)
    {
        // reset status
        for (int i = 0, count = Parameters.Count; i != count; i++)
        {
            // Every parameter is reset to OK first, so a parameter with no binding in a given
            // direction shows OK for it.
            OleDbParameter par = Parameters[i];
            par.SetInputBindStatus(DBBINDSTATUS.OK);
            par.SetOutputBindStatus(DBBINDSTATUS.OK);
        }

        // save status
        OleDbException status_result = null;
        for (int i = 0, count = Bindings.Count; i != count; i++)
        {
            Core_Binding bind = Bindings[i];

            // ---- Get part by ordinal
            ulong ordinal = UIntPtrUtils.ToNumeric(bind.iOrdinal) - 1U;
            // Maps the 1-based ordinal back to a list index: ordinal 3 is Parameters[2]. This
            // needs the same list that was used to build the bindings.
            OleDbParameter par = Parameters[(int)ordinal];

            // ---- Save Status and Compose exceptions
            DBBINDSTATUS status = bind.Core__Status;

            // All rejected bindings are chained into one exception carrying the parameter name,
            // ordinal, direction, type, max length and status.
            if (generate_exc && (status != DBBINDSTATUS.OK))
            {
                OleDbException exc = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbCommand,
                                            ErrMessageID.cmd_err__cant_build_bind_to_param_6);
                exc.push(par.ParameterName).push(bind.iOrdinal).push(bind.ParamIO).push(bind.Type).push(bind.cbMaxLen).push(status);

                OleDbException.Append(ref status_result, exc);
            }

            if (bind.ParamIO == DBPARAMIO.INPUT)
            {
                par.SetInputBindStatus(status);
            }
            else if (bind.ParamIO == DBPARAMIO.OUTPUT)
            {
                par.SetOutputBindStatus(status);
            }
            else
            {
                // A binding is only ever INPUT or OUTPUT here; any other direction raises a bug
                // check.
                ThrowBugCheck.unk_param_bind_direction(ErrSourceID.Core_CommandResource, c_method_name__Helper__SaveParameterBindingStatus, "#001", par.ParameterName, bind.iOrdinal, bind.ParamIO);
            }
        }

        return status_result;
    }

    private static Int32 Helper__CalcBindCount(List<OleDbParameter> ParamList)
    {
        // Null counts as zero bindings; the only caller has already ruled out a null list.
        if (ParamList == null) return 0;

        int xBindCount = 0;
        for (int i = 0, count = ParamList.Count; i != count; i++)
        {
            xBindCount += ParamList[i].GetBindingCount();
        }

        return xBindCount;
    }

    private static TDBParamBindInfo Helper__BuildParamBindInfo(OleDbParameter Parameter, int ParameterIndex)
    {
        TDBParamBindInfo bindinfo = null;
        try
        {
            bindinfo = Parameter.BuildParamBindInfo();
        }
        catch (Exception exc)
        {
            OleDbException result = new OleDbException(exc);
            result.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbCommand, ErrMessageID.param_err__cant_build_param_bind_info_2);
            // The index is reported 1-based, so the parameter at index 0 appears as 1, matching
            // the ordinals used in bindings.
            result.push(ToUnsigned.Exec(ParameterIndex) + 1).push(Parameter.ParameterName).raise();
        }

        return bindinfo;
    }

    private void Helper__DisposeCurrentParamBindings()
    {
        RuntimeHelpers.PrepareConstrainedRegions();
        try { }
        finally
        {
            // The field is set to null before the old bindings are disposed, inside a constrained
            // region; callers call this only when m_ParamBindings is non-null.
            Interlocked.Exchange(ref this.m_ParamBindings, null).Dispose();
        }
    }

    // -- Observable stuff ----------------

    public void Dispose()
    {
        // Teardown is delegated to the life manager with disposing true, which ends in
        // ComponentLife__Terminator.
        m_ComponentLifeManager.Dispose(this, true);
    }

    public bool Resource__IsActive()
    {
        // Reports whether the life manager still considers this object alive.
        return m_ComponentLifeManager.IsAlive();
    }

    // You must invoke under critical section
    public IDisposable Resource__GetCriticalData()
    {
        // No data is handed back to the controller; all release happens in the terminator.
        return null;
    }

    // You must invoke under critical section
    public void Resource__Deactivate()
    {
        // Deactivation by the owning connection takes the same path as Dispose.
        m_ComponentLifeManager.Dispose(this, true);
    }

// -- ComponentLifeManager stuff ----------------
    void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
    {
        // Raised when a method runs after disposal, naming the attempted method.
        ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.Core_CommandResource, ExecMethodName);
    }
    
    void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
    {
        if (disposing)
        {
            // Each field is set to null before anything is released, so no later reader sees a
            // pointer that is being released; with disposing false nothing is done.
            var spUnkCommand = Interlocked.Exchange(ref m_spUnkCommand, null);
            var spICommandText = Interlocked.Exchange(ref m_spICommandText, null);
            var spICommandProperties = Interlocked.Exchange(ref m_spICommandProperties, null);
            var spICommandPrepare = Interlocked.Exchange(ref m_spICommandPrepare, null);
            var spICommandWithParameters = Interlocked.Exchange(ref m_spICommandWithParameters, null);

            var spIAccessor = Interlocked.Exchange(ref m_spIAccessor, null);

            Interlocked.Exchange(ref m_CoreConnection, null);
            Interlocked.Exchange(ref m_ComApiProvider, null);
            Interlocked.Exchange(ref m_Transaction, null);
            Interlocked.Exchange(ref m_ParamBindInfos, null);

            Core_Bindings2 paramBindings = Interlocked.Exchange(ref m_ParamBindings, null);

            // dispose managed resources

            DisposeUtils.Exec(spUnkCommand);
            DisposeUtils.Exec(spICommandText);
            DisposeUtils.Exec(spICommandProperties);
            DisposeUtils.Exec(spICommandPrepare);
            DisposeUtils.Exec(spICommandWithParameters);

            DisposeUtils.Exec(spIAccessor);
            DisposeUtils.Exec(paramBindings);

            // guards
            Interlocked.Exchange(ref m_DataSourceStateGuard, null);
        }
    }

    /// <summary>
    /// Forwards to the life manager; lock_flag reports whether the lock was taken, and a true flag
    /// must be matched by ComponentLife__UnLock.
    /// </summary>
    public void ComponentLife__TryLock(ref bool lock_flag)
    {
        this.m_ComponentLifeManager.TryLock(this, ref lock_flag);
    }

    public void ComponentLife__UnLock()
    {
        this.m_ComponentLifeManager.UnLock(this);
    }

    /// <summary>
    /// The Conditional attribute removes calls to this method outside DEBUG builds, and its body is
    /// empty.
    /// </summary>
    [Conditional("DEBUG")]
    public void Debug__ComponentLife__CheckLifeIsLock() { }
};
}
