/*
 * Caches one column's value, status and errors for the current row, with m_Parts recording which
 * parts are loaded. A value arrives in one of two ways: from a buffer already filled for a group
 * of bindings (SetDataFromGroupBindings), or lazily through the column's own single binding,
 * buffer and IRowset.GetData call (Helper__LoadDBValue, used by GetDBValue). IsDBNull uses a
 * separate status-only binding whose buffer lives in a caller-owned slot passed by ref. Every load
 * first clears parts and errors and resets the cached value. Errors are kept in m_Errors and
 * raised again on later accesses until a new load replaces them.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Threading;

using fendevio.lib.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

using fendevio.data.oledb.core.bind_services;
using fendevio.data.oledb.core.dbvalues;

namespace fendevio.data.oledb.core
	{
	internal struct Core_ColumnValues__tagGetValue
		{
		/// <summary>
		/// Status of the last load; IsDBNull compares it with S_ISNULL.
		/// </summary>
		private DBSTATUS m_Status;
		/// <summary>
		/// Flags taken from the binding that last filled this state; zero means nothing is loaded.
		/// GetDBValue reloads unless VALUE is set, and IsDBNull reloads unless STATUS is set.
		/// </summary>
		private DBPART m_Parts;
		/// <summary>
		/// Errors from the last load. They are kept after the load so that later accesses raise
		/// them again.
		/// </summary>
		private OleDbException m_Errors;
		/// <summary>
		/// Value object made by CreateDBValue and reused across loads. It is Reset rather than
		/// replaced.
		/// </summary>
		private Core_DBValue m_DBValue;
		private Core_Bindings2 m_spBindingForGetData;
		/// <summary>
		/// Owned by this struct and disposed with it, unlike the status buffer, which belongs to
		/// the caller's slot.
		/// </summary>
		private Core_BindingDataBuffer m_spBufferForGetData;
		private Core_Bindings2 m_spBindingForGetStatus;

		public void Dispose ()
			{
			m_DBValue = null;
			m_Errors = null;
			// Each field is swapped to null before disposal, so a second Dispose has nothing left
			// to dispose.
			Core_Bindings2 spBindingForGetData = Interlocked.Exchange<Core_Bindings2>( ref m_spBindingForGetData , null );
			Core_BindingDataBuffer spBufferForGetData = Interlocked.Exchange<Core_BindingDataBuffer>( ref m_spBufferForGetData , null );
			Core_Bindings2 spBindingForGetStatus = Interlocked.Exchange<Core_Bindings2>( ref m_spBindingForGetStatus , null );
			if/**/( spBindingForGetData != null )
				spBindingForGetData.Dispose();
			if/**/( spBufferForGetData != null )
				spBufferForGetData.Dispose();
			if/**/( spBindingForGetStatus != null )
				spBindingForGetStatus.Dispose();
			}

		public void CreateDBValue ( Core_ColumnInfo ColumnInfo )
			{
			m_DBValue = ColumnInfo.CreateDBValue();
			}

		public void ResetValue ()
			{
			Helper__ResetValue();
			}

		public Core_DBValue GetDBValue (
			int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset
			)
			{
			// A load happens when there is no cached value object or its VALUE part is not loaded.
			// A failed load still sets m_Parts, so a later call skips reloading and raises the
			// stored errors again.
			Core_DBValue DBValue = m_DBValue;

			// Load data.
			if ( DBValue == null || (m_Parts & fendevio.lib.oledb.DBPART.VALUE) == 0 )
			{
			// With m_DBValue null, the load fills a fresh local object that is never stored, so
			// each such call reloads.
			DBValue = Helper__LoadDBValue( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor , pIRowset );
			}/**/

			// Raise errors.
			if/**/( m_Errors != null )
				m_Errors.raise();

			return DBValue;
			}

		public bool IsDBNull (
			int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset ,
			ref Core_BindingDataBuffer spCommonBufferForGetStatus
			)
			{
			// Reloads when the status is not loaded or a previous load left errors, so an earlier
			// failure is retried here rather than just raised. The reload resets the cached value,
			// and m_Parts then holds only the status binding's parts.
			if/**/( (m_Parts & DBPART.STATUS) == 0 || m_Errors != null )
				{
				this.Helper__LoadStatus( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor , pIRowset , ref spCommonBufferForGetStatus );
				if/**/( m_Errors != null )
					m_Errors.raise();
				}

			// True only for S_ISNULL. Helper__LoadStatus turns any status other than S_OK or
			// S_ISNULL into an error.
			return m_Status == DBSTATUS.S_ISNULL;
			}

		/// <summary>
		/// Fills this state from pData, a buffer already fetched for Binding as part of a group.
		/// Binding's bind service must be a BindService_ColumnGet for the cast below to succeed.
		/// </summary>
		public void SetDataFromGroupBindings ( IComApiProvider comApiProvider , Core_ColumnInfo ColumnInfo , Core_Binding Binding , IntPtr pData )
			{
			this.Helper__ResetValue();

			RuntimeHelpers.PrepareConstrainedRegions();

			try
				{
				var ctx = new BindService_ColumnGet.tagReadFromBufferCtx( comApiProvider );
				((BindService_ColumnGet)Binding.Core__BindService).ReadFromBuffer(
					ctx ,
					ColumnInfo ,
					Binding ,
					pData ,
					m_DBValue ,
					out m_Status ,
					out m_Errors
					);

				// Parts are recorded only on success. After a group read error, GetDBValue sees no
				// VALUE part and refetches the column through its own binding, which replaces the
				// stored errors.
				if/**/( m_Errors == null )
					this.m_Parts = Binding.Part;
				}

			catch
				{
				// Leaves no partially read value or status behind when reading throws.
				this.Helper__ResetValue();
				throw;
				}
			}

		private Core_DBValue Helper__LoadDBValue (
			int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset
			)
			{
			// Cleared first so that a failure below cannot leave an earlier load's parts or errors
			// looking current.
			this.Helper__ResetValue();

			// The binding comes first, because the buffer is created from m_spBindingForGetData.
			Helper__CreateBindingForGetData( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor );
			Helper__CreateBufferForGetData();

			var DBValue = m_DBValue;

			if/**/( DBValue == null )
				DBValue = ColumnInfo.CreateDBValue();

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				bool bindingAddRef = false;
				bool bufferAddRef = false;
				bool dataRequested = false;

				RuntimeHelpers.PrepareConstrainedRegions();

				try
					{
					m_spBindingForGetData.DangerousAddRef( ref bindingAddRef );
					m_spBufferForGetData.DangerousAddRef( ref bufferAddRef );
					// Zeroed before each fetch so that no bytes from a previous row are read.
					m_spBufferForGetData.ZeroMemory();
					dataRequested = true;

					pIRowset.GetData( comCallContext , m_spBindingForGetData.Dangerous_GetAccessorHandle() , m_spBufferForGetData.Dangerous__GetPtrToData() );

					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__read_column_data__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } );

					var Binding = m_spBindingForGetData[0];
					OleDbException additionalErrors = null;

					// ReadFromBuffer runs only when the HRESULT is not a failure; otherwise only
					// the provider errors are stored.
					if/**/( !comCallContext.ResultErrorCode.oledb_failed() )
						{
						var ctx = new BindService_ColumnGet.tagReadFromBufferCtx( comApiProvider );
						((BindService_ColumnGet)Binding.Core__BindService).ReadFromBuffer(
							ctx ,
							ColumnInfo ,
							Binding ,
							m_spBufferForGetData.Dangerous__GetPtrToData() ,
							DBValue ,
							out m_Status ,
							out additionalErrors
							);
						}
						
					m_Errors = OleDbException.Append( ref errors , additionalErrors );

					// Parts are recorded even when errors were found, so GetDBValue raises
					// m_Errors instead of reloading.
					this.m_Parts = Binding.Part;
					}

				finally
					{
					// Releases provider data referenced from the buffer before the references are
					// dropped, even if GetData threw.
					if/**/( dataRequested )
						m_spBindingForGetData[0].Core__ReleaseBindData( comApiProvider , m_spBufferForGetData.Dangerous__GetPtrToData() );

					if/**/( bufferAddRef )
						m_spBufferForGetData.DangerousRelease();

					if/**/( bindingAddRef )
						m_spBindingForGetData.DangerousRelease();
					}
				}

			return DBValue;
			}

		private void Helper__CreateBindingForGetData (
			int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor
			)
			{
			if/**/( this.m_spBindingForGetData != null )
				return;

			// The binding's type and maximum length come from the column, so the bind error below
			// reports both.
			Core_Binding Binding = ColumnInfo.CreateGetValueBinding();

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				Core_Bindings2 spBindings = null;

				RuntimeHelpers.PrepareConstrainedRegions();

				try
					{
					spBindings = Core_Bindings2.Create( comApiProvider , pIAccessor , 1 );
					spBindings.Add( Binding );
					spBindings.BuildOffsets();
					spBindings.Dangerous_CreateAccessor( comCallContext , DBACCESSORFLAGS.DBACCESSOR_ROWDATA );

					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__create_single_column_bind_for_get_value__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } ); 

					// DB_E_ERRORSOCCURRED with a non-OK status on the single binding means the
					// column could not be bound as requested.
					if/**/( comCallContext.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED &&
						Binding.Core__Status != DBBINDSTATUS.DBBINDSTATUS_OK
						)
						{
						errors.add_error( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__cant_create_bind_to_column_for_get_value_6 );
						errors.push( iColumn ).push( Binding.iOrdinal ).push( ColumnInfo.m_Name ).push( Binding.Type ).push( Binding.cbMaxLen ).push( Binding.Core__Status );
						}

					if/**/( errors != null )
						errors.raise();

					// A missing accessor handle is raised as an error even when the provider
					// reported none.
					if/**/( !spBindings.Dangerous_HasAccessorHandle() )
						{
						errors = new OleDbException( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__got_null_haccessor_for_get_col_value_3 );
						errors.push( iColumn ).push( ColumnInfo.m_iOrdinal ).push( ColumnInfo.m_Name );
						errors.raise();
						}

					// Once the set is stored, the local is cleared so the catch leaves it alone.
					Interlocked.Exchange<Core_Bindings2>( ref m_spBindingForGetData , spBindings );
					spBindings = null;
					}

				catch
					{
					// Only a half-built set that was never stored is disposed before rethrowing.
					if ( this.m_spBindingForGetData == null && spBindings != null )
						spBindings.Dispose();
					throw;
					}
				}
			}

		private void Helper__CreateBufferForGetData ()
			{
			// This buffer is the struct's own and is created once from the get-data binding set.
			if ( this.m_spBufferForGetData == null )
				Interlocked.CompareExchange( ref this.m_spBufferForGetData , m_spBindingForGetData.CreateDataBuffer() , null );
			}

		private void Helper__LoadStatus (
			int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset ,
			ref Core_BindingDataBuffer spCommonBufferForGetStatus
			)
			{
			// Resetting here also resets the cached value object, so a status reload discards any
			// value loaded earlier.
			Helper__ResetValue();

			Helper__CreateBindingForGetStatus( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor );
			Helper__CreateBufferForGetStatus( ref spCommonBufferForGetStatus );

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				bool bindingAddRef = false;
				bool bufferAddRef = false;
				bool dataRequested = false;

				RuntimeHelpers.PrepareConstrainedRegions();

				try
					{
					m_spBindingForGetStatus.DangerousAddRef( ref bindingAddRef );
					// The status buffer comes from the caller's slot and may be used by others, so
					// it is zeroed before each fetch.
					spCommonBufferForGetStatus.DangerousAddRef( ref bufferAddRef );
					spCommonBufferForGetStatus.ZeroMemory();
					dataRequested = true;

					pIRowset.GetData( comCallContext , m_spBindingForGetStatus.Dangerous_GetAccessorHandle() , spCommonBufferForGetStatus.Dangerous__GetPtrToData() );

					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__read_column_status__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } );

					OleDbException additionalErrors = null;
					var Binding = m_spBindingForGetStatus[0];

					if/**/( !comCallContext.ResultErrorCode.oledb_failed() )
						{
						// Only S_OK and S_ISNULL are accepted. Any other status becomes an error
						// carrying the ordinal, name and status.
						this.m_Status = BindService_ColumnGet__StatusOnly.Instance.GetStatus( Binding , spCommonBufferForGetStatus.Dangerous__GetPtrToData() );

						if/**/( m_Status != DBSTATUS.S_OK &&
							m_Status != DBSTATUS.S_ISNULL
							)
							{
							additionalErrors = new OleDbException( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.column_sread_err__got_wrong_status_of_data_3 );
							additionalErrors.push( ColumnInfo.m_iOrdinal ).push( ColumnInfo.m_Name ).push( this.m_Status );
							}
						}

					m_Errors = OleDbException.Append( ref errors , additionalErrors );
					// Recorded even on error. IsDBNull still reloads next time because m_Errors is
					// set.
					this.m_Parts = Binding.Part;
					}

				finally
					{
					if/**/( dataRequested )
						m_spBindingForGetStatus[0].Core__ReleaseBindData( comApiProvider , spCommonBufferForGetStatus.Dangerous__GetPtrToData() );

					if/**/( bufferAddRef )
						spCommonBufferForGetStatus.DangerousRelease();

					if/**/( bindingAddRef )
						m_spBindingForGetStatus.DangerousRelease();
					}
				}
			}

		private void Helper__CreateBindingForGetStatus (
			int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor
			)
			{
			if/**/( this.m_spBindingForGetStatus != null )
				return;

			// The status-only binding uses the column's native type code; Helper__LoadStatus reads
			// only the status through it.
			var Binding = BindService_ColumnGet__StatusOnly.Instance.CreateBinding( ColumnInfo.m_TypeDescr.NativeDescr.Code );
			Binding.iOrdinal = ColumnInfo.m_iOrdinal;

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				Core_Bindings2 spBindings = null;

				RuntimeHelpers.PrepareConstrainedRegions();

				try
					{
					spBindings = Core_Bindings2.Create( comApiProvider , pIAccessor , 1 );
					spBindings.Add( Binding );
					spBindings.BuildOffsets();
					spBindings.Dangerous_CreateAccessor( comCallContext , DBACCESSORFLAGS.DBACCESSOR_ROWDATA );

					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__create_single_column_bind_for_get_status__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } ); 

					// A non-OK bind status under DB_E_ERRORSOCCURRED adds an error naming the
					// column and that status.
					if/**/( comCallContext.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED &&
						Binding.Core__Status != DBBINDSTATUS.DBBINDSTATUS_OK
						)
						{
						errors.add_error( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__cant_create_bind_to_column_for_get_status_4 );
						errors.push( iColumn ).push( Binding.iOrdinal ).push( ColumnInfo.m_Name ).push( Binding.Core__Status );
						}

					if/**/( errors != null )
						errors.raise();

					if/**/( !spBindings.Dangerous_HasAccessorHandle() )
						{
						errors = new OleDbException( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__got_null_haccessor_for_get_col_status_3 );
						errors.push( iColumn ).push( ColumnInfo.m_iOrdinal ).push( ColumnInfo.m_Name );
						errors.raise();
						}

					// The set is stored and the local cleared, so the catch below will not dispose
					// it.
					Interlocked.Exchange<Core_Bindings2>( ref m_spBindingForGetStatus , spBindings );
					spBindings = null;
					}

				catch
					{
					if ( this.m_spBindingForGetStatus == null && spBindings != null )
						spBindings.Dispose();
					throw;
					}
				}
			}

		private void Helper__CreateBufferForGetStatus ( ref Core_BindingDataBuffer spCommonBufferForGetStatus )
			{
			// Creates the caller's buffer from this status binding set only when the slot is
			// empty; CompareExchange keeps the first buffer stored.
			if ( spCommonBufferForGetStatus == null )
				Interlocked.CompareExchange( ref spCommonBufferForGetStatus , m_spBindingForGetStatus.CreateDataBuffer() , null );
			}

		private void Helper__ResetValue ()
			{
			// Clearing the parts makes the next GetDBValue or IsDBNull reload. The value object is
			// reset rather than dropped so it can be reused.
			this.m_Parts = 0;
			this.m_Errors = null;

			if/**/( m_DBValue != null )
				m_DBValue.Reset();
			}
		}
	}
