/*
 * Serves offset-based byte reads and stream reads of one column of the current row. A
 * single-column storage-object accessor is built once, and the value is fetched through
 * IRowset::GetData into a buffer shared by the caller. The returned object is queried for
 * ISequentialStream. The offset-based Exec keeps that stream with its status and byte position and
 * skips forward by reading into a scratch buffer; the stream-returning Exec hands a new stream to
 * the caller and keeps nothing. ResetValue drops the kept stream, and Dispose also releases the
 * accessor. All state lives in the struct's fields, so a copy keeps its own stream and position.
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
	/// <summary>
	/// Reads the bytes of one column of the current row through a storage object (ISequentialStream)
	/// got with a private one-column accessor. The stream is kept until the row changes, so
	/// GetBytes calls with growing offsets read on from where the last call stopped; a smaller
	/// offset gets the value again from its start.
	/// </summary>
	internal struct Core_ColumnValues__tagGetBytes
		{
		/// <summary>
		/// The single-column accessor, built on first use and kept across rows until Dispose.
		/// </summary>
		private Core_Bindings2 m_spBindings;
		/// <summary>
		/// Null both before the value is fetched and when the value is NULL; m_HasData tells these
		/// two cases apart.
		/// </summary>
		private ISequentialStream m_spSS;
		/// <summary>
		/// True once the current row's value has been fetched, even when it is NULL, so a NULL
		/// value is not fetched again on the next call.
		/// </summary>
		private bool m_HasData;
		private DBSTATUS m_Status;
		/// <summary>
		/// The number of bytes consumed from m_spSS so far, counting skipped bytes.
		/// </summary>
		private long m_Position;

		public void Exec ( int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset ,
			long dataOffset , byte[] buffer , int bufferOffset , int length ,
			ref Core_BindingDataBuffer spCommonBufferForGetStorageObject ,
			out DBSTATUS Result_Status , out int Result_cbReaded )
			{
			// For example, if the last call stopped at byte 100 and this one asks for offset 40,
			// the stream is dropped and fetched again, and 40 bytes are then skipped.
			if/**/( m_HasData && dataOffset < m_Position )
				Helper__ResetValue();

			if/**/( !m_HasData )
				{
				ISequentialStream spSS;
				DBSTATUS status;
				Helper__GetSS( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor , pIRowset ,
					ref spCommonBufferForGetStorageObject , out status , out spSS );
				m_spSS = spSS;
				m_Status = status;
				m_Position = 0;
				m_HasData = true;
				}

			Result_Status = m_Status;
			Result_cbReaded = 0;

			// For a NULL value the status is returned with 0 bytes read.
			if/**/( m_spSS == null )
				return; // NULL

			// the bytes before dataOffset are read and dropped
			if/**/( m_Position < dataOffset )
				{
				// The scratch buffer holds at most 64 KiB. Skipping 200000 bytes from position 0
				// uses a 65536-byte buffer and reads 65536, 65536, 65536 and 3392 bytes.
				byte[] skipBuffer = new byte[ (int)Math.Min( 65536L , dataOffset - m_Position ) ];
				while/**/( m_Position < dataOffset )
					{
					int cb = (int)Math.Min( skipBuffer.Length , dataOffset - m_Position );
					int cbRead = Helper__Read( iColumn , ColumnInfo , Connection2 , comApiProvider , skipBuffer , 0 , cb );
					// Returns 0 bytes with the position left at the end of the value, so a later
					// smaller offset refetches the value.
					if/**/( cbRead == 0 )
						return; // dataOffset lies past the end of the value
					m_Position += cbRead;
					}
				}

			int total = 0;
			// A short read does not end the loop; only a read of 0 bytes does. With length 0
			// nothing is read, though the stream may still have been fetched above.
			while/**/( total < length )
				{
				int cbRead = Helper__Read( iColumn , ColumnInfo , Connection2 , comApiProvider , buffer , bufferOffset + total , length - total );
				if/**/( cbRead == 0 )
					break; // end of the value
				total += cbRead;
				m_Position += cbRead;
				}

			// May be less than length when the value ends first.
			Result_cbReaded = total;
			}

		/// <summary>
		/// A new storage object for the value, owned by the caller (GetStream).
		/// </summary>
		public void Exec ( int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset ,
			ref Core_BindingDataBuffer spCommonBufferForGetStorageObject ,
			out DBSTATUS Result_Status , out ISequentialStream Result_spSS )
			{
			// one storage object of a row at a time
			Helper__ResetValue();

			// The stream goes only to the caller and is not stored in m_spSS, so the next
			// offset-based read fetches the value again.
			Helper__GetSS( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor , pIRowset ,
				ref spCommonBufferForGetStorageObject , out Result_Status , out Result_spSS );
			}

		public void ResetValue ()
			{
			Helper__ResetValue();
			}

		public void Dispose ()
			{
			// The kept stream is released before the accessor bindings.
			this.Helper__ResetValue();
			Core_Bindings2 spBindings = Interlocked.Exchange( ref m_spBindings , null );

			if/**/( spBindings != null )
				spBindings.Dispose();
			}

		/// <summary>
		/// Pins the array and reads count bytes starting at offset; a failed call throws with the
		/// column and the current position.
		/// </summary>
		private unsafe int Helper__Read ( int iColumn , Core_ColumnInfo ColumnInfo , OleDbConnection Connection2 , IComApiProvider comApiProvider ,
			byte[] buffer , int offset , int count )
			{
			uint cbRead = 0;

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				fixed( byte* pBuffer = buffer )
					m_spSS.Read( comCallContext , (IntPtr)(pBuffer + offset) , (uint)count , out cbRead );

				OleDbConnection.Dangerous__ProcessResult_And_Throw( comCallContext , Connection2 , ErrSourceID.Core_ColumnValues__tagGetBytes ,
					ErrMessageID.data_reader__failed_to_read_bytes_from_ss__by_reason_6 ,
					iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name , m_Position , count );
				}

			// A stream that reports more bytes than were asked for raises an error instead of
			// moving the position past the data.
			if/**/( cbRead > (uint)count )
				{
				OleDbException exc = new OleDbException( HResultCode.E_FAIL , ErrSourceID.Core_ColumnValues__tagGetBytes , ErrMessageID.column_err__bug_check__incorrect_work_of_storage_object_7 );
				exc.push( ErrSourceID.Core_ColumnValues__tagGetBytes ).push( "Core_ColumnValues__tagGetBytes::Helper__Read" )
					.push( "ISequentialStream" ).push( offset ).push( count ).push( cbRead ).push( ColumnInfo.m_Name ).raise();
				}

			return (int)cbRead;
			}

		private void Helper__GetSS ( int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor , Core_ComWrapper_IRowset pIRowset ,
			ref Core_BindingDataBuffer spCommonBufferForGetStorageObject ,
			out DBSTATUS Result_Status , out ISequentialStream Result_spSS )
			{
			// The binding is built only on the first call; later calls reuse m_spBindings.
			Helper__CreateBinding( iColumn , ColumnInfo , Connection2 , comApiProvider , pIAccessor );
			// The shared buffer is created from this binding only when the caller's field is null;
			// every storage-object binding has the same layout.
			if/**/( spCommonBufferForGetStorageObject == null )
				Interlocked.CompareExchange( ref spCommonBufferForGetStorageObject , m_spBindings.CreateDataBuffer() , null );

			Core_BindingDataBuffer spBuffer = spCommonBufferForGetStorageObject;
			Core_Bindings2 spBindings = m_spBindings;
			Core_Binding Binding = spBindings[0];

			OleDbException tmpErrors = null;
			DBSTATUS tmpStatus = 0;
			t_com_ptr spUnk = null;

			using( t_com_call_ctx_std comCallContext = new t_com_call_ctx_std(comApiProvider) )
				{
				// Each flag records a step that was done, so the finally undoes only those steps.
				bool bindingsAddRef = false;
				bool bufferAddRef = false;
				bool dataRequested = false;

				RuntimeHelpers.PrepareConstrainedRegions();

				try
					{
					spBindings.DangerousAddRef( ref bindingsAddRef );
					spBuffer.DangerousAddRef( ref bufferAddRef );
					spBuffer.ZeroMemory();
					// Set before GetData, so the bound data in the buffer is released even if
					// GetData throws.
					dataRequested = true;

					pIRowset.GetData( comCallContext , spBindings.Dangerous_GetAccessorHandle() , spBuffer.Dangerous__GetPtrToData() );

					// Errors are collected rather than thrown here, so the finally can release the
					// buffer and bindings first.
					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__read_column_ss__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } );

					OleDbException additionalErrors = null;

					if/**/( !comCallContext.ResultErrorCode.oledb_failed() )
						{
						// the object is AddRef'ed by t_com_ptr; the buffer's reference goes in the finally
						BindService_ColumnGet__StorageObject.Instance.ReadFromBuffer( ColumnInfo , Binding , spBuffer.Dangerous__GetPtrToData() ,
							out spUnk , out tmpStatus , out additionalErrors );
						}

					tmpErrors = OleDbException.Append( ref errors , additionalErrors );
					}

				finally
					{
					// Releases the reference held in the buffer; spUnk keeps its own reference.
					if/**/( dataRequested )
						Binding.Core__ReleaseBindData( comApiProvider , spBuffer.Dangerous__GetPtrToData() );

					if/**/( bufferAddRef )
						spBuffer.DangerousRelease();

					if/**/( bindingsAddRef )
						spBindings.DangerousRelease();
					}
				}

			// An object that was got is disposed before the collected errors are raised.
			if/**/( tmpErrors != null )
				{
				DisposeUtils.Exec( spUnk );
				tmpErrors.raise();
				}

			Result_Status = tmpStatus;
			Result_spSS = null;

			// A NULL value returns its status with a null stream.
			if/**/( spUnk == null )
				return; // NULL

			// spUnk is disposed after the query; the ISequentialStream returned holds its own
			// reference.
			using( spUnk )
				{
				HResultCode hr;
				ISequentialStream spSS = ISequentialStream.FromComponent( spUnk , out hr );

				if/**/( hr.failed() )
					{
					DisposeUtils.Exec( spSS );
					ThrowError.CantQueryInterface( ErrSourceID.Core_ColumnValues__tagGetBytes , "ISequentialStream" , hr );
					}

				if/**/( spSS.IsInvalid )
					{
					DisposeUtils.Exec( spSS );
					ThrowError.QueryInterfaceReturnNullPtr( ErrSourceID.Core_ColumnValues__tagGetBytes , "ISequentialStream" , hr );
					}

				Result_spSS = spSS;
				}
			}

		private void Helper__CreateBinding ( int iColumn , Core_ColumnInfo ColumnInfo ,
			OleDbConnection Connection2 , IComApiProvider comApiProvider , IAccessor pIAccessor )
			{
			if/**/( this.m_spBindings != null )
				return;

			// Read-mode storage binding asking for ISequentialStream on this column's ordinal.
			Core_Binding Binding = BindService_ColumnGet__StorageObject.Instance.CreateBinding( (uint)StorageMode.READ , StdOleDbIID.IID_ISequentialStream );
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

					OleDbException errors = OleDbConnection.Dangerous__ProcessResult( comCallContext , Connection2 , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__create_single_column_bind_for_get_ss__by_reason_4 , new object[]{ iColumn , ColumnInfo.m_iOrdinal , ColumnInfo.m_Name } );

					// When the accessor reports errors and the binding's own status is not OK,
					// that status is added to the error.
					if/**/( comCallContext.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED &&
						Binding.Core__Status != DBBINDSTATUS.DBBINDSTATUS_OK
						)
						{
						errors.add_error( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__cant_create_bind_to_column_for_get_ss_4 );
						errors.push( iColumn ).push( Binding.iOrdinal ).push( ColumnInfo.m_Name ).push( Binding.Core__Status );
						}

					if/**/( errors != null )
						errors.raise();

					// An accessor handle that is still missing counts as a failure even when no
					// error was reported.
					if/**/( !spBindings.Dangerous_HasAccessorHandle() )
						{
						errors = new OleDbException( HResultCode.E_FAIL , ErrSourceID.OleDbDataReader , ErrMessageID.data_reader__got_null_haccessor_for_get_ss_3 );
						errors.push( iColumn ).push( ColumnInfo.m_iOrdinal ).push( ColumnInfo.m_Name );
						errors.raise();
						}

					// Stored only after every check has passed; the local is nulled so the catch
					// does not dispose bindings that are now kept.
					Interlocked.Exchange( ref m_spBindings , spBindings );
					spBindings = null;
					}

				catch
					{
					// Disposes bindings that were only partly built, unless they have already been
					// stored in the field.
					if ( this.m_spBindings == null && spBindings != null )
						spBindings.Dispose();
					throw;
					}
				}
			}

		private void Helper__ResetValue ()
			{
			// All fields are reset before the stream is disposed; the bindings are kept.
			ISequentialStream spSS = m_spSS;
			m_spSS = null;
			m_HasData = false;
			m_Status = 0;
			m_Position = 0;

			DisposeUtils.Exec( spSS );
			}
		}
	}
