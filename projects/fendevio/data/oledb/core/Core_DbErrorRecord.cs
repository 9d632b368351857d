/*
 * Wraps each record of an OLE DB error object as a serializable error entry. TryCreate asks the
 * given COM error for its IErrorRecords interface, reads the record count and builds one
 * Core_DbErrorRecord per index. Each record keeps its own cloned IErrorRecords pointer plus its
 * record number. Basic error info and the optional SQLSTATE and native code are read at once in
 * the constructor. Description and source text are fetched later through GetErrorStateData and
 * cached per culture under a lock. A deserialized record has no COM pointer and answers only from
 * the text data that GetObjectData wrote.
 */
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.lib.win32;
using System;
using System.Globalization;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using IErrorRecords = fendevio.lib.oledb.IErrorRecords;
using NativeFunctions = fendevio.lib.win32.NativeFunctions;

namespace fendevio.data.oledb.core
{
    [Serializable]
    internal sealed class Core_DbErrorRecord
      : OleAutoErrorRecord_Base
      , OleDbError
      , ISerializable
    {
        private const ErrSourceID c_ErrSrcID = ErrSourceID.Core_DbErrorRecord;

        /// <summary>
        /// Keys under which GetObjectData writes, and the serialization constructor reads, the four
        /// persisted values; both sides must keep using the same names.
        /// </summary>
        private const string c_prop_name__m_BasicErrorInfo = "Core_DbErrorRecord.m_BasicErrorInfo";
        private const string c_prop_name__m_SQLInfo__SQLState = "Core_DbErrorRecord.m_SQLInfo__SQLState";
        private const string c_prop_name__m_SQLInfo__NativeErrorCode = "Core_DbErrorRecord.m_SQLInfo__NativeErrorCode";
        private const string c_prop_name__m_LastErrorData = "Core_DbErrorRecord.m_LastErrorData";

        /// <summary>
        /// Returns null rather than throwing when the error does not expose IErrorRecords or its
        /// record count cannot be read; a count of zero yields an empty array. All records are
        /// built with one shared call context.
        /// </summary>
        public static Core_DbErrorRecord[] TryCreate(IComApiProvider comApiProvider, t_com_ptr spUnkError)
        {
            // если не OLE DB ошибка. то не будем заниматься ее обработкой.
            HResultCode r__unk;
            using (IErrorRecords spErrRecords = IErrorRecords.FromComponent(spUnkError, out r__unk))
            {
                if (r__unk.failed())
                {
                    return null;
                }

                if (spErrRecords.IsInvalid)
                {
                    return null;
                }

                // счетчик ошибок
                uint record_count;

                using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(comApiProvider))
                {
                    r__unk = spErrRecords.GetRecordCount(call_ctx, out record_count);
                    if (r__unk.failed())
                    {
                        return null;
                    }

                    // теперь берем ошибки по одной
                    Core_DbErrorRecord[] ret = new Core_DbErrorRecord[record_count];
                    // Record numbers run from 0 to record_count - 1; for a count of 3, records 0,
                    // 1 and 2 land at the same array indexes.
                    for (uint i = 0; i != record_count; ++i)
                    {
                        ret[i] = new Core_DbErrorRecord(call_ctx, spErrRecords, i);
                    }

                    return ret;
                }
            }
        }

        #region string Source { get; }
        public string Source
        {
            get { return GetSource(null); }
        }
        #endregion

        #region string Message { get; }
        public string Message
        {
            get { return GetDescription(null); }
        }
        #endregion

        #region int NativeError { get; }
        /// <summary>
        /// NativeError 0 and SQLState null are the values left when the record has no custom error
        /// object or that object does not expose ISQLErrorInfo.
        /// </summary>
        public int NativeError
        {
            get { return m_SQLInfo__NativeErrorCode; }
        }
        #endregion

        #region string SQLState { get; }
        public string SQLState
        {
            get { return m_SQLInfo__SQLState; }
        }
        #endregion

        #region int GetErrorCode()
        /// <summary>
        /// Reports E_FAIL when the constructor could not read the basic error info.
        /// </summary>
        public override int GetErrorCode()
        {
            return (int)m_BasicErrorInfo.hrError;
        }
        #endregion

