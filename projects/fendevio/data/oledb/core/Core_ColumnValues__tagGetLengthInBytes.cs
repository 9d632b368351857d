/*
 * Reads the length in bytes of one column's value in the current row. It binds that column as
 * DBTYPE_BYTES through the length bind service and calls IRowset.GetData. The single-binding set
 * and its accessor are built on the first Exec and kept until Dispose. The data buffer lives in a
 * slot the caller passes by ref, and it is created from this binding set only when that slot is
 * empty. Provider errors and status errors are merged and raised only after the buffer and
 * bindings are released.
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

namespace fendevio.data.oledb.core
	{
	internal struct Core_ColumnValues__tagGetLengthInBytes
		{
		/// <summary>
		/// Holds one length binding plus its accessor. It stays null until the first Exec builds
		/// it.
		/// </summary>
		private Core_Bindings2 m_spBindings;

		public void Exec ( int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset ,
			ref Core_BindingDataBuffer spCommonBufferForGetLength ,
			out DBSTATUS Result_Status , out UIntPtr Result_Length )
			{
			// The binding set must exist first, because Helper__CreateBuffer creates the buffer
			// from m_spBindings.
			Helper__CreateBinding( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor );
			Helper__CreateBuffer( ref spCommonBufferForGetLength );
			// The buffer is read back from the slot so that the buffer actually stored there is
			// used, even if another thread filled the slot first.
			Core_BindingDataBuffer spBuffer = spCommonBufferForGetLength;
			Core_Bindings2 spBindings = m_spBindings;
			Core_Binding Binding = spBindings[0];
			BindService_ColumnGet__Length BindService = BindService_ColumnGet__Length.Instance;

			// Results stay in locals and reach the out parameters only after cleanup, so an error
			// is raised with nothing still held.
			OleDbException tmpErrors = null;
			DBSTATUS tmpResult_Status = 0;
			UIntPtr tmpResult_Length = UIntPtr.Zero;

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				bool bindingsAddRef = false;
				bool bufferAddRef = false;
				bool dataRequested = false;

				RuntimeHelpers.PrepareConstrainedRegions();

				try
					{
					// Each flag turns true only once its reference is taken, and the finally
					// releases exactly those references.
					spBindings.DangerousAddRef( ref bindingsAddRef );
					spBuffer.DangerousAddRef( ref bufferAddRef );
					// Zeroed before each fetch so that nothing left from an earlier row, or from
					// another user of the shared buffer, is read.
					spBuffer.ZeroMemory();
					// Set before GetData so the finally releases bind data even when GetData
					// throws.
					dataRequested = true;

					pIRowset.GetData( comCallContext , spBindings.Dangerous_GetAccessorHandle() , spBuffer.Dangerous__GetPtrToData() );

					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__read_column_length_in_bytes__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } );

					OleDbException additionalErrors = null;

					if/**/( !comCallContext.ResultErrorCode.oledb_failed() )
						{
						// Status and length are read only when the HRESULT is not a failure;
						// otherwise they stay 0 and zero.
						tmpResult_Status = BindService.GetStatus( Binding , spBuffer.Dangerous__GetPtrToData() );

						// S_OK yields the length. S_ISNULL returns that status with length zero
						// and no error. Any other status becomes an error carrying the ordinal,
						// name and status.
						if/**/( tmpResult_Status == DBSTATUS.S_OK )
							{
							tmpResult_Length = BindService.GetLength( Binding , spBuffer.Dangerous__GetPtrToData() );
							}
						else if/**/( tmpResult_Status != DBSTATUS.S_ISNULL )
							{
							additionalErrors = new OleDbException( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.column_read_err__length_in_bytes__wrong_status_3 );
							additionalErrors.push( ColumnInfo.m_iOrdinal ).push( ColumnInfo.m_Name ).push( tmpResult_Status );
							}
						}

					tmpErrors = OleDbException.Append( ref errors , additionalErrors );
					}

				finally
					{
					if/**/( dataRequested )
						Binding.Core__ReleaseBindData( comApiProvider , spBuffer.Dangerous__GetPtrToData() );

					if/**/( bufferAddRef )
						spBuffer.DangerousRelease();

					if/**/( bindingsAddRef )
						spBindings.DangerousRelease();
					}
				}

			if/**/( tmpErrors != null )
				tmpErrors.raise();

			Result_Status = tmpResult_Status;
			Result_Length = tmpResult_Length;
			}

		public void ResetValue ()
			{
			Helper__ResetValue();
			}

		public void Dispose ()
			{
			this.Helper__ResetValue();
			// Exchange takes the set out once, so a repeated Dispose finds null and does nothing.
			// The shared buffer belongs to the caller's slot and is not disposed here.
			Core_Bindings2 spBindings = Interlocked.Exchange( ref m_spBindings , null );

			// Destroy bindings object and its dependent
			// objects.
			if/**/( spBindings != null )
				spBindings.Dispose();
			}

		private void Helper__CreateBinding ( int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor )
			{
			if/**/( this.m_spBindings != null )
				return;

			Core_Binding Binding = BindService_ColumnGet__Length.Instance.CreateBinding( DBTypeCode.DBTYPE_BYTES );
			Binding.iOrdinal = ColumnInfo.m_iOrdinal;

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				Core_Bindings2 spBindings = null;

				RuntimeHelpers.PrepareConstrainedRegions();

				try
					{
					spBindings = Core_Bindings2.Create( comApiProvider , pIAccessor , 1 );
					spBindings.Add( Binding );
					// Offsets are laid out after the binding is added and before the accessor is
					// created from them.
					spBindings.BuildOffsets();
					spBindings.Dangerous_CreateAccessor( comCallContext , DBACCESSORFLAGS.DBACCESSOR_ROWDATA );

					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__create_single_column_bind_for_get_length_in_bytes__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } ); 

					// DB_E_ERRORSOCCURRED together with a non-OK bind status on the single binding
					// adds an error that reports that binding's status.
					if/**/( comCallContext.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED &&
						Binding.Core__Status != DBBINDSTATUS.DBBINDSTATUS_OK
						)
						{
						errors.add_error( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__cant_create_bind_to_column_for_get_length_in_bytes_4 );
						errors.push( iColumn ).push( Binding.iOrdinal ).push( ColumnInfo.m_Name ).push( Binding.Core__Status );
						}

					if/**/( errors != null )
						errors.raise();

					// A missing accessor handle is raised as an error even when the provider
					// reported none.
					if/**/( !spBindings.Dangerous_HasAccessorHandle() )
						{
						errors = new OleDbException( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__got_null_haccessor_for_get_col_length_in_bytes_3 );
						errors.push( iColumn ).push( ColumnInfo.m_iOrdinal ).push( ColumnInfo.m_Name );
						errors.raise();
						}

					// The set is stored first and the local is then cleared, which keeps the catch
					// below from disposing the stored set.
					Interlocked.Exchange( ref m_spBindings , spBindings );
					spBindings = null;
					}

				catch
					{
					// Disposes the half-built set only when it was never stored into m_spBindings.
					if ( this.m_spBindings == null && spBindings != null )
						spBindings.Dispose();
					throw;
					}
				}
			}

		private void Helper__CreateBuffer ( ref Core_BindingDataBuffer spCommonBufferForGetLength )
			{
			if/**/( spCommonBufferForGetLength == null )
				Interlocked.CompareExchange( ref spCommonBufferForGetLength , m_spBindings.CreateDataBuffer() , null );
			}

		private void Helper__ResetValue ()
			{
			}
		}
	}
