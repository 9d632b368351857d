/*
 * Serves the values of the current row's columns from an OLE DB rowset, keeping one tagItem per
 * column that passes value, null, length, byte, char and stream requests to its own helpers.
 * Columns of bounded size can be marked for a shared group accessor: the first GetDBValue on such
 * a column after a reset fetches all of them with one IRowset.GetData call into one buffer, then
 * hands each value to its item. The group bindings and buffer are built lazily on that first read
 * and kept for later rows. ResetValues clears the per-row values and the read flag. The
 * connection, COM provider, rowset and accessor are shared by every call, as are three common
 * buffers passed by reference into the item helpers.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

using fendevio.data.oledb.core.dbvalues;

namespace fendevio.data.oledb.core
{
    //====================================================================================
    // COLUMN VALUES
    //====================================================================================
    internal sealed class Core_ColumnValues
    {
        //"contructor"
        public Core_ColumnValues( Core_ColumnInfoContainer Columns
                                , OleDbConnection Connection2
                                , IComApiProvider comApiProvider
                                , bool CanReadGroupColumnValues
                                , Core_ComWrapper_IRowset pIRowset
                                , IAccessor pIAccessor
                                        )
        {
            // The four references are only stored here; they are passed on to every item call and
            // cleared in Dispose.
            m_Connection2 = Connection2;
            m_ComApiProvider = comApiProvider;
            m_pIRowset = pIRowset;
            m_pIAccessor = pIAccessor;
           
            // One slot per column, indexed by the same ordinal that callers pass to the public
            // methods.
            m_Items = new tagItem[Columns.Count];

            // Remembers the first grouped column so it can be demoted if it turns out to be the
            // only one.
            int? iFirstGroupItem = null;
            for(int i = 0, q = Columns.Count; i != q; i++)
            {
                Core_ColumnInfo ColInfo = Columns[i];

                m_Items[i].m_Info = ColInfo;


                // A column joins the group only if group reads are allowed and its value can be
                // cached; for columns int, LongVarChar, int, items 0 and 2 join and
                // m_ColGroupCount ends at 2.
                if(!CanReadGroupColumnValues || !Helper__CanCacheValue(ColInfo))
                {
                    m_Items[i].m_UseGroupAccessor = false;
                    continue;
                }

                if(iFirstGroupItem == null)
                    iFirstGroupItem = i;

                m_Items[i].m_UseGroupAccessor = true;
                m_ColGroupCount += 1;
                // Only grouped columns get their cached DB value object created here.
                m_Items[i].CreateDBValue();
            }

            // A single qualifying column is not read as a group: for columns int, ntext only item
            // 0 qualifies, it is set back to a single-column read and the count becomes 0, so
            // GetDBValue never starts a group read. The DB value created for it in the loop is
            // kept.
            if(m_ColGroupCount == 1)
            {
                m_Items[ iFirstGroupItem.Value ].m_UseGroupAccessor = false;
                m_ColGroupCount = 0;
            }
        }

        /// <summary>
        /// Each owned object is taken out of its field with Interlocked.Exchange before it is
        /// disposed, so a second call finds only nulls and disposes nothing again.
        /// </summary>
        public void Dispose()
        {

            m_Connection2 = null;
            m_ComApiProvider = null;
            m_pIRowset = null;
            m_pIAccessor = null;

            tagItem[] tmp_Items = Interlocked.Exchange(ref m_Items, null);
            Core_Bindings2 tmp_spColGroupBindings = Interlocked.Exchange(ref m_spColGroupBindings, null);
            Core_BindingDataBuffer tmp_spColGroupBuffer = Interlocked.Exchange(ref m_spColGroupBuffer, null);
            Core_BindingDataBuffer tmp_spCommonBufferForGetStatus = Interlocked.Exchange(ref m_spCommonBufferForGetStatus, null);
            Core_BindingDataBuffer tmp_spCommonBufferForGetLength = Interlocked.Exchange(ref m_spCommonBufferForGetLength, null);
            Core_BindingDataBuffer tmp_spCommonBufferForGetStorageObject = Interlocked.Exchange(ref m_spCommonBufferForGetStorageObject, null);

            // Each element is disposed in place through the array, which matters because tagItem
            // is a struct.
            if(tmp_Items != null)
            {
                for(int i = 0, q = tmp_Items.Length; i != q; i++)
                    tmp_Items[i].Dispose();
            }

            if(tmp_spColGroupBindings != null)
                tmp_spColGroupBindings.Dispose();

            if(tmp_spColGroupBuffer != null)
                tmp_spColGroupBuffer.Dispose();
            
            if(tmp_spCommonBufferForGetStatus != null)
                tmp_spCommonBufferForGetStatus.Dispose();

            if(tmp_spCommonBufferForGetLength != null)
                tmp_spCommonBufferForGetLength.Dispose();
            
            if(tmp_spCommonBufferForGetStorageObject != null)
                tmp_spCommonBufferForGetStorageObject.Dispose();
        }


        /// <summary>
        /// The number of columns given to the constructor, grouped or not.
        /// </summary>
        public int GetCount()
        {
            return m_Items.Length;
        }


        //================================================================================
        public void ResetValues()
        {
            // The reset runs in the finally of an empty try inside a constrained region, so on the
            // .NET Framework a thread abort cannot cut it off between clearing the flag and
            // resetting the items.
            RuntimeHelpers.PrepareConstrainedRegions();
            try{}
            finally
            {
                // Clearing the flag makes the next GetDBValue on a grouped column fetch the group
                // again for the new row; the group bindings and buffer are kept.
                m_ColGroupWasReaded = false;

                for(int i = 0, q = m_Items.Length; i != q; i++)
                {
                    // Full reset: the cached value and the state of the length, byte and char
                    // helpers.
                    m_Items[i].ResetValue();
                }
            }
        }


        //================================================================================
        public Boolean IsDBNull(int ordinal)
        {
            //exec
            return m_Items[ordinal].IsDBNull(ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset, ref m_spCommonBufferForGetStatus);
        }

        /// <summary>
        /// For a grouped column, the whole group is fetched first unless it was already fetched
        /// since the last ResetValues; a column outside the group never starts a group read. An
        /// ordinal outside 0..GetCount()-1 throws IndexOutOfRangeException from the array access.
        /// </summary>
        public Core_DBValue GetDBValue(int ordinal)
        {
            //exec
            if(!m_ColGroupWasReaded)
            {
                if(m_Items[ordinal].m_UseGroupAccessor)
                {
                    Helper__ReadColGroupValues();
                }
            }

            // Calls go through m_Items[ordinal] directly because tagItem is a struct: the array
            // element is changed in place, while a copy held in a local would lose the cached
            // state.
            return m_Items[ordinal].GetDBValue(ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset);
        }

        /// <summary>
        /// Shares m_spCommonBufferForGetLength with GetLengthInChars; the field is passed by
        /// reference, so the callee can set or replace the one buffer kept for all columns.
        /// </summary>
        public void GetLengthInBytes(int ordinal, out DBSTATUS Result_Status, out UIntPtr Result_Length)
        {
            //exec
            m_Items[ordinal].GetLengthInBytes(ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset, ref m_spCommonBufferForGetLength, out Result_Status, out Result_Length);
        }

        /// <summary>
        /// Reads part of a column into buffer starting at dataOffset, using the storage-object
        /// buffer that GetChars, GetTextSS and GetBinSS also use; Result_cbReaded reports how much
        /// was read.
        /// </summary>
        unsafe public void GetBytes(
                                      int ordinal
                                    , Int64 dataOffset
                                    , byte[] buffer, int bufferOffset, int length
                                    , out DBSTATUS Result_Status, out int Result_cbReaded
                                   )
        {
            m_Items[ordinal].GetBytes(
                                      ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset
                                    , dataOffset, buffer, bufferOffset, length, 
                                    ref m_spCommonBufferForGetStorageObject,
                                    out Result_Status, out Result_cbReaded
                                   );
        }

        

        /// <summary>
        /// Same as GetLengthInBytes, but goes through the item's char-length helper.
        /// </summary>
        public void GetLengthInChars(int ordinal, out DBSTATUS Result_Status, out UIntPtr Result_Length)
        {
            //exec
            m_Items[ordinal].GetLengthInChars(ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset, ref m_spCommonBufferForGetLength, out Result_Status, out Result_Length);
        }

        /// <summary>
        /// Char counterpart of GetBytes: fills buffer from bufferOffset with up to length chars.
        /// </summary>
        unsafe public void GetChars(
                                      int ordinal,
                                      Int64 dataOffset,
                                      char[] buffer, int bufferOffset, int length,
                                      out DBSTATUS Result_Status, out int Result_cbReaded
                                   )
        {
            m_Items[ordinal].GetChars(
                                    ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset
                                    , dataOffset, buffer, bufferOffset, length, 
                                    ref m_spCommonBufferForGetStorageObject,
                                    out Result_Status, out Result_cbReaded
                                   );
        }

        /// <summary>
        /// Returns a wide-char sequential stream over the column, produced by the same item helper
        /// as GetChars.
        /// </summary>
        unsafe public void GetTextSS(
                                      int ordinal,
                                      out DBSTATUS Result_Status, out IBP_ISequentialStream_WideChar Result_spSS
                                   )
        {
            m_Items[ordinal].GetTextSS(ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset, 
                                                ref m_spCommonBufferForGetStorageObject,
                                                out Result_Status, out Result_spSS);
        }

        /// <summary>
        /// Returns a binary sequential stream over the column, produced by the same item helper as
        /// GetBytes.
        /// </summary>
        unsafe public void GetBinSS(
                                      int ordinal,
                                      out DBSTATUS Result_Status, out ISequentialStream Result_spSS
                                   )
        {

            m_Items[ordinal].GetBinSS(
                                        ordinal, m_Connection2, m_ComApiProvider, m_pIAccessor, m_pIRowset, 
                                        ref m_spCommonBufferForGetStorageObject,
                                        out Result_Status, out Result_spSS
                                        );
        }

        
        //================================================================================
        private static bool Helper__CanCacheValue(Core_ColumnInfo ColumnInfo)
        {
            // Long columns are read on demand and never placed in the group buffer.
            if(ColumnInfo.IsLong)
                return false;

            // The switch tests the id returned by GetSimpleTypeID for the column's OleDbType, not
            // the raw type value.
            switch(DataType_OleDbTypeHelper.GetSimpleTypeID(ColumnInfo.m_TypeDescr.OleDbType))
            {
                // Variant and IUnknown, long text, XML and long binary are excluded; any other
                // type falls through to return true.
                case OleDbType.Variant:
                case OleDbType.IUnknown:
                    return false;

                case OleDbType.LongVarChar:
                case OleDbType.LongVarWChar:
                case OleDbType.Xml:
                    return false;

                case OleDbType.LongVarBinary:
                    return false;
            }

            return true;
        }


        //================================================================================
        private void Helper__ReadColGroupValues()
        {
            // Both calls return at once after the first group read. The bindings must exist first
            // because the buffer is created from them.
            Helper__CreateColGroupBindings();
            Helper__CreateColGroupBuffer();

            //it is important set defaults before call a GetData
            for(int i = 0, q = m_spColGroupBindings.Count; i != q; i++)
            {
                Core_Binding ColBind = m_spColGroupBindings[i];
                // Core__iInfo maps a binding back to the index of its column's item.
                int iInfo = ColBind.Core__iInfo;

                // Only the cached value is reset, so each grouped column starts from its default
                // even if GetData fails; the length and stream helpers keep their state.
                m_Items[iInfo].ResetValue__General();
            }

            // The call context holds the result of the COM calls made with it, read back through
            // ResultErrorCode.
            using(t_com_call_ctx_std apiCtx = new t_com_call_ctx_std(m_ComApiProvider))
            {
                bool bRef1 = false, bRef2 = false;
                
                bool bGetDataCalled = false;

                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {

                    // References are added on the bindings and buffer so their accessor handle and
                    // memory stay alive during GetData; the flags tell the finally block which
                    // releases are owed.
                    m_spColGroupBindings.DangerousAddRef(ref bRef1);
                    m_spColGroupBuffer.DangerousAddRef(ref bRef2);

                    // Zeroing first means any binding slot that GetData leaves untouched holds
                    // zeros when the finally block releases bind data.
                    m_spColGroupBuffer.ZeroMemory();

                    // Set before the call, so the release in finally also runs if GetData throws.
                    bGetDataCalled = true;
                    m_pIRowset.GetData(apiCtx, m_spColGroupBindings.Dangerous_GetAccessorHandle(), m_spColGroupBuffer.Dangerous__GetPtrToData());
                    // The GetData result goes through the connection's result processing with this
                    // reader's error source and message.
                    OleDbConnection.Dangerous__ProcessResult(apiCtx, m_Connection2, ErrSourceID.OleDbDataReader, 
                        ErrMessageID.data_reader__read_columns_data__by_reason_1);

                    // Values are copied to the items only on success; otherwise the grouped items
                    // keep the defaults set above.
                    if(apiCtx.ResultErrorCode.oledb_succeeded()) 
                    {
                        for(int i = 0, q = m_spColGroupBindings.Count; i != q; i++)
                        {
                            Core_Binding ColBind = m_spColGroupBindings[i];
                            int iInfo = ColBind.Core__iInfo;

                            m_Items[iInfo].SetDataFromGroupBindings(m_ComApiProvider, ColBind, m_spColGroupBuffer.Dangerous__GetPtrToData());
                        }
                    }

                    //set flag
                    m_ColGroupWasReaded = true;
                }
                finally
                {
                    // Bind data is released for every binding after each attempted GetData, before
                    // the buffer is used again for the next row.
                    if(bGetDataCalled)
                    {
                        for(int i = 0, q = m_spColGroupBindings.Count; i != q; i++)
                            m_spColGroupBindings[i].Core__ReleaseBindData(m_ComApiProvider, m_spColGroupBuffer.Dangerous__GetPtrToData());
                    }

                    // References are released in the reverse order of the AddRef calls.
                    if(bRef2)
                        m_spColGroupBuffer.DangerousRelease();

                    if(bRef1)
                        m_spColGroupBindings.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Builds the group accessor only once. The result is stored in m_spColGroupBindings only
        /// after the accessor handle is checked, so any failure leaves the field null and the next
        /// group read tries again.
        /// </summary>
        unsafe private void Helper__CreateColGroupBindings()
        {
            if(m_spColGroupBindings != null)
                return;

            Core_Bindings2 spTmp = null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                //real creation
                spTmp = Core_Bindings2.Create(m_ComApiProvider, m_pIAccessor, m_ColGroupCount);

                for(int i = 0, q = m_Items.Length; i != q; i++)
                {
                    // Stops scanning once every grouped column has its binding, which skips the
                    // rest of the array.
                    if(spTmp.Count == m_ColGroupCount) //just for better perfomance
                       break;

                    if(!m_Items[i].m_UseGroupAccessor)
                        continue;

                    Core_Binding ColBind = m_Items[i].m_Info.CreateGetValueBinding();
                    // Records the item index so values found in the buffer can be routed back to
                    // m_Items.
                    ColBind.Core__iInfo = i;

                    spTmp.Add(ColBind);
                }

                //accessor info
                spTmp.BuildOffsets();
                // Offsets are laid out before the row-data accessor is created from the bindings.
                using(t_com_call_ctx_std apiCtx = new t_com_call_ctx_std(m_ComApiProvider))
                {
                    spTmp.Dangerous_CreateAccessor(apiCtx, DBACCESSORFLAGS.DBACCESSOR_ROWDATA);
                    
                    OleDbException exc
                                         = OleDbConnection.Dangerous__ProcessResult(apiCtx, m_Connection2, ErrSourceID.OleDbDataReader, 
                                                ErrMessageID.data_reader__create_group_col_binds__by_reason_1);

                    // DB_E_ERRORSOCCURRED means some bindings were rejected. Each binding whose
                    // status is not OK adds an error with six arguments: item index, ordinal,
                    // column name, type, max length and bind status.
                    if(apiCtx.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED)
                    {
                        for(int i = 0, q = spTmp.Count; i != q; i++)
                        {
                            Core_Binding ColBind = spTmp[i];

                            if(ColBind.Core__Status != DBBINDSTATUS.OK)
                            {
                                exc.add_error(HResultCode.E_FAIL, 
                                        ErrSourceID.OleDbDataReader,
                                        ErrMessageID.data_reader__cant_create_bind_to_column_for_get_value_6);

                                exc.push(ColBind.Core__iInfo)
                                    .push(ColBind.iOrdinal)
                                    .push( m_Items[ColBind.Core__iInfo].m_Info.m_Name)
                                    .push(ColBind.Type)
                                    .push(ColBind.cbMaxLen)
                                    .push(ColBind.Core__Status)
                                    ;
                            }
                        }
                    }

                    // Raises the exception built by result processing, including any per-binding
                    // errors added above.
                    if(exc != null)
                        exc.raise();
                }

                // Reached when no error was raised; the bindings must still hold an accessor
                // handle, otherwise an E_FAIL error is raised.
                if(!spTmp.Dangerous_HasAccessorHandle())
                {
                    OleDbException exc = new OleDbException(HResultCode.E_FAIL,
                        ErrSourceID.OleDbDataReader,
                        ErrMessageID.data_reader__got_null_haccessor_for_group_col_binds_0);

                    exc.raise();
                }

                // Once the field holds the bindings, spTmp is cleared so the catch block does not
                // dispose them.
                Interlocked.Exchange( ref m_spColGroupBindings, spTmp);
                spTmp = null;
            }
            catch
            {
                // On a failure before the bindings are stored, the half-built bindings are
                // disposed and the exception is rethrown unchanged.
                if(m_spColGroupBindings == null && spTmp != null)
                    spTmp.Dispose();

                throw;
            }
        }

        /// <summary>
        /// Creates a data buffer from the group bindings, which must already exist; CompareExchange
        /// stores it only if the field is still null.
        /// </summary>
        private void Helper__CreateColGroupBuffer()
        {
            if(m_spColGroupBuffer == null)
                Interlocked.CompareExchange(ref m_spColGroupBuffer, m_spColGroupBindings.CreateDataBuffer(), null);
        }


        //================================================================================
        // data
        struct tagItem
        {
            /// <summary>
            /// Per-column state: the column info, whether the column is read through the group
            /// accessor, and one helper each for value, bytes, byte length, chars and char length.
            /// Each delegating method passes m_Info plus the shared connection, provider, accessor
            /// and rowset to one helper.
            /// </summary>
            public Core_ColumnInfo m_Info;
            public bool m_UseGroupAccessor;

            Core_ColumnValues__tagGetValue m_GetValue;
            Core_ColumnValues__tagGetBytes m_GetBytes;
            Core_ColumnValues__tagGetLengthInBytes m_GetLengthInBytes;
            Core_ColumnValues__tagGetChars m_GetChars;
            Core_ColumnValues__tagGetLengthInChars m_GetLengthInChars;

            /// <summary>
            /// Clears the info and disposes each helper.
            /// </summary>
            public void Dispose()
            {
                m_Info = null;
                m_GetValue.Dispose();
                m_GetLengthInBytes.Dispose();
                m_GetBytes.Dispose();
                m_GetLengthInChars.Dispose();
                m_GetChars.Dispose();
            }


            /// <summary>
            /// Creates the cached value object; the constructor calls this only for columns that
            /// were grouped.
            /// </summary>
            public void CreateDBValue()
            {
                m_GetValue.CreateDBValue(m_Info);
            }


            /// <summary>
            /// Full reset of the cached value and all length and data helpers, run for every column
            /// by ResetValues.
            /// </summary>
            public void ResetValue()
            {
                //exec
                this.Helper__ResetValue();
            }

            /// <summary>
            /// Resets only the cached value, as done before a group GetData.
            /// </summary>
            public void ResetValue__General()
            {
                //exec
                this.Helper__ResetValue__General();
            }



            public Core_DBValue GetDBValue(
                        int iColumn,
                        OleDbConnection	Connection2,
                        IComApiProvider comApiProvider,
                        IAccessor pIAccessor,
                        Core_ComWrapper_IRowset pIRowset
                       )
            {
                return this.m_GetValue.GetDBValue(iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset);
            }


            //IsDBNull
            public Boolean IsDBNull(
                                        int iColumn, 
                                        OleDbConnection Connection2,
                                        IComApiProvider comApiProvider,
                                        IAccessor pIAccessor,
                                        Core_ComWrapper_IRowset pIRowset,
                                        ref Core_BindingDataBuffer spCommonBufferForGetStatus
                                   )
            {
                return m_GetValue.IsDBNull(iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset, 
                                            ref spCommonBufferForGetStatus);
            }

            /// <summary>
            /// Moves this column's value, located in the group buffer at pData through Binding,
            /// into the value helper.
            /// </summary>
            public void SetDataFromGroupBindings(IComApiProvider comApiProvider, Core_Binding Binding, IntPtr pData)
            {
                m_GetValue.SetDataFromGroupBindings(comApiProvider, m_Info, Binding, pData);
            }

            unsafe public void GetLengthInBytes(int iColumn,
                                                OleDbConnection Connection2,
                                                IComApiProvider comApiProvider,
                                                IAccessor pIAccessor,
                                                Core_ComWrapper_IRowset pIRowset, 

                                                ref Core_BindingDataBuffer spCommonBufferForGetLength, 
                                                out DBSTATUS Result_Status, out UIntPtr Result_Length
                                               )
            {
                m_GetLengthInBytes.Exec(iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset, ref spCommonBufferForGetLength,
                                        out Result_Status, out Result_Length);
            }

            unsafe public void GetBytes(int iColumn,
                                        OleDbConnection Connection2,
                                        IComApiProvider comApiProvider,
                                        IAccessor pIAccessor,
                                        Core_ComWrapper_IRowset pIRowset,

                                        Int64 dataOffset, 
                                        byte[] buffer, int bufferOffset, int length,

                                        ref Core_BindingDataBuffer spCommonBufferForGetStorageObject,
                                        out DBSTATUS Result_Status, out int Result_cbReaded
                                 )
            {
                m_GetBytes.Exec(
                                           iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset, 

                                           dataOffset, buffer, bufferOffset, length,
                                           ref spCommonBufferForGetStorageObject,
                                           
                                           out Result_Status, out Result_cbReaded
                                         );
            }


            unsafe public void GetLengthInChars(int iColumn,
                                                OleDbConnection Connection2,
                                                IComApiProvider comApiProvider,
                                                IAccessor pIAccessor,
                                                Core_ComWrapper_IRowset pIRowset,

                                                ref Core_BindingDataBuffer spCommonBufferForGetLength, 
                                                out DBSTATUS Result_Status, out UIntPtr Result_Length)
            {
                m_GetLengthInChars.Exec(
                                            iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset, ref spCommonBufferForGetLength,
                                            out Result_Status, out Result_Length
                                        );
            }

            unsafe public void GetChars(int iColumn,
                                        OleDbConnection Connection2,
                                        IComApiProvider comApiProvider,
                                        IAccessor pIAccessor,
                                        Core_ComWrapper_IRowset pIRowset,

                                        Int64 dataOffset, 
                                        char[] buffer, int bufferOffset, int length, 
                                        ref Core_BindingDataBuffer spCommonBufferForGetStorageObject,
                                        out DBSTATUS Result_Status, out int Result_cbReaded
                                        )
            {
                m_GetChars.Exec(
                                        iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset,

                                        dataOffset, buffer, bufferOffset, length,
                                        ref spCommonBufferForGetStorageObject,
                                        
                                        out Result_Status, out Result_cbReaded
                                     );
            }

            unsafe public void GetTextSS(
                                            int iColumn,
                                            OleDbConnection Connection2,
                                            IComApiProvider comApiProvider,
                                            IAccessor pIAccessor,
                                            Core_ComWrapper_IRowset pIRowset,

                                            ref Core_BindingDataBuffer spCommonBufferForGetStorageObject,
                                            out DBSTATUS Result_Status, out IBP_ISequentialStream_WideChar Result_spSS
                                        )
            {
                // Text streams come from the chars helper through its stream overload of Exec, so
                // they share its state and the storage-object buffer.
                m_GetChars.Exec(iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset,
                                ref spCommonBufferForGetStorageObject,
                                out Result_Status, out Result_spSS);
            }

            unsafe public void GetBinSS(
                                            int iColumn,
                                            OleDbConnection Connection2,
                                            IComApiProvider comApiProvider,
                                            IAccessor pIAccessor,
                                            Core_ComWrapper_IRowset pIRowset,

                                            ref Core_BindingDataBuffer spCommonBufferForGetStorageObject,
                                            out DBSTATUS Result_Status, out ISequentialStream Result_spSS
                                        )
            {
                // Binary streams likewise come from the bytes helper.
                m_GetBytes.Exec(iColumn, m_Info, Connection2, comApiProvider, pIAccessor, pIRowset,
                                                    ref spCommonBufferForGetStorageObject,
                                                    out Result_Status, out Result_spSS
                                                );
            }


            /// <summary>
            /// Resets the value first, then the length and data helpers for bytes and chars.
            /// </summary>
            private void Helper__ResetValue()
            {
                this.Helper__ResetValue__General();

                //StroageObjectModel
                this.m_GetLengthInBytes.ResetValue();
                this.m_GetBytes.ResetValue();
                this.m_GetLengthInChars.ResetValue();
                this.m_GetChars.ResetValue();
            }

            private void Helper__ResetValue__General()
            {
                this.m_GetValue.ResetValue();
            }
        }

        private OleDbConnection m_Connection2;
        private IComApiProvider m_ComApiProvider;
        private Core_ComWrapper_IRowset m_pIRowset;
        private IAccessor m_pIAccessor;

        /// <summary>
        /// One tagItem per column; null after Dispose.
        /// </summary>
        private tagItem[] m_Items;

        /// <summary>
        /// True once the group has been fetched for the current row; cleared by ResetValues.
        /// </summary>
        private Boolean m_ColGroupWasReaded;

        /// <summary>
        /// Number of grouped columns, fixed by the constructor; 0 means a group read never happens.
        /// </summary>
        private readonly int m_ColGroupCount;
        /// <summary>
        /// Group bindings and their data buffer, created on the first group read and reused for
        /// later rows until Dispose.
        /// </summary>
        private Core_Bindings2 m_spColGroupBindings;
        private Core_BindingDataBuffer m_spColGroupBuffer;

        /// <summary>
        /// Common buffers shared by all columns, one per kind of request, handed to the item
        /// helpers by reference.
        /// </summary>
        private Core_BindingDataBuffer m_spCommonBufferForGetStatus;

        private Core_BindingDataBuffer m_spCommonBufferForGetLength;
        private Core_BindingDataBuffer m_spCommonBufferForGetStorageObject;
    }
}