        #region void ISerializable.GetObjectData(si, sc)
        /// <summary>
        /// The error text is persisted through GetErrorStateData(null), so serializing a live
        /// record may first load and cache that text; no COM pointer is written.
        /// </summary>
        public void GetObjectData(SerializationInfo si, StreamingContext sc)
        {
            if (si == null)
            {
                ThrowSysError.argument_is_null(ErrSourceID.Core_DbErrorRecord, "GetObjectData", "si");
            }

            SerializationUtils.WriteValue(si, c_prop_name__m_BasicErrorInfo, m_BasicErrorInfo);
            SerializationUtils.WriteValue(si, c_prop_name__m_SQLInfo__SQLState, m_SQLInfo__SQLState);
            SerializationUtils.WriteValue(si, c_prop_name__m_SQLInfo__NativeErrorCode, m_SQLInfo__NativeErrorCode);
            SerializationUtils.WriteValue(si, c_prop_name__m_LastErrorData, GetErrorStateData(null));
        }
        #endregion

        #region string OleDbError.GetMessage(CultureInfo)
        /// <summary>
        /// The result is the trimmed description, a blank line, the formatted HRESULT line, then
        /// SQLSTATE and native code only when at least one is present. For example, SQLState null
        /// with native error 0 leaves the SQL part out, while an empty SQLState with native error
        /// 102 still appends it.
        /// </summary>
        public override string GetMessage(object culture_id)
        {
            // нужен CultureInfo
            CultureInfo ci = OleAutoErrorRecord_Base.Helper__GetCultureInfo(culture_id);

            StringBuilder sb = new StringBuilder(GetDescription(ci));

            sb.TotalTrimr();

            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            sb.Append(ErrResourceUtils.FormatMessage(ci, ErrMessageID.com_err__com_code_error_1, (HResultCode)GetErrorCode()));

            if (!String.IsNullOrEmpty(m_SQLInfo__SQLState) || m_SQLInfo__NativeErrorCode != 0)
            {
                sb.Append(" ");
                sb.Append(ErrResourceUtils.FormatMessage(ci, ErrMessageID.sql_err__sql_state_and_native_dbms_error_2, m_SQLInfo__SQLState, m_SQLInfo__NativeErrorCode));
            }

            return sb.ToString();
        }
        #endregion

        #region ctor()
        /// <summary>
        /// TryCreate's using block disposes the IErrorRecords wrapper passed in once all records
        /// are built, so the record stores the pointer from ClonePointer instead of that wrapper.
        /// </summary>
        private Core_DbErrorRecord(t_com_call_ctx_std call_ctx, IErrorRecords pErrorRecords, uint ErrorRecordNum)
        {
            m_LastErrorDataGuard = new Core_MTGuard();
            m_ComApiProvider = call_ctx.ComApiProvider;
            m_spErrorRecords = pErrorRecords.ClonePointer();
            m_ErrorRecordNum = ErrorRecordNum;

            // получим основную информацию об ошибки
            if (!m_spErrorRecords.GetBasicErrorInfo(call_ctx, ErrorRecordNum, out m_BasicErrorInfo).ok())
            {
                // Forcing hrError to E_FAIL makes GetErrorCode report a failure even when the
                // basic info could not be read.
                m_BasicErrorInfo.hrError = HResultCode.E_FAIL;
            }

            // получим кастомный объект о ошибке
            m_spCustomErrorObject = Helper__GetCustomErrorObject(call_ctx, pErrorRecords, ErrorRecordNum);
            // Without a custom error object the SQL fields keep their defaults, null and 0.
            if (m_spCustomErrorObject != null)
            {
                Helper__ExtractSQLInfo(call_ctx, m_spCustomErrorObject, out m_SQLInfo__SQLState, out m_SQLInfo__NativeErrorCode);
            }
        }
        #endregion

        #region ctor(si, sc)
        /// <summary>
        /// Only the data fields are restored; the COM provider, the record pointer and the lock
        /// object stay null, and GetErrorStateData relies on this to recognise a deserialized
        /// instance.
        /// </summary>
        private Core_DbErrorRecord(SerializationInfo si, StreamingContext sc)
        {
            if (si == null)
            {
                ThrowSysError.argument_is_null(ErrSourceID.Core_DbErrorRecord, "constructor", "si");
            }

            SerializationUtils.ReadValue(si, c_prop_name__m_BasicErrorInfo, out m_BasicErrorInfo);
            SerializationUtils.ReadValue(si, c_prop_name__m_SQLInfo__SQLState, out m_SQLInfo__SQLState);
            SerializationUtils.ReadValue(si, c_prop_name__m_SQLInfo__NativeErrorCode, out m_SQLInfo__NativeErrorCode);
            SerializationUtils.ReadValue(si, c_prop_name__m_LastErrorData, out m_LastErrorData);
        }
        #endregion

        #region void CheckDeserializedData(StreamingContext)
        /// <summary>
        /// Runs after deserialization and throws when no error text was stored, because a
        /// deserialized record has no other way to produce it.
        /// </summary>
        [OnDeserialized]
        private void CheckDeserializedData(StreamingContext sc)
        {
            if (m_LastErrorData == null)
            {
                ThrowBugCheck.deserialization__null_obj_ptr(ErrSourceID.Core_DbErrorRecord, c_prop_name__m_LastErrorData);
            }
        }
        #endregion



        #region override tag_ErrorStateData GetErrorStateData(object culture_id)
        /// <summary>
        /// Caches one result at a time: a call for a different culture replaces the cache, so
        /// alternating between two cultures reloads from COM on every call.
        /// </summary>
        protected override tag_ErrorStateData GetErrorStateData(object culture_id)
        {
            // обработка десериализации
            if (m_spErrorRecords == null)
            {
                // Checked before the lock, because the lock object is null on deserialized
                // instances.
                return m_LastErrorData;
            }

            // начальная блокировка
            lock (m_LastErrorDataGuard)
            {
                // работа с культурой
                CultureInfo culture_info = null;

                // если культура совпадает, то возвращаем результат
                if (m_LastErrorData != null && m_LastErrorData.equal_culture(culture_id, out culture_info))
                {
                    // equal_culture may also hand back the resolved CultureInfo, which is then
                    // reused below instead of being resolved again.
                    return m_LastErrorData;
                }

                // нам нужно будет анализировать культуру
                if (culture_info == null)
                {
                    culture_info = OleAutoErrorRecord_Base.Helper__GetCultureInfo(culture_id);
                }

                // получаем данные
                tag_ErrorStateDataRW pNewErrorStateData = new tag_ErrorStateDataRW(culture_info.Name);
                uint lcid = (uint)culture_info.LCID;
                HResultCode r__inf = Helper__LoadErrorStateData(lcid, pNewErrorStateData);

                // Элемент не найден
                if (r__inf == HResultCode.DB_E_BADRECORDNUM)
                {
                    // An invalid record number is stored as the common error of the result, and no
                    // fallback language is tried.
                    pNewErrorStateData.common_error = r__inf;
                }
                // нет описания или не хватает некоторых df
                else
                if (!pNewErrorStateData.is_completed())
                {
                    // если вернулась культура, которая не системная, то попытаемся вернуть системную культуру
                    uint sys_lcid = NativeFunctions.GetUserDefaultLCID();
                    // Reached only when the loaded text is incomplete: the same data object is
                    // loaded again with the user default LCID. For example, a request for LCID
                    // 1049 on a system whose default is 1033 triggers a second load with 1033. The
                    // result of this second load is not checked.
                    if (lcid != sys_lcid)
                    {
                        Helper__LoadErrorStateData(sys_lcid, pNewErrorStateData);
                    }
                }

                // возвращаем результат
                m_LastErrorData = pNewErrorStateData;

                // результат
                return m_LastErrorData;
            }
        }
        #endregion

        #region HResultCode Helper__LoadErrorStateData(uint lcid, tag_ErrorStateDataRW pErrorStateData)
        /// <summary>
        /// Returns the HRESULT of obtaining the IErrorInfo; when no interface is obtained, the data
        /// object is left unchanged.
        /// </summary>
        private HResultCode Helper__LoadErrorStateData(uint lcid, tag_ErrorStateDataRW pErrorStateData)
        {
            // получаем информацию об ошибке
            HResultCode r__inf;
            IErrorInfo spComErrorInfo = Helper__GetComErrorInfo(lcid, out r__inf);
            if (spComErrorInfo == null)
            {
                return r__inf;
            }

            using (spComErrorInfo)
            {
                pErrorStateData.Load(m_ComApiProvider, spComErrorInfo);
            }
            return r__inf;
        }
        #endregion

        #region IErrorInfo Helper__GetComErrorInfo(uint lcid, out HResultCode outErrorCode)
        /// <summary>
        /// The call context is disposed before the returned unknown pointer is converted, so only
        /// GetErrorInfo runs inside it. outErrorCode holds the code of the last step attempted.
        /// That is GetErrorInfo's code if the call failed or gave an invalid pointer; in the
        /// invalid-pointer case null is returned with a success code. Otherwise it is the code of
        /// the IErrorInfo query.
        /// </summary>
        private IErrorInfo Helper__GetComErrorInfo(uint lcid, out HResultCode outErrorCode)
        {
            outErrorCode = HResultCode.S_OK;
            IErrorInfo ret = null;
            HResultCode r__inf = 0;

            t_com_ptr spErrorInfo_unk = null;
            using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
            {
                r__inf = m_spErrorRecords.GetErrorInfo(call_ctx, m_ErrorRecordNum, lcid, out spErrorInfo_unk);
            }

            // The unknown pointer is disposed on every path; a returned IErrorInfo is a separate
            // wrapper that the caller must dispose, as Helper__LoadErrorStateData does.
            using (spErrorInfo_unk)
            {
                // пробуем получить объект ошибки
                if (r__inf.ok() && !spErrorInfo_unk.IsInvalid)
                {
                    // анализируем как объект ошибки
                    IErrorInfo spErrorInfo = IErrorInfo.FromComponent(spErrorInfo_unk, out r__inf);
                    if (r__inf.failed())
                    {
                        spErrorInfo.Dispose();
                    }
                    else
                    if (spErrorInfo.IsInvalid)
                    {
                        spErrorInfo.Dispose();
                    }
                    else
                    {
                        ret = spErrorInfo;
                    }
                }
            }

            outErrorCode = r__inf;
            return ret;
        }
        #endregion

        /// <summary>
        /// Failure is judged from call_ctx.ResultErrorCode, not from a return value. On failure or
        /// an invalid pointer, the pointer is disposed and null returned; otherwise ownership
        /// passes to the caller.
        /// </summary>
        private static t_com_ptr Helper__GetCustomErrorObject(t_com_call_ctx_std call_ctx, IErrorRecords pErrorRecords, uint ulRecordNum)
        {
            // получаем объект
            t_com_ptr custom_err_info;
            pErrorRecords.GetCustomErrorObject(call_ctx, ulRecordNum, out custom_err_info);

            // ошибка
            if (call_ctx.ResultErrorCode.failed())
            {
                custom_err_info.Dispose();
                return null;
            }
            if (custom_err_info.IsInvalid)
            {
                custom_err_info.Dispose();
                return null;
            }

            return custom_err_info;
        }
        /// <summary>
        /// On any failure the outputs stay null and 0 and false is returned; the constructor
        /// ignores the return value and relies on those defaults.
        /// </summary>
        private static bool Helper__ExtractSQLInfo(t_com_call_ctx_std call_ctx, t_com_ptr_wrapper pCustomErrorInfo, out string outSqlState, out int outNativeError)
        {
            outSqlState = null;
            outNativeError = 0;

            HResultCode r__check;
            using (ISQLErrorInfo spSqlErrInfo = ISQLErrorInfo.FromComponent(pCustomErrorInfo, out r__check))
            {
                if (r__check.failed())
                {
                    return false;
                }
                if (spSqlErrInfo.IsInvalid)
                {
                    return false;
                }

                string sql_state;
                int native_error;

                spSqlErrInfo.GetSQLInfo(call_ctx, out sql_state, out native_error);

                if (call_ctx.ResultErrorCode.failed())
                {
                    return false;
                }

                outSqlState = sql_state;
                outNativeError = native_error;
                return true;
            }
        }

        #region fields
        private readonly IComApiProvider m_ComApiProvider;
        private readonly IErrorRecords m_spErrorRecords;
        private readonly uint m_ErrorRecordNum;
        private readonly tagERRORINFO m_BasicErrorInfo;
        private readonly t_com_ptr m_spCustomErrorObject;
        private readonly string m_SQLInfo__SQLState;
        private readonly int m_SQLInfo__NativeErrorCode;
        private readonly Core_MTGuard m_LastErrorDataGuard;
        /// <summary>
        /// Not readonly because GetErrorStateData replaces it; on live records it is accessed under
        /// m_LastErrorDataGuard.
        /// </summary>
        private tag_ErrorStateData m_LastErrorData;
        #endregion
    }
}
