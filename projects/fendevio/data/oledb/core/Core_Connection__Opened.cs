/*
 * Holds the open state of an OLE DB connection: a provider data source object, a session created
 * on demand, cached provider metadata, and the current local or distributed transaction. Three
 * static factories build an instance. One initializes an existing data source, one asks the
 * provider to create a new database, and one attaches to a native session the caller supplies.
 * Each factory ends by querying IDBInfo and starting the engine service provider. The public
 * overrides that do work take the component-life lock around a matching Implementation__ method,
 * and several implementations also serialize on m_DataSourceStateGuard. Closing or dropping the
 * database hands the owner connection a closed state object and disposes this one, which clears
 * and releases every held pointer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Transactions;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.engines;
using fendevio.data.oledb.core.engines.oledb;
using fendevio.data.oledb.core.schema.oledb;
using fendevio.data.oledb.core.schema.std;
using fendevio.data.oledb.structure;
#pragma warning disable 420

namespace fendevio.data.oledb.core
{
#pragma warning disable 420
	/// <summary>
	/// Connection state object constructed with ConnectionState.Open. It implements
	/// Structure_IComponentLifeTerminator so the life manager can report calls made after disposal
	/// and can run the teardown in ComponentLife__Terminator.
	/// </summary>
	internal sealed class Core_Connection__Opened : Core_Connection,
		 IDisposable,
		 Structure_IComponentLifeTerminator
	{
		#region Data

		/// <summary>
		/// Tracks disposal and in-flight calls. The public overrides that do real work lock it
		/// around their Implementation__ call, and Dispose hands this object to it as the
		/// terminator.
		/// </summary>
		private Structure_ComponentLifeManager						m_ComponentLifeManager;
		/// <summary>
		/// COM call provider given to every t_com_call_ctx_std created here. It is also passed to
		/// clones, local transactions, metadata caches and schema data readers.
		/// </summary>
		private IComApiProvider										m_ComApiProvider;
		/// <summary>
		/// Services value copied from the owner connection before the provider instance is created.
		/// Core_ProviderFactory.CreateInstance receives it by ref and may change it.
		/// </summary>
		private OleDbServices										m_Services;
		/// <summary>
		/// Options the connection was opened with. After an attach to a native session they are
		/// rebuilt from the data source's current properties instead.
		/// </summary>
		private Core_ConnectionOptions								m_ConnectionOptions;
		/// <summary>
		/// Main reference to the data source object. IDBInitialize, IDBInfo, IDBCreateSession and
		/// IDBDataSourceAdmin are all queried from it, and property reads and writes go through it.
		/// </summary>
		private IDBProperties										m_spIDBProperties;
		/// <summary>
		/// Optional pointer that stays null when the provider has no IDBInfo. In that case the
		/// keyword and literal caches are built from a null pointer.
		/// </summary>
		private IDBInfo												m_spIDBInfo;
		/// <summary>
		/// Provider CLSID, either returned by the factory or read through IPersist when attaching
		/// to a session. CloneSession copies it.
		/// </summary>
		private Guid												m_OleDbProviderClassID = Guid.Empty;
		/// <summary>
		/// Session wrapper, created lazily by Helper__InitByDemand__GetSessionData, or filled
		/// during creation by CreateNew and by a native-session attach. A database drop disposes
		/// and clears it before DestroyDataSource.
		/// </summary>
		private tagSessionData										m_pSessionData;
		/// <summary>
		/// Weak link to the current local transaction, so this connection does not keep an
		/// abandoned transaction alive. Helper__HasLocalTransaction reads it.
		/// </summary>
		private WeakReference										m_weakLocalTransaction;
		/// <summary>
		/// Main lock for data source state. It is also handed to each local transaction and
		/// returned by Dangerous__GetGuard, so related objects serialize on the same instance.
		/// </summary>
		private Core_MTGuard										m_DataSourceStateGuard = new Core_MTGuard();
		/// <summary>
		/// Created lazily by Helper__GetEnlistTransactionDataGuard. It guards publishing and
		/// removing m_EnlistTransactionData, so the transaction completion callback never needs
		/// m_DataSourceStateGuard.
		/// </summary>
		private Core_MTGuard										m_EnlistTransactionDataGuard;
		/// <summary>
		/// Distributed transaction currently enlisted, or null. It is only replaced or cleared with
		/// Interlocked.Exchange.
		/// </summary>
		private Core_EnlistTransactionData							m_EnlistTransactionData;
		/// <summary>
		/// Resources registered through Dangerous__AddResource. A nonzero active count blocks
		/// DropDatabase, and the list is cleared during teardown.
		/// </summary>
		private Core_ResourceList									m_Resources;
		// DataCache
		private Core_DataSourceInfo									m_DataCache__DataSourceInfo;
		/// <summary>
		/// Each m_DataCache__ field is filled on first use by its Helper__Get method with a
		/// compare-and-swap against null. CloneSession does not copy them, and they are cleared
		/// only during teardown.
		/// </summary>
		private Core_DataSourceInfo__IBP							m_DataCache__DataSourceInfo__IBP;
		private Core_DataSourceInfo__ISC							m_DataCache__DataSourceInfo__ISC;
		private Core_OleDbSchemaSupportList							m_DataCache__SchemaGuids;
		private Core_KeywordList									m_DataCache__Keywords;
		private Core_DbLiteralInfoList								m_DataCache__DbLiterals;
		/// <summary>
		/// Built from the schema GUID list, so filling it may first fill m_DataCache__SchemaGuids.
		/// </summary>
		private Core_MetaDataCollectionList							m_DataCache__MetaDataCollections;
		// Engines
		private EngineSvcProvider									m_EngineSvcProvider;

		#endregion Data

		// Construction/Destruction - Private
		private Core_Connection__Opened(
			IComApiProvider								comApiProvider
			) :
			base(ConnectionState.Open)
		{
			// Leaves the options, data source and session null; Helper__CreateFromSession fills
			// them in from the native session.
			this.m_ComApiProvider = comApiProvider;
		}
		private Core_Connection__Opened(
			IComApiProvider								comApiProvider,
			Core_ConnectionOptions						ConnectionOptions
			) :
			base(ConnectionState.Open)
		{
			// Used by Create, CreateNew and CloneSession, which already have their options in
			// hand.
			this.m_ComApiProvider = comApiProvider;
			this.m_ConnectionOptions = ConnectionOptions;
		}

		// Construction - Public - Static
		public static Core_Connection Create(
			[NotNull] OleDbConnection					ownerConnection,
			[NotNull] Core_ConnectionOptions			ConnectionOptions
			)
		{
			// The permission check uses the options and runs before any COM object is created.
			OleDbPermission.Demand_Open(ConnectionOptions);

			Core_Connection__Opened ret = null;//pragma_warning_disable_420
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// The instance is constructed first and initialized afterwards. If any later step
				// throws, the catch disposes the partly built instance so the pointers it already
				// holds are released before the exception propagates.
				ret = new Core_Connection__Opened(
					ownerConnection.Dangerous_GetComApiProviderForWork(),
					ConnectionOptions
				);
				ret.Helper__PostCreate(ownerConnection);
				// When Enlist is set and an ambient System.Transactions transaction exists, the
				// new connection joins it immediately. A failed join makes the whole open fail and
				// dispose the instance.
				if(ConnectionOptions.Enlist)
				{
					Transaction dtrans = Transaction.Current;
					if(dtrans != null)
					{
						ret.EnlistTransaction(ownerConnection, dtrans);//throw
					}
				}
			}
			catch
			{
				DisposeUtils.Exec(ret);//^^
				throw;
			}

			return ret;
		}
		/// <summary>
		/// Same flow as Create, but Helper__PostCreateNew has the provider create a new data source
		/// instead of initializing an existing one.
		/// </summary>
		public static Core_Connection CreateNew(
			[NotNull] OleDbConnection					ownerConnection,
			[NotNull] Core_ConnectionOptions			ConnectionOptions
			)
		{
			OleDbPermission.Demand_Open(ConnectionOptions);

			Core_Connection__Opened ret = null;//pragma_warning_disable_420
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				ret = new Core_Connection__Opened(
					ownerConnection.Dangerous_GetComApiProviderForWork(),
					ConnectionOptions
				);
				ret.Helper__PostCreateNew(ownerConnection);
				if(ConnectionOptions.Enlist)
				{
					Transaction dtrans = Transaction.Current;
					if(dtrans != null)
					{
						ret.EnlistTransaction(ownerConnection, dtrans);//throw
					}
				}
			}
			catch
			{
				DisposeUtils.Exec(ret);//^^
				throw;
			}

			return ret;
		}
		public static Core_Connection CreateFromNativeSession(
			[NotNull] OleDbConnection					ownerConnection,
			[NotNull] t_com_ptr_wrapper					nativeSession
			)
		{
			// Only the execute permission is demanded here, because there are no connection
			// options to check before the session has been read.
			OleDbPermission.Demand_Execute();
			if(nativeSession == null)
			{
				ThrowSysError.argument_is_null(ErrSourceID.OleDbConnection, "AttachToNativeSession", nameof(nativeSession));
			}

			Core_Connection__Opened ret = null;//pragma_warning_disable_420
			#pragma warning disable 168,219
			// DangerousAddRef sets this flag only once the reference is actually taken, so the
			// finally releases only what was acquired.
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				#pragma warning disable 168,219
				// Holds a reference on the caller's wrapper for the whole attach so its handle
				// cannot be released underneath. IsInvalid is checked only after that reference is
				// taken.
				nativeSession.DangerousAddRef(ref lockFlag);
				#pragma warning restore 168,219
				if(nativeSession.IsInvalid)
				{
					ThrowError.ArgError__NullPtrToComObject(ErrSourceID.OleDbConnection, "AttachToNativeSession", nameof(nativeSession));
				}
				// No options are passed in; Helper__CreateFromSession derives them from the data
				// source that owns the session.
				ret = new Core_Connection__Opened(
					ownerConnection.Dangerous_GetComApiProviderForWork()
				);
				ret.Helper__CreateFromSession(ownerConnection, nativeSession);//throw
			}
			catch
			{
				DisposeUtils.Exec(ret);//^^
				throw;
			}
			finally
			{
				if(lockFlag)
				{
					nativeSession.DangerousRelease();
				}
			}

			return ret;
		}

		// IDisposable
		public void Dispose()
		{
			// Disposal is delegated to the life manager, with this object acting as the
			// terminator.
			m_ComponentLifeManager.Dispose(this, true);
		}

		// Structure_IComponentLifeTerminator
		void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
		{
			// Raises the object-disposed error, naming the method that was called on the disposed
			// connection.
			ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.Core_Connection__Opened, ExecMethodName);
		}
		void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
		{
			// Only a disposing call tears anything down; a call with false does nothing here.
			if(disposing)
			{
				// Every field is swapped to null under the data-source guard, so code holding that
				// guard sees either the full state or none of it. The swapped-out wrappers are
				// disposed only after all fields are cleared.
				lock(m_DataSourceStateGuard)
				{
					Interlocked.Exchange(ref m_ComApiProvider, null);
					Interlocked.Exchange(ref m_Services, null);
					Interlocked.Exchange(ref m_ConnectionOptions, null);

					IDBProperties IDBPS = Interlocked.Exchange(ref m_spIDBProperties, null);
					IDBInfo IDBIS = Interlocked.Exchange(ref m_spIDBInfo, null);
					tagSessionData SD = Interlocked.Exchange(ref m_pSessionData, null);
					Interlocked.Exchange(ref m_weakLocalTransaction, null);
					// The enlisted transaction data and the session are disposed, but the cached
					// metadata and the engine service provider are only dropped, not disposed.
					Core_EnlistTransactionData ETD = Interlocked.Exchange(ref m_EnlistTransactionData, null);

					Interlocked.Exchange(ref m_DataCache__DataSourceInfo, null);
					Interlocked.Exchange(ref m_DataCache__DataSourceInfo__IBP, null);
					Interlocked.Exchange(ref m_DataCache__DataSourceInfo__ISC, null);
					Interlocked.Exchange(ref m_DataCache__SchemaGuids, null);
					Interlocked.Exchange(ref m_DataCache__Keywords, null);
					Interlocked.Exchange(ref m_DataCache__DbLiterals, null);
					Interlocked.Exchange(ref m_DataCache__MetaDataCollections, null);

					Interlocked.Exchange(ref m_EngineSvcProvider, null);

					DisposeUtils.Exec(IDBPS);
					DisposeUtils.Exec(IDBIS);
					DisposeUtils.Exec(SD);
					DisposeUtils.Exec(ETD);

					// Registered resources are removed while the guard is still held.
					m_Resources.Clear();
				}

				// The guards are cleared after the lock block ends because that block locks
				// m_DataSourceStateGuard itself. A later call to
				// Helper__GetEnlistTransactionDataGuard would create a fresh enlist guard.
				Interlocked.Exchange(ref m_DataSourceStateGuard, null);
				Interlocked.Exchange(ref m_EnlistTransactionDataGuard, null);
			}
		}

		/// <summary>
		/// Lets other components hold the life lock directly. lock_flag reports whether the lock
		/// was taken, and a set flag must be paired with ComponentLife__UnLock.
		/// </summary>
		public void ComponentLife__TryLock(ref bool lock_flag)
		{
			m_ComponentLifeManager.TryLock(this, ref lock_flag);
		}
		public void ComponentLife__UnLock()
		{
			m_ComponentLifeManager.UnLock(this);
		}
		
		// Debug services
		[Conditional("DEBUG")]
		public void Debug__ComponentLife__CheckLifeIsLock()
		{
		}
		[Conditional("DEBUG")]
		public static void Debug__ComponentLife__CheckLifeIsLock(Core_Connection__Opened CoreConnection2)
		{
		}

		// Core_Connection overrides - methods for Connection
		public override IComApiProvider GetComApiProvider(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			// Pattern shared by the locking overrides. Lock receives the method name for the
			// disposed-object error and sets lockFlag only when the lock is taken. The finally
			// unlocks only in that case, so a throw from Lock or from the implementation never
			// leaves the lock held.
			IComApiProvider ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetComApiProvider");
				ret = Implementation__GetComApiProvider();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}
		public override void SetComApiProvider(
			[NotNull] OleDbConnection					ownerConnection,
			IComApiProvider								comApiProvider
			)
		{
			// Always throws, because the COM API provider of an open connection cannot be
			// replaced; SetServices refuses the same way.
			ThrowSysError.invalid_operation(ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_change_com_api_provider_of_active_cn_0);
		}

		public override OleDbServices GetServices(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			OleDbServices ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetServices");
				ret = Implementation__GetServices();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}
		public override void SetServices(
			[NotNull] OleDbConnection					ownerConnection,
			OleDbServices								services
			)
		{
			ThrowSysError.invalid_operation(ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_change_services_of_active_cn_0);
		}
		public override Core_ConnectionOptions GetConnectionOptions()
		{
			Core_ConnectionOptions ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetConnectionOptions");
				ret = Implementation__GetConnectionOptions();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}
		/// <summary>
		/// The argument is ignored; the string comes from the stored options via
		/// GetUserConnectionString(true).
		/// </summary>
		public override string GetUserConnectionString(
			Core_ConnectionOptions						oledbConnectionOptions
			)
		{
			string ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetUserConnectionString");
				ret = Implementation__GetUserConnectionString();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}
		/// <summary>
		/// Always throws; the return statement only satisfies the method signature.
		/// </summary>
		public override Core_ConnectionOptions CreateNewConnectionOptions(string connectionString)
		{
			ThrowSysError.invalid_operation(ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_change_cn_str_of_active_cn_0);
			return null;
		}
		public override void OpenConnection(
			[NotNull] OleDbConnection					ownerConnection,
			[NotNull] Core_ConnectionOptions			connectionOptions
			)
		{
			// Opening again is rejected with a fixed HRESULT and the already-initialized message.
			// AttachToNativeSession and CreateDatabase reject the same way.
			ThrowSysError.invalid_operation(
				unchecked((HResultCode)0x80040E52),
				ErrSourceID.OleDbConnection,
				ErrMessageID.cn_err__cn_already_initialized_0);
			//Dont handle resources
		}
		public override void AttachToNativeSession(
			[NotNull] OleDbConnection					ownerConnection,
			[NotNull] t_com_ptr_wrapper					nativeSession
			)
		{
			ThrowSysError.invalid_operation(
				unchecked((HResultCode)0x80040E52),
				ErrSourceID.OleDbConnection,
				ErrMessageID.cn_err__cn_already_initialized_0);
		}
		public override void CreateDatabase(
			[NotNull] OleDbConnection					ownerConnection,
			[NotNull] Core_ConnectionOptions			connectionOptions
			)
		{
			ThrowSysError.invalid_operation(
				unchecked((HResultCode)0x80040E52),
				ErrSourceID.OleDbConnection,
				ErrMessageID.cn_err__cn_already_initialized_0);
			//Dont handle resources
		}

		/// <summary>
		/// Needs no lock because it reads no instance state: the clone starts out as a closed state
		/// object.
		/// </summary>
		public override Core_Connection CloneConnection()
		{
			// no locks
			return Core_Connection__Closed.GetPreviouslyOpened();
		}

		public override void ModifyDatabase(
			[NotNull] OleDbConnection					ownerConnection,
			string										databaseParameters
			)
		{
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "ModifyDatabase");
				Implementation__ModifyDatabase(ownerConnection, databaseParameters);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
		}
		/// <summary>
		/// Closing hands the owner a closed state object and disposes this one while the life lock
		/// is still held.
		/// </summary>
		public override void CloseConnection(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "CloseConnection");
				Implementation__CloseConnection(ownerConnection);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		/// <summary>
		/// Dropping refuses while resources are active. On success it ends the same way as closing,
		/// with the owner switched to a closed state and this object disposed.
		/// </summary>
		public override void DropDatabase(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "DropDatabase");
				Implementation__DropDatabase(ownerConnection);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		// Core_Connection overrides - methods for Command
		public override Core_Connection CloneSession()
		{
			// Gives commands a separate open state over the same data source; see
			// Implementation__CloneSession for what is shared and what is cloned.
			Core_Connection ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "CloneSession");
				ret = Implementation__CloneSession();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}

		// Core_Connection overrides - methods for Connection
		public override ConnectionState GetConnectionState()
		{
#pragma warning disable 168,219
			// Asks the provider for its live status instead of returning the Open state passed to
			// the base constructor.
			ConnectionState ret;
			bool lockFlag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetConnectionState");
				ret = Implementation__GetConnectionState();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
			return ret;
#pragma warning restore
		}
		/// <summary>
		/// connectionOptions is ignored; the name is read from the data source properties.
		/// </summary>
		public override string GetDatabase(Core_ConnectionOptions connectionOptions)
		{
#pragma warning disable 168,219
			string ret;
			bool lockFlag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetDatabase");
				ret = Implementation__GetDatabase();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
			return ret;
#pragma warning restore
		}
		public override string GetDataSource(Core_ConnectionOptions connectionOptions)
		{
#pragma warning disable 168,219
			string ret;
			bool lockFlag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetDataSource");
				ret = Implementation__GetDataSource();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
			return ret;
#pragma warning restore
		}

		public override string GetServerVersion(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			string ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetServerVersion");
				ret = Implementation__GetServerVersion(ownerConnection);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}
		/// <summary>
		/// Changes the current catalog on the open data source; empty names are rejected before any
		/// provider call.
		/// </summary>
		public override void ChangeDatabase(string databaseName)
		{
#pragma warning disable 168,219
			bool lockFlag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "ChangeDatabase");
				Implementation__ChangeDatabase(databaseName);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
#pragma warning restore
		}
		/// <summary>
		/// Also called by Create and CreateNew right after initialization, while the new object is
		/// not yet visible to anyone else.
		/// </summary>
		public override void EnlistTransaction(
			[NotNull] OleDbConnection					ownerConnection,
			Transaction									transaction
			)
		{
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "EnlistTransaction");
				Implementation__EnlistTransaction(ownerConnection, transaction);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
		}
		/// <summary>
		/// An Unspecified isolation level is turned into ReadCommitted by the implementation before
		/// the transaction is created.
		/// </summary>
		public override OleDbTransaction BeginTransaction(
			OleDbConnection								ownerConnection,
			System.Data.IsolationLevel								IsoLevel
			)
		{
			OleDbTransaction ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "BeginTransaction");
				ret = Implementation__BeginTransaction(ownerConnection, IsoLevel);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}

		/// <summary>
		/// Answers an OLE DB schema request either from cached provider metadata or from a provider
		/// schema rowset.
		/// </summary>
		public override DataTable GetOleDbSchemaTable(
			[NotNull] OleDbConnection					ownerConnection,
			Guid										schemaID,
			object[]									restrictions
			)
		{
			DataTable ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetOleDbSchemaTable");
				ret = Implementation__GetOleDbSchemaTable(ownerConnection, schemaID, restrictions);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}
		public override DataTable GetSchema(
			[NotNull] OleDbConnection					ownerConnection,
			string										collectionName,
			object[]									restrictionValues
			)
		{
			DataTable ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetSchema");
				ret = Implementation__GetSchema(ownerConnection, collectionName, restrictionValues);//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}

		// Core_Connection overrides - OleDb specific methods
		public override t_com_ptr GetNativeSession()
		{
			// Returns a clone of the session pointer and creates the session first if none exists.
			t_com_ptr ret;
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this, ref lockFlag, "GetNativeSession");
				ret = Implementation__GetNativeSession();//^^
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}

			return ret;
		}

		/// <summary>
		/// Runs as the System.Transactions completion handler. TryLock is used, and if it does not
		/// set lockFlag the event is skipped without throwing.
		/// </summary>
		private void DtcTransactionCompleteEvent(object sender, TransactionEventArgs e)
		{
			// Dont lock m_EnlistTransactionDataGuard

			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.TryLock(this, ref lockFlag);
				if(lockFlag)
				{
					Implementation__DtcTransactionCompleteEvent(sender, e);//^^
				}
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		//////////////////////////////////////// - Dangerous methods -//////////////////////////////////////

		public IComApiProvider Dangerous__GetComApiProvider()
		{
			// The Dangerous__ members take no life lock. Callers are expected to already hold it
			// or otherwise keep this object alive.
			return m_ComApiProvider;
		}

		public Core_MTGuard Dangerous__GetGuard()
		{
			return m_DataSourceStateGuard;
		}
		/// <summary>
		/// With no connection a new, unshared guard is returned, so locking it serializes nothing
		/// with any other object.
		/// </summary>
		public static Core_MTGuard Dangerous__GetGuardOrCreateNew(Core_Connection__Opened CoreConnection2)
		{
			if(CoreConnection2 != null)
			{
				return CoreConnection2.Dangerous__GetGuard();
			}
			else
			{
				return new Core_MTGuard();
			}
		}

		/////////////////////////////////////////////
		public void Dangerous__AddResource([NotNull] Core_IResourceController pResourceController)
		{
			m_Resources.Add(pResourceController);
		}
		/// <summary>
		/// With a null connection, registration does nothing.
		/// </summary>
		public static void Dangerous__AddResource(Core_Connection__Opened CoreConnection2, Core_IResourceController pResourceController)
		{
			if(CoreConnection2 != null)
			{
				CoreConnection2.Dangerous__AddResource(pResourceController);
			}
		}
		/////////////////////////////////////////////
		public IDBCreateCommand Dangerous__GetIDBCreateCommand__optional()
		{
			// May create the session on first use. The result is null when the session does not
			// expose IDBCreateCommand.
			return Helper__InitByDemand__GetSessionData().Get__IDBCreateCommand__optional();
		}

		/////////////////////////////////////////////
		public bool Dangerous__HasActiveLocalTransaction()
		{
			return Helper__HasLocalTransaction();
		}

		/////////////////////////////////////////////
		public Guid Dangerous__GetOleDbProviderClassID()
		{
			return m_OleDbProviderClassID;
		}

		/////////////////////////////////////////////
		public Core_DataSourceInfo Dangerous__GetDataSourceInfo(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			// These accessors forward to the lazy cache getters further down, so the first call
			// may query the provider.
			return Helper__GetDataSourceInfo(ownerConnection);
		}
		public Core_DataSourceInfo__IBP Dangerous__GetDataSourceInfo__IBP(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			return Helper__GetDataSourceInfo__IBP(ownerConnection);
		}
		public Core_DataSourceInfo__ISC Dangerous__GetDataSourceInfo__ISC(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			return Helper__GetDataSourceInfo__ISC(ownerConnection);
		}
		public Core_DbLiteralInfoList Dangerous__GetDbLiterals(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			return Helper__GetDbLiterals(ownerConnection);
		}

		/////////////////////////////////////////////
		public EngineSvcProvider Dangerous__GetEngineSvcProvider()
		{
			return Helper__GetEngineSvcProvider();
		}

		/////////////////////////////////////////////
		public Core_OleDbSchemaSupportList Dangerous__GetSchemaGuids(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			return Helper__GetSchemaGuids(ownerConnection);
		}
		public Core_KeywordList Dangerous__GetKeywords(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			return Helper__GetKeywords(ownerConnection);
		}

		/////////////////////////////////////////////
		public Core_DataReader__FromRowset Dangerous__GetSchemaDataReader(
			[NotNull] OleDbConnection					ownerConnection,
			Guid										schemaID,
			string										schemaName,
			object[]									restrictions
			)
		{
			return Helper__GetSchemaDataReader(ownerConnection, schemaID, schemaName, restrictions);
		}

		public DataTable Dangerous__BuildOleDbSchema__FromProvider__Impl(
			[NotNull] OleDbConnection					ownerConnection,
			Guid										schema,
			object[]									restrictions,
			string										schemaName
			)
		{
			return Helper__BuildOleDbSchema__FromProvider__Impl(ownerConnection, schema, restrictions, schemaName);
		}

		/////////////////////////////////////////////
		public Core_MetaDataCollectionList Dangerous__GetMetaDataCollections(
			[NotNull] OleDbConnection					ownerConnection
			)
		{
			return Helper__GetMetaDataCollections(ownerConnection);
		}

		//////////////////////////////////////// - Implementation methods -//////////////////////////////////////
		private IComApiProvider Implementation__GetComApiProvider()
		{
			return m_ComApiProvider;
		}

		private OleDbServices Implementation__GetServices()
		{
			return m_Services;
		}

		private Core_ConnectionOptions Implementation__GetConnectionOptions()
		{
			return m_ConnectionOptions;
		}

		private string Implementation__GetUserConnectionString()
		{
			return m_ConnectionOptions.GetUserConnectionString(true);
		}

		private void Implementation__ModifyDatabase([NotNull] OleDbConnection	ownerConnection, string	databaseParameters)
		{
			// Parses databaseParameters into named data source properties and passes them to
			// IDBDataSourceAdmin.ModifyDataSource. Afterwards it reads back each property's status
			// so a failure can name the first rejected property.
			OleDbPermission.Demand_Execute();

			// Modification
			IDBDataSourceAdmin pDBDataSourceAdmin = null;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				//--------------
				Helper__Query__IDBDataSourceAdmin(out pDBDataSourceAdmin);

				//--------------
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					ParameterList paramList = null;
					// A null or empty string, or one that parses to no items, results in a
					// ModifyDataSource call with no property sets at all.
					if(!String.IsNullOrEmpty(databaseParameters))
					{
						paramList = new ParameterList(databaseParameters);
						if(paramList.Empty())
						{
							paramList = null;//Dont process
						}
					}

					//--------------
					if(paramList == null)
					{
						// Empty set
						pDBDataSourceAdmin.ModifyDataSource(
							call_ctx,
							0,
							IntPtr.Zero
						);
						// Any failure of that empty modification is raised directly, with the
						// provider's reason.
						OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_modify_data_source__by_reason_1);//throw
					}
					else
					{
						// Valid paramList
						Core_DbAdminDataSourcePropDescrs PropDescrs = new Core_DbAdminDataSourcePropDescrs(
							ErrSourceID.OleDbConnection,
							call_ctx,
							pDBDataSourceAdmin
						);//throw

						// Each parameter name is looked up in the provider's descriptions sorted
						// by name. A match becomes a property entry whose value is converted to
						// the described type, and an unknown name throws invalid-argument naming
						// that parameter.
						var propSetList = new List<TDBProperty>();
						for(int i = 0, iN = paramList.Size(); i != iN; ++i)
						{
							ParameterListItem param = paramList[i];
							// srch.result is false when no description matches the name under the
							// name comparer.
							SearchResult<int> srch = LowerSearch.Exec(
								PropDescrs.m_PropDescriptions_ByName, param.Name,
								PropDescrs.m_PropertyComparer_ByName
							);
							if(srch.result)
							{
								var propDescr = PropDescrs.m_PropDescriptions_ByName[srch.position];
								var propSet = new TDBProperty();
								propSet.id = propDescr.id;
								propSet.value = Core_PropertyValueConverter.ConvertToRequiredType(
									ErrSourceID.OleDbConnection,
									propDescr,
									param.Value
								);//throw
								propSet.status = 0;
								propSet.options = 0;
								propSetList.Add(propSet);
							}
							else
							{
								Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
									HResultCode.E_INVALIDARG,
									ErrSourceID.OleDbConnection, ErrMessageID.cn_err__unk_data_source_param_1
								);
								ErrRec.push(param.Name);
								ThrowSysError.invalid_arg(ErrRec, "databaseParameters");
							}
						}
						propSetList.Sort(PropDescrs.m_PropertyComparer_ByID);

						//--------------
						using(TDBPropertySet_Buffer2 Buf__PropSetList = TDBPropertySet_Buffer2.Create(call_ctx, propSetList))
						{
							pDBDataSourceAdmin.ModifyDataSource(
								call_ctx,
								Buf__PropSetList.PropSetCount,
								Buf__PropSetList.DangerousGetHandle()
							);

							// GetStatus copies each property's status back into propSetList, which
							// the error path below inspects.
							Buf__PropSetList.GetStatus(propSetList);
						}
						// Returns the exception without raising it, so advice can be attached
						// before it is thrown.
						OleDbException opt__ExErr = OleDbConnection.Dangerous__ProcessResult(
							call_ctx, ownerConnection,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_modify_data_source__by_reason_1
						);//may_throw_here(, by_reason)
						if(opt__ExErr != null)
						{
							// Add advice text
							if(call_ctx.ResultErrorCode == HResultCode.DB_E_ERRORSOCCURRED)
							{
								// With DB_E_ERRORSOCCURRED only the first property whose status is
								// not OK is reported. Example: with three entries where the second
								// is rejected, one advice record carries the second property's ID,
								// name and status, and the loop stops there.
								Int32 cProps = propSetList.Count;
								for(Int32 iProp = 0; iProp != cProps; ++iProp)
								{
									if(propSetList[iProp].status != DBPROPSTATUS.DBPROPSTATUS_OK)
									{
										// The failing ID is looked up in the by-ID description
										// list to recover the property's name.
										var bres = LowerSearch.Exec(PropDescrs.m_PropDescriptions_ByID, propSetList[iProp].id, PropDescrs.m_PropertyComparer_ByID);
										opt__ExErr.add_error(call_ctx.ResultErrorCode, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__problem_with_install_database_param_values_4);
										var propDescr = PropDescrs.m_PropDescriptions_ByID[bres.position];
										opt__ExErr.push2(propDescr.id).push(propDescr.name).push(propSetList[iProp].status);
										break;
									}
								}
							}
							opt__ExErr.raise();
						}
					}
				}
			}
			finally
			{
				// The admin interface is released whether the modification succeeded or threw.
				DisposeUtils.Exec(ref pDBDataSourceAdmin);
			}
		}

		private void Implementation__CloseConnection([NotNull] OleDbConnection ownerConnection)
		{
			// A null owner skips the swap; this object is then only disposed.
			if(ownerConnection != null)
			{
				OleDbPermission.Demand_Execute();

				// The owner receives the closed state object before this one is disposed, so calls
				// through the owner stop reaching this object.
				ownerConnection.Dangerous_ReplaceCoreConnection(
					Core_Connection__Closed.GetPreviouslyOpened(),
					this,
					resetOptions: false
				);
			}

			this.Dispose();
		}

		private void Implementation__DropDatabase([NotNull] OleDbConnection ownerConnection)
		{
			OleDbPermission.Demand_Execute();

			// Implement
			lock(m_DataSourceStateGuard)
			{
				// Check the initial state
				UInt64 activeResCount = m_Resources.GetActiveResourceCount();
				// Any active registered resource blocks the drop, and the error reports how many
				// there are.
				if(activeResCount > 0)
				{
					Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
						unchecked((HResultCode)0x80040E05),
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_drop_database__cn_has_active_resources_1
					);
					ErrRec.push(activeResCount);
					ThrowSysError.invalid_operation(ErrRec);
				}

				// Query interface
				IDBDataSourceAdmin pDBDataSourceAdmin = null;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					Helper__Query__IDBDataSourceAdmin(out pDBDataSourceAdmin);

					// Drop
					DisposeUtils.Exec(ref m_pSessionData);//We surely dont use this session object any more

					using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
					{
						// DestroyDataSource runs only after this connection's own session has been
						// released. If it fails, the exception leaves this object open and still
						// attached to the owner, and a later call creates a fresh session on
						// demand.
						pDBDataSourceAdmin.DestroyDataSource(call_ctx);
						OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_drop_database__by_reason_1);//may_throw_here(, by_reason)
					}
				}
				finally
				{
					DisposeUtils.Exec(ref pDBDataSourceAdmin);
				}

				// Finish
				Helper__DropDatabase__SwitchToPreviouslyOpened_And_Dispose(ownerConnection);
			}
		}

		/// <summary>
		/// The clone shares the provider, options, services, provider CLSID and engine service
		/// provider by reference. It receives its own clones of IDBProperties and, when present,
		/// IDBInfo, while its session and metadata caches start out empty.
		/// </summary>
		private Core_Connection Implementation__CloneSession()
		{
			Core_Connection__Opened ret = null;//pragma_warning_disable_420
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Trivial clonning
				ret = new Core_Connection__Opened(m_ComApiProvider, m_ConnectionOptions);

				// Setup
				ret.m_OleDbProviderClassID = m_OleDbProviderClassID;
				ret.m_Services = m_Services;
				ret.m_EngineSvcProvider = m_EngineSvcProvider;

				// IDBProperties must exist here, whereas IDBInfo may be absent and is cloned only
				// when present.
				ret.m_spIDBProperties = m_spIDBProperties.Clone();
				if(m_spIDBInfo != null)
				{
					ret.m_spIDBInfo = m_spIDBInfo.Clone();
				}
				// Cached schema data will be built on demand - it is not necessary copy it

			}
			catch
			{
				DisposeUtils.Exec(ret);//^^
				throw;
			}

			return ret;
		}

		private ConnectionState Implementation__GetConnectionState()
		{
			// Every exception raised inside is wrapped by the outer catch with the
			// cannot-detect-status message, including the unexpected-value error built below.
			try
			{
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					// Read through Helper__ReadPropertyValue, so a status other than OK has
					// already thrown at this point.
					TDBProperty __PropIDBStates = Helper__ReadPropertyValue(call_ctx, Core_OleDbPropID.Info.ConnectionState);

					OleDbException excToAdd = null;
					// A null value, or one outside the three known statuses, falls through to the
					// unexpected-value error. A boxed value that cannot be unboxed to the enum
					// gives InvalidCastException, which becomes the base of that error.
					if(__PropIDBStates.value != null)
					{
						try
						{
							switch((DBPROPVAL__CONNECTIONSTATUS)__PropIDBStates.value)
							{
							case DBPROPVAL__CONNECTIONSTATUS.DBPROPVAL_CS_UNINITIALIZED:
								return ConnectionState.Closed;//OLE DB initializes the data source object to this indicator

							case DBPROPVAL__CONNECTIONSTATUS.DBPROPVAL_CS_INITIALIZED:
								return ConnectionState.Open;

							case DBPROPVAL__CONNECTIONSTATUS.DBPROPVAL_CS_FAILED:
								return ConnectionState.Broken;
							}
						}
						catch(System.InvalidCastException ex)
						{
							excToAdd = new OleDbException(ex);
						}
					}
					if(excToAdd == null)
					{
						excToAdd = new OleDbException(HResultCode.E_FAIL);
					}
					excToAdd.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.prop_err__unexpected_prop_value_3);
					excToAdd.push2(Core_OleDbPropID.Info.ConnectionState).push_object(__PropIDBStates.value);

					excToAdd.raise();
				}
			}
			catch(Exception ex)
			{
				OleDbException ExecGlobalWrapper = new OleDbException(ex);
				ExecGlobalWrapper.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_detect_cn_status_0);
				ExecGlobalWrapper.raise();
			}

			// Default
			return ConnectionState.Closed;
		}

		/// <summary>
		/// CurrentCatalog is preferred, and InitialCatalog is read only when the provider reports
		/// CurrentCatalog as NOTSUPPORTED. Example: a provider lacking CurrentCatalog but with
		/// InitialCatalog set returns that catalog name; with neither supported the result is an
		/// empty string.
		/// </summary>
		private string Implementation__GetDatabase()
		{
			String ret = null;
			try
			{
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					TDBProperty PropVal = Helper__TryToReadPropertyValue(call_ctx, Core_OleDbPropID.DataSource.CurrentCatalog);
					if(PropVal == null)
					{
						PropVal = Helper__TryToReadPropertyValue(call_ctx, Core_OleDbPropID.Init.InitialCatalog);
					}

					//--------------
					if(PropVal != null)
					{
						ret = Convert.ToString(PropVal.value, CultureInfo.InvariantCulture);
					}

					// Dont normalize
					ret = StringUtils.ValueOrEmpty(ret);//never return null
				}
			}
			catch(Exception ex)
			{
				OleDbException ExecGlobalWrapper = new OleDbException(ex);
				ExecGlobalWrapper.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
				ExecGlobalWrapper.push("Database").raise();
			}

			return ret;
		}
		/// <summary>
		/// Same two-step read as Implementation__GetDatabase: the DataSource init property first,
		/// then the data source name info property, with an empty string when neither is supported.
		/// </summary>
		private string Implementation__GetDataSource()
		{
			String ret = null;
			try
			{
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					TDBProperty PropVal = Helper__TryToReadPropertyValue(call_ctx, Core_OleDbPropID.Init.DataSource);
					if(PropVal == null)
					{
						PropVal = Helper__TryToReadPropertyValue(call_ctx, Core_OleDbPropID.Info.DataSourceName);
					}
					
					//--------------
					if(PropVal != null)
					{
						ret = Convert.ToString(PropVal.value, CultureInfo.InvariantCulture);
					}

					// Dont normalize
					ret = StringUtils.ValueOrEmpty(ret);//never return null
				}
			}
			catch(Exception ex)
			{
				OleDbException ExecGlobalWrapper = new OleDbException(ex);
				ExecGlobalWrapper.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
				ExecGlobalWrapper.push("DataSource").raise();
			}

			return ret;
		}

		private string Implementation__GetServerVersion(OleDbConnection ownerConnection)
		{
			// Uses the cached data source info, building it on first use. A null DBMS version
			// yields null rather than an empty string.
			var _DBMS_Version = Helper__GetDataSourceInfo(ownerConnection).Get__DBMS_Version_N();
			return _DBMS_Version.IsNull ? null : _DBMS_Version.Value;
		}

		private void Implementation__ChangeDatabase(string databaseName)
		{
			OleDbPermission.Demand_Execute();

			// Implement
			if(String.IsNullOrEmpty(databaseName))
			{
				ThrowSysError.invalid_arg(
					null,
					ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_set_empty_database_name_0
				);
			}

			//--------------
			try
			{
				// Helper__WritePropertyValue throws on a failed call or a non-OK property status,
				// and the catch wraps either one with the requested database name.
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					Helper__WritePropertyValue(call_ctx, Core_OleDbPropID.DataSource.CurrentCatalog, 0, databaseName);//throw
				}
			}
			catch(Exception ex)
			{
				OleDbException ExecGlobalWrapper = new OleDbException(ex);
				ExecGlobalWrapper.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_change_current_database_1);
				ExecGlobalWrapper.push(databaseName).raise();
			}
		}

		private void Implementation__EnlistTransaction([NotNull] OleDbConnection ownerConnection, Transaction transaction)
		{
			OleDbPermission.Demand_Execute();

			// Implement
			if(transaction == null)
			{
				ThrowSysError.argument_is_null(ErrSourceID.OleDbConnection, "EnlistTransaction", nameof(transaction));
			}

			// All checks and the join run under the main guard, so two enlistments on this
			// connection cannot interleave.
			lock(m_DataSourceStateGuard)
			{
				// Analyze new transaction
				#region Test new transaction
				Core_EnlistTransactionData transactionData = m_EnlistTransactionData;//atomic read
				// An existing enlistment decides the outcome: Equal returns early, AlreadyEnlisted
				// throws, and CanEnlist lets the join proceed. Any other result also proceeds.
				if(transactionData != null)
				{
					Core_EnlistTransactionData.tagTestResult testRes = transactionData.TestNewTransaction(transaction);
					switch(testRes)
					{
					case Core_EnlistTransactionData.tagTestResult.TestResult__CanEnlist:
						break;
					case Core_EnlistTransactionData.tagTestResult.TestResult__Equal:
						// Nothing to do - Transaction is enlisted
						return;
					case Core_EnlistTransactionData.tagTestResult.TestResult__Err_AlreadyEnlisted:
						// There are another transaction already enlisted on the same session object - cant enlist yet another transaction
						Helper__ThrowError__AlreadyEnlisted();
						return;
					}
				}
				#endregion Test new transaction

				//--------------
				if(Helper__HasLocalTransaction())
				{
					// Session object is enslaved by a local transaction, so cant enlist any distributed transaction
					Helper__ThrowError__CantEnlist_HasLocalTr();//throw
				}

				//--------------
				ITransactionJoin pITransactionJoin__optional = Helper__InitByDemand__GetSessionData().
					Get__ITransactionJoin__optional();
				// A session without ITransactionJoin means the provider cannot join distributed
				// transactions.
				if(pITransactionJoin__optional == null)
				{
					ThrowSysError.invalid_operation(ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_enlist_trans__provider_not_support_dtc_0);
				}

				//--------------
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					Core_EnlistTransactionData new_pTransactionData = null;//pragma_warning_disable_420
					// JoinTransaction sets this flag, and the catch uses it to decide whether the
					// join must be undone.
					bool fWasEnlisted = false;
					// Proceed
					RuntimeHelpers.PrepareConstrainedRegions();
					try
					{
						Core_EnlistTransactionData.Create(transaction, ref new_pTransactionData);//throw

						#region Call DTC to join transaction
						// The DTC transaction is taken from the clone kept in the new enlist data,
						// not from the caller's Transaction object.
						IDtcTransaction pIDtcTransaction = TransactionInterop.GetDtcTransaction(new_pTransactionData.GetClonedTransaction());
						if(pIDtcTransaction == null)
						{
							Helper__ThrowBugCheck__CantEnlist_NullPtrToDtcTr();//throw
						}
						pITransactionJoin__optional.JoinTransaction(
							call_ctx,
							pIDtcTransaction,
							-1,//ISOLATIONLEVEL_UNSPECIFIED
							0,
							null,
							ref fWasEnlisted
						);
						OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_enlist_trans__by_reason_1);//throw, by_reason
						#endregion Call DTC to join transaction

						#region Set transaction as ENLISTED
						// The completion handler is attached to the cloned transaction, not to the
						// caller's object.
						new_pTransactionData.GetClonedTransaction().TransactionCompleted += new TransactionCompletedEventHandler(DtcTransactionCompleteEvent);

						// Publishing happens in the finally of an empty try under the enlist
						// guard. That keeps the exchange and the clearing of the local variable
						// together, so the catch below never disposes data that is already
						// published.
						lock(Helper__GetEnlistTransactionDataGuard())
						{
							#pragma warning disable 168,219
							RuntimeHelpers.PrepareConstrainedRegions();
							#pragma warning restore 168,219
							try
							{
							}
							finally
							{
								Interlocked.Exchange(ref m_EnlistTransactionData, new_pTransactionData);//atomic write
								new_pTransactionData = null;//MDAC_54090
							}
						}
						#endregion Set transaction as ENLISTED
					}
					catch
					{
						// Only data that was never published arrives here as non-null. A join that
						// succeeded is reverted by calling JoinTransaction with a null
						// transaction, and the data is then disposed.
						if(new_pTransactionData != null)
						{
							#region Undo transaction enlistment
							// If JoinTransaction() returns TRUE in *pfWasEnlisted, call DtcGetTransaction() 
							// with NULL parameters to undo the effects of JoinTransaction(). 
							// See ITransactionJoin::JoinTransaction() remarks:
							// http://msdn.microsoft.com/en-us/library/ms716909(VS.85).aspx
							if(fWasEnlisted)
							{
								bool fUnused = false;
								pITransactionJoin__optional.JoinTransaction(
									call_ctx,
									null,
									-1,//ISOLATIONLEVEL_UNSPECIFIED
									0,
									null,
									ref fUnused
								);
							}
							#endregion Undo transaction enlistment

							// Dispose
							new_pTransactionData.Dispose();
						}
						throw;//rethrow
					}
				}
			}
		}

		private OleDbTransaction Implementation__BeginTransaction(
			OleDbConnection ownerConnection, System.Data.IsolationLevel IsoLevel)
		{
			OleDbPermission.Demand_Execute();

			if(IsoLevel == System.Data.IsolationLevel.Unspecified)
			{
				// MDAC39971 - default to read committed if nothing is specified.
				IsoLevel = System.Data.IsolationLevel.ReadCommitted;
			}

			// Implement
			OleDbTransaction ret = null;
			// Under the main guard, the session must expose both ITransactionLocal and
			// ITransactionObject, and only one live local transaction is allowed at a time.
			lock(m_DataSourceStateGuard)
			{
				// Query ITransactionObject
				tagSessionData SessionData = Helper__InitByDemand__GetSessionData();

				ITransactionLocal spITransactionLocal__optional = SessionData.Get__ITransactionLocal__optional();
				if(spITransactionLocal__optional == null)
				{
					ThrowSysError.not_supported(new Core_ExceptionRecord(
						HResultCode.DB_E_NOTSUPPORTED,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__local_trans_not_supported_0
					));
				}

				ITransactionObject spITransactionObject__optional = SessionData.Get__ITransactionObject__optional();
				if(spITransactionObject__optional == null)
				{
					ThrowSysError.not_supported(new Core_ExceptionRecord(
						HResultCode.DB_E_NOTSUPPORTED,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__local_trans_not_supported_0
					));
				}

				// A transaction that was collected or detached no longer counts, so a new one can
				// start once the previous one has finished.
				if(Helper__HasLocalTransaction())
				{
					ThrowSysError.invalid_operation(ErrSourceID.OleDbConnection, ErrMessageID.cn_err__parallel_trans_not_supported_0);
				}

				//--------------
				#pragma warning disable 168,219
				RuntimeHelpers.PrepareConstrainedRegions();
				#pragma warning restore 168,219
				try
				{
					// Add new local transaction
					ret = OleDbTransaction.Create(
						ownerConnection, null, this,
						m_ComApiProvider, m_DataSourceStateGuard,
						spITransactionLocal__optional, spITransactionObject__optional,
						IsoLevel
					);//throw
					// The transaction shares this connection's COM provider and main guard; this
					// connection keeps only a weak reference to it.
					m_weakLocalTransaction = new WeakReference(ret, trackResurrection: false);
				}
				catch
				{
					// On failure the weak link is cleared, so Helper__HasLocalTransaction reports
					// no transaction.
					m_weakLocalTransaction = null;
					DisposeUtils.Exec(ret);//for safity
					throw;
				}
			}

			return ret;
		}

		private DataTable Implementation__GetOleDbSchemaTable(
			[NotNull] OleDbConnection					ownerConnection,
			Guid										schemaID,
			object[]									restrictions
			)
		{
			OleDbPermission.Demand_Execute();

			// Implement
			DataTable ret = null;
			// Three schema GUIDs are answered from cached provider metadata; every other GUID is
			// read from a provider schema rowset into a DataTable.
			lock(m_DataSourceStateGuard)
			{
				try
				{
					if(schemaID == OleDbSchemaGuid.SchemaGuids)
					{
						ret = tagOleDbSchemaBuilder__SchemaGuids.build(ownerConnection, this, restrictions);
					}
					else if(schemaID == OleDbSchemaGuid.DbInfoKeywords)
					{
						ret = tagOleDbSchemaBuilder__DbInfoKeywords.build(ownerConnection, this, restrictions);
					}
					else if(schemaID == OleDbSchemaGuid.DbInfoLiterals)
					{
						ret = tagOleDbSchemaBuilder__DbInfoLiterals.build(ownerConnection, this, restrictions);
					}
					else
					{
						ret = tagOleDbSchemaBuilder__FromProvider.build(ownerConnection, this, schemaID, restrictions);
					}
				}
				catch(OleDbException ex)
				{
					// Only OleDbException is wrapped with the schema name here; other exception
					// types pass through unchanged.
					OleDbException ExecGlobalWrapper = new OleDbException(ex);
					ExecGlobalWrapper.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_build_oledb_schema_1);
					ExecGlobalWrapper.push(Schema_OleDb__Utils.GetSchemaName(schemaID)).raise();
				}
			}
			return ret;
		}

		private DataTable Implementation__GetSchema(
			[NotNull] OleDbConnection					ownerConnection,
			string										collectionName,
			object[]									restrictionValues
			)
		{
			OleDbPermission.Demand_Execute();

			// Args
			if(collectionName == null)
			{
				ThrowSysError.argument_is_null(ErrSourceID.OleDbConnection, "GetSchema", nameof(collectionName));
			}

			// Implement
			lock(m_DataSourceStateGuard)
			{
				// The metadata collection list is built on first use, and the collection is found
				// by name.
				Schema_Std__Descr MetaDataCollectionDescr = Helper__GetMetaDataCollections(ownerConnection).Find(collectionName);
				if(MetaDataCollectionDescr == null)
				{
					Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
						HResultCode.E_INVALIDARG,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__unknown_metadata_collection_1
					);
					ErrRec.push(collectionName);
					ThrowSysError.invalid_arg(ErrRec, "collectionName");
				}

				// A null restriction array is allowed. More values than the collection declares
				// fails: four values for a collection with three restrictions throws, while three
				// or fewer pass.
				if(restrictionValues != null && MetaDataCollectionDescr.NumberOfRestrictions < restrictionValues.Length)
				{
					Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
						HResultCode.E_INVALIDARG,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__too_big_number_of_restriction_values_for_metadata_collection_3
					);
					ErrRec.push(MetaDataCollectionDescr.Name).push(restrictionValues.Length).push(MetaDataCollectionDescr.NumberOfRestrictions);
					ThrowSysError.invalid_arg(ErrRec, "restrictionValues");
				}

				//--------------
				DataTable ret = null;
				try
				{
					// The collection descriptor carries its own builder, which receives this
					// connection and the restriction values.
					ret = MetaDataCollectionDescr.CollectionBuilder(ownerConnection, this, MetaDataCollectionDescr, restrictionValues);//throw
				}
				catch(OleDbException ex)
				{
					OleDbException ExecGlobalWrapper = new OleDbException(ex);
					ExecGlobalWrapper.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_build_metadata_collection_1);
					ExecGlobalWrapper.push(MetaDataCollectionDescr.Name).raise();
				}
				return ret;
			}
		}

		private t_com_ptr Implementation__GetNativeSession()
		{
			// Session creation and the pointer clone happen under the main guard.
			OleDbPermission.Demand_Execute();

			// Implement
			lock(m_DataSourceStateGuard)
			{
				// Get ExtraData
				tagSessionData SessionData = Helper__InitByDemand__GetSessionData();//throw

				// Peek session
				return SessionData.Get__UnkSession().Clone();
			}
		}

		private void Implementation__DtcTransactionCompleteEvent(object sender, TransactionEventArgs e)
		{
			// Dangerous

			// Check whether it is enlisted transaction
			Transaction olDtrans = e.Transaction;
			// Only the enlist guard is taken here, not the main guard. The data is removed only
			// when the completed transaction is the enlisted one, so a late event for an older
			// transaction leaves a newer enlistment in place.
			lock(Helper__GetEnlistTransactionDataGuard())
			{
				Core_EnlistTransactionData transactionData = m_EnlistTransactionData;
				if(transactionData != null)
				{
					if(transactionData.IsOurTransaction(olDtrans))
					{
						#pragma warning disable 168,219
						// The empty try, with the removal in its finally, keeps the exchange and
						// the dispose together.
						RuntimeHelpers.PrepareConstrainedRegions();
						#pragma warning restore 168,219
						try
						{
						}
						finally
						{
							// Remove transaction data
							DisposeUtils.Exec(Interlocked.Exchange(ref m_EnlistTransactionData, null));
						}
					}
				}
			}
		}
		private void Helper__PostCreate(OleDbConnection ownerConnection)
		{
			using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
			{
				object __hProvider = null;
				Core_ProviderInitServices InitSvc = null;
				IDBInitialize pDBInitialize = null;

				t_com_ptr spUnkDataSource = null;//pragma_warning_disable_420
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					//--------------
					m_Services = ownerConnection.Dangerous_GetServices();//Must be set before other internal properties !!!
					// CreateInstance produces the provider handle, the provider CLSID, the data
					// source object and the init services. m_Services may be changed through its
					// ref parameter.
					Core_ProviderFactory.CreateInstance(ErrSourceID.OleDbConnection, call_ctx, 
						ref m_Services, m_ConnectionOptions, out __hProvider, out m_OleDbProviderClassID,
						out spUnkDataSource, out InitSvc);

					//--------------
					Helper__AttachToDataSource__DBProperties(spUnkDataSource);//throw

					// Initial properties are not set yet!
					// Do it now
					pDBInitialize = IDBInitialize.FromComponent(m_spIDBProperties, out HResultCode hr);
					// IDBInitialize was queried from the stored IDBProperties rather than from
					// spUnkDataSource, so any query failure or null result stops the open here.
					if(hr.failed())
					{
						ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, "IDBInitialize", hr);
					}
					if(pDBInitialize.IsInvalid)
					{
						ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, "IDBInitialize", hr);//IMPL: S_FALSE may be valid too
					}

					// Properties from the options' file are loaded first, and the
					// connection-string properties are set after them. Only then does Initialize
					// run, so a property given in both places ends with the connection-string
					// value.
					Core_ProviderFactory.LoadInitializeFile(
						ErrSourceID.OleDbConnection, call_ctx,
						m_spIDBProperties, __hProvider,
						m_ConnectionOptions.FileName
					);//throw
					Core_ProviderFactory.SetInitializeProperties(
						ErrSourceID.OleDbConnection, call_ctx,
						InitSvc, m_spIDBProperties, m_ConnectionOptions
					);//throw

					//--------------
					pDBInitialize.Initialize(call_ctx);
					OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_data_source_initialize__by_reason_1);//throw, by_reason
				}
				finally
				{
					// The local IDBInitialize and data source pointers are released whether or not
					// initialization succeeded. The data source stays reachable through
					// m_spIDBProperties.
					DisposeUtils.Exec(ref pDBInitialize);
					DisposeUtils.Exec(ref spUnkDataSource);
				}

				//--------------
				Helper__AttachToDataSource__Finish(ownerConnection);//throw
			}
		}
		private void Helper__PostCreateNew(OleDbConnection ownerConnection)
		{
			using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
			{
				// Test data source name on creation
				if(m_ConnectionOptions.FileName != null)
				{
					// A file name in the options is rejected before any provider object is
					// created.
					OleDbException ex = new OleDbException(
						HResultCode.E_FAIL,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_use_file_name_in_cn_str_for_db_creation_0
					);
					ex.raise();
				}

				// Create DataSource
				object __hProvider = null;
				Core_ProviderInitServices InitSvc = null;
				IDBDataSourceAdmin pDBDataSourceAdmin = null;

				t_com_ptr spUnkDataSource = null;//pragma_warning_disable_420
				t_com_ptr spUnkSession__opt = null;//pragma_warning_disable_420
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					//--------------
					m_Services = ownerConnection.Dangerous_GetServices();//Must be set before other internal properties !!!
					Core_ProviderFactory.CreateInstance(ErrSourceID.OleDbConnection, call_ctx,
						ref m_Services, m_ConnectionOptions, out __hProvider, out m_OleDbProviderClassID,
						out spUnkDataSource, out InitSvc);

					//--------------
					Helper__AttachToDataSource__DBProperties(spUnkDataSource);//throw - Initial properties are not set yet!!!

					//Query data source admin interface
					Helper__Query__IDBDataSourceAdmin(out pDBDataSourceAdmin);

					//--------------
					Core_ProviderFactory.CreateDataSource(
						ErrSourceID.OleDbConnection, ownerConnection,
						call_ctx,
						pDBDataSourceAdmin, m_ConnectionOptions, out spUnkSession__opt
					);
					// CreateDataSource also returns a session. A missing session is an error that
					// carries the call's result code.
					if(spUnkSession__opt.IsInvalid)
					{
						OleDbException ex = new OleDbException(
							HResultCode.E_FAIL,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_create_session_object__got_null_ptr_1
						);
						ex.push(call_ctx.ResultErrorCode);
						ex.raise();
					}
					// Ownership of the session pointer moves to m_pSessionData. Clearing the local
					// variable keeps the catch from disposing the pointer a second time.
					m_pSessionData = new tagSessionData(spUnkSession__opt);//throw
					spUnkSession__opt = null;
				}
				catch
				{
					// On failure the session field is reset, and only a session pointer that was
					// not yet handed over is disposed here.
					m_pSessionData = null;
					DisposeUtils.Exec(ref spUnkSession__opt);
					throw;
				}
				finally
				{
					DisposeUtils.Exec(ref pDBDataSourceAdmin);
					DisposeUtils.Exec(ref spUnkDataSource);
				}
			}
			// Runs after the call context is disposed; if it throws, the catch in CreateNew
			// disposes the instance.
			Helper__AttachToDataSource__Finish(ownerConnection);//throw
		}

		private void Helper__CreateFromSession(OleDbConnection ownerConnection, t_com_ptr_wrapper lockedNativeSession)
		{
			using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
			{
				IGetDataSource pGetDataSource = null;
				t_com_ptr spUnkSession__inp__opt = null;//pragma_warning_disable_420
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					// The caller's locked wrapper becomes a t_com_ptr that is handed to the
					// session data straight away.
					spUnkSession__inp__opt = new t_com_ptr(lockedNativeSession);
					m_pSessionData = new tagSessionData(spUnkSession__inp__opt);

					//--------------
					HResultCode hr;
					// The data source is reached from the session through IGetDataSource.
					pGetDataSource = IGetDataSource.FromComponent(spUnkSession__inp__opt, out hr);
					if(hr.failed())
					{
						ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, "IGetDataSource", hr);
					}
					if(pGetDataSource.IsInvalid)
					{
						ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, "IGetDataSource", hr);
					}

					//--------------
					using(t_com_ptr spUnkDataSource = pGetDataSource.GetDataSource(call_ctx))
					{
						OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_get_data_source_of_session_object__by_reason_1);

						if(spUnkDataSource.IsInvalid)
						{
							OleDbException ex = new OleDbException(
								HResultCode.E_FAIL,
								ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_get_oledb_datasource_from_session__got_null_ptr_0
							);
							ex.raise();
						}

						//--------------
						Helper__AttachToDataSource__DBProperties(spUnkDataSource);//throw

						//--------------
						m_OleDbProviderClassID = Helper__GetProviderClassID(call_ctx, spUnkDataSource);
						// The connection options are rebuilt from a connection string made from
						// the data source's current properties and the provider CLSID.
						m_ConnectionOptions = Helper__CreateConnectionOptions(call_ctx, ownerConnection, m_OleDbProviderClassID, m_spIDBProperties);
					}
					Helper__AttachToDataSource__Finish(ownerConnection);//throw
				}
				catch
				{
					// The input pointer is disposed here only if the session data never took it;
					// otherwise disposing the session data releases it.
					if(m_pSessionData == null)
					{
						DisposeUtils.Exec(ref spUnkSession__inp__opt);
					}
					throw;
				}
				finally
				{
					DisposeUtils.Exec(ref pGetDataSource);
				}
			}
		}

		/// <summary>
		/// Leaves m_spIDBProperties null when the query fails or yields a null pointer, then
		/// throws.
		/// </summary>
		private void Helper__AttachToDataSource__DBProperties(t_com_ptr spUnkDataSource)
		{
			// This interface primarily used in CConnection::SetServices and InitializeProvider() only but not in other methods

			m_spIDBProperties = IDBProperties.FromComponent(spUnkDataSource, out HResultCode hr);
			if(hr.failed())
			{
				DisposeUtils.Exec(ref m_spIDBProperties);
				ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, "IDBProperties", hr);
			}
			if(m_spIDBProperties.IsInvalid)
			{
				DisposeUtils.Exec(ref m_spIDBProperties);
				ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, "IDBProperties", hr);
			}
		}

		private void Helper__AttachToDataSource__Finish(OleDbConnection ownerConnection)
		{
			// m_spIDBInfo
			Helper__AttachToDataSource__DBInfo();//throw

			//--------------
			#pragma warning disable 168,219
			bool lockFlag = false;
			#pragma warning restore 168,219
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Engine initialization runs under the life lock and receives a context that holds
				// the owner connection and this object.
				m_ComponentLifeManager.Lock(this, ref lockFlag, "Helper__AttachToDataSource__Finish");
				var EngineSvcCtx = new tagEngineSvcCtx(ownerConnection, this);
				m_EngineSvcProvider = OLEDB__Initializer.Init(ref EngineSvcCtx);//throw
			}
			finally
			{
				if(lockFlag)
				{
					m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		/// <summary>
		/// Returns false and leaves m_spIDBInfo null when the provider lacks IDBInfo; any other
		/// query failure throws. Helper__AttachToDataSource__Finish ignores the return value.
		/// </summary>
		private bool Helper__AttachToDataSource__DBInfo()
		{
			IDBInfo pDBInfo = null;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// Optional
				pDBInfo = IDBInfo.FromComponent(m_spIDBProperties, out HResultCode hr);
				if(hr == HResultCode.E_NOINTERFACE)
				{
					// No IDBInfo - just return
					DisposeUtils.Exec(ref pDBInfo);
					return false;
				}
				if(hr.failed())
				{
					ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, "IDBInfo", hr);
				}
				if(pDBInfo.IsInvalid)
				{
					ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, "IDBInfo", hr);
				}
				m_spIDBInfo = pDBInfo;
			}
			catch
			{
				m_spIDBInfo = null;
				DisposeUtils.Exec(ref pDBInfo);
				throw;
			}

			return true;
		}

		private void Helper__CreateSession(t_com_call_ctx_std call_ctx)
		{
			// Implements for GetServices(IID_IDBCreateSession)
			using(var pDBCreateSession = IDBCreateSession.FromComponent(m_spIDBProperties, out HResultCode hr))
			{
				if(hr.failed())
				{
					ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, "IDBCreateSession", hr);
				}
				if(pDBCreateSession.IsInvalid)
				{
					ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, "IDBCreateSession", hr);
				}

				//--------------
				t_com_ptr spUnkSession__opt = null;//pragma_warning_disable_420
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					spUnkSession__opt = pDBCreateSession.CreateSession(call_ctx);
					// A failed call result and a null session are reported separately, and the
					// null case includes the call's result code.
					if(call_ctx.ResultErrorCode.failed())
					{
						OleDbException ex = new OleDbException(call_ctx);
						ex.add_error(call_ctx.ResultErrorCode, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_create_session_object_0);
						ex.raise();
					}
					if(spUnkSession__opt.IsInvalid)
					{
						OleDbException ex = new OleDbException(
							HResultCode.E_FAIL,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_create_session_object__got_null_ptr_1
						);
						ex.push(call_ctx.ResultErrorCode);
						ex.raise();
					}
					m_pSessionData = new tagSessionData(spUnkSession__opt);//throw
					spUnkSession__opt = null;
				}
				catch
				{
					m_pSessionData = null;
					DisposeUtils.Exec(ref spUnkSession__opt);
					throw;
				}
			}
		}

		/// <summary>
		/// Writes one property through SetProperties and returns that property's status. The call's
		/// HRESULT stays in call_ctx for the caller to check.
		/// </summary>
		private void Helper__SetPropertyValue(
			[NotNull] t_com_call_ctx_std				call_ctx,
			TDBPropertyID								propID,
			DBPROPOPTIONS								propOptions,
			object										propValue,
			out DBPROPSTATUS							propStatus
			)
		{
			var PropSetToWrite = new TDBProperty(propID, propOptions, propValue);
			using(TDBPropertySet_Buffer2 PropSetBuf = TDBPropertySet_Buffer2.Create(call_ctx, PropSetToWrite))
			{
				m_spIDBProperties.SetProperties(call_ctx, PropSetBuf.PropSetCount, PropSetBuf.DangerousGetHandle());
				PropSetBuf.GetStatus(PropSetToWrite);
				propStatus = PropSetToWrite.status;
			}
		}
		/// <summary>
		/// Throws first on a failed call, then on any property status other than OK, mapping that
		/// status to an HRESULT for the exception.
		/// </summary>
		private void Helper__WritePropertyValue(
			[NotNull] t_com_call_ctx_std				call_ctx,
			TDBPropertyID								propID,
			DBPROPOPTIONS								propOptions,
			object										propValue
			)
		{
			DBPROPSTATUS propStatus;
			Helper__SetPropertyValue(call_ctx, propID, propOptions, propValue, out propStatus);
			if(call_ctx.ResultErrorCode.oledb_failed())
			{
				// Its really failed, so we dont handle DB_E_ERRORSOCCURRED here
				OleDbException ex = new OleDbException(call_ctx.ResultErrorCode,
					ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_set_prop_value_2);
				ex.push2(propID).raise();
			}
			if(propStatus != DBPROPSTATUS.DBPROPSTATUS_OK)
			{
				// Provider returns some status regarding to prop setting procedure itself (not regarding to prop value)
				OleDbException ex = new OleDbException(CommonUtils.MapDBPropStatusToHResult(propStatus), ErrSourceID.OleDbConnection, ErrMessageID.prop_err__cant_set_prop_value_3);
				ex.push2(propID).push(propStatus).raise();
			}
		}

		/// <summary>
		/// Reads one property through a single-ID buffer. Exactly one returned value carrying the
		/// requested ID is expected, and anything else is a bug check. The property status is not
		/// inspected here.
		/// </summary>
		private TDBProperty Helper__GetPropertyValue(
			t_com_call_ctx_std							call_ctx,
			TDBPropertyID								propID
			)
		{
			TDBProperty ret;
			using(TDBPropIDSet_Buffer BufPropIDSet = TDBPropIDSet_Buffer.Create(propID))
			{
				using(TDBPropertySet_Buffer PropSetBuf = TDBPropertySet_Buffer.Create(call_ctx, m_spIDBProperties, BufPropIDSet))
				{
					// Check only the method hresult
					if(call_ctx.ResultErrorCode.oledb_failed())
					{
						OleDbException ex = new OleDbException(call_ctx);
						ex.add_error(call_ctx.ResultErrorCode, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_value_2);
						ex.push2(propID).raise();
					}

					// Check data inconsistance
					List<TDBProperty> readPropertyValues = PropSetBuf.GetValues();
					if(readPropertyValues.Count != 1)
					{
						ThrowBugCheck.ReadPropValue__GetWrongCount(ErrSourceID.Core_Connection__Opened, propID, readPropertyValues.Count);
					}

					//--------------
					ret = readPropertyValues[0];
					if(ret.id != propID)
					{
						ThrowBugCheck.ReadPropValue__GetValueWithWrongID(ErrSourceID.Core_Connection__Opened, propID, ret.id);
					}
				}
			}

			return ret;
		}
		/// <summary>
		/// Any status other than OK throws.
		/// </summary>
		private TDBProperty Helper__ReadPropertyValue(
			t_com_call_ctx_std							call_ctx,
			TDBPropertyID								propID
			)
		{
			TDBProperty ret = Helper__GetPropertyValue(call_ctx, propID);
			if(ret.status != DBPROPSTATUS.DBPROPSTATUS_OK)
			{
				ThrowError.FailedToReadOleDbPropValue(ErrSourceID.OleDbConnection, propID, ret.status);
			}
			return ret;
		}
		/// <summary>
		/// Three outcomes: OK returns the property, NOTSUPPORTED returns null, and any other status
		/// throws.
		/// </summary>
		private TDBProperty Helper__TryToReadPropertyValue(
			t_com_call_ctx_std							call_ctx,
			TDBPropertyID								propID
			)
		{
			TDBProperty ret = Helper__GetPropertyValue(call_ctx, propID);
			if(ret.status == DBPROPSTATUS.DBPROPSTATUS_OK)
			{
				return ret;
			}
			if(ret.status != DBPROPSTATUS.DBPROPSTATUS_NOTSUPPORTED)
			{
				ThrowError.FailedToReadOleDbPropValue(ErrSourceID.OleDbConnection, propID, ret.status);
			}
			return null;
		}
		// Local transactions
		private bool Helper__HasLocalTransaction()
		{
			// The barrier keeps later reads from moving before this one. No transaction is
			// reported when no reference was set, when the transaction was collected, or when it
			// is detached.
			WeakReference wtr = m_weakLocalTransaction;
			Thread.MemoryBarrier();//volatile-like read
			if(wtr == null)
			{
				return false;
			}
			OleDbTransaction tr = (OleDbTransaction)wtr.Target;
			if(tr == null)
			{
				return false;
			}
			if(tr.IsDetached)
			{
				return false;
			}
			return true;
		}
		// m_EnlistTransactionDataGuard guarded properties...
		private Core_MTGuard Helper__GetEnlistTransactionDataGuard()
		{
			// Racing threads may each build a guard, but CompareExchange stores only the first
			// one, and every caller returns the stored instance.
			if(m_EnlistTransactionDataGuard == null)
			{
				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_EnlistTransactionDataGuard, new Core_MTGuard(), null);
			}
			return m_EnlistTransactionDataGuard;
		}
		////////
		private Core_DataSourceInfo Helper__GetDataSourceInfo(OleDbConnection ownerConnection)
		{
			// Same lazy pattern for every cache: under contention Create may run more than once,
			// the first stored value wins and the others are dropped. A throwing Create leaves the
			// field null, so a later call retries.
			if(m_DataCache__DataSourceInfo == null)
			{
				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_DataCache__DataSourceInfo, Core_DataSourceInfo.Create(ownerConnection, m_ComApiProvider, m_spIDBProperties), null);
			}
			return m_DataCache__DataSourceInfo;
		}
		private Core_DataSourceInfo__IBP Helper__GetDataSourceInfo__IBP(OleDbConnection ownerConnection)
		{
			if(m_DataCache__DataSourceInfo__IBP == null)
			{
				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_DataCache__DataSourceInfo__IBP, Core_DataSourceInfo__IBP.Create(ownerConnection, m_ComApiProvider, m_spIDBProperties), null);
			}
			return m_DataCache__DataSourceInfo__IBP;
		}
		private Core_DataSourceInfo__ISC Helper__GetDataSourceInfo__ISC(OleDbConnection ownerConnection)
		{
			if(m_DataCache__DataSourceInfo__ISC == null)
			{
				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_DataCache__DataSourceInfo__ISC, Core_DataSourceInfo__ISC.Create(ownerConnection, m_ComApiProvider, m_spIDBProperties), null);
			}
			return m_DataCache__DataSourceInfo__ISC;
		}
		////////
		private EngineSvcProvider Helper__GetEngineSvcProvider()
		{
			return m_EngineSvcProvider;
		}
		////////
		private Core_OleDbSchemaSupportList Helper__GetSchemaGuids(OleDbConnection ownerConnection)
		{
			// The session interface is fetched on every call, even on a cache hit, so this call
			// may create the session. The result is null when the session lacks IDBSchemaRowset.
			IDBSchemaRowset pIDBSchemaRowset = Helper__InitByDemand__GetSessionData().Get__IDBSchemaRowset__optional();

			if(m_DataCache__SchemaGuids == null)
			{
				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_DataCache__SchemaGuids,
					Core_OleDbSchemaSupportList.CreateFromProvider(ownerConnection, m_ComApiProvider, pIDBSchemaRowset), null);
			}
			return m_DataCache__SchemaGuids;
		}
		private Core_KeywordList Helper__GetKeywords(OleDbConnection ownerConnection)
		{
			if(m_DataCache__Keywords == null)
			{
				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_DataCache__Keywords, Core_KeywordList.CreateFromProvider(ownerConnection, m_ComApiProvider, m_spIDBInfo), null);
			}
			return m_DataCache__Keywords;
		}
		private Core_DbLiteralInfoList Helper__GetDbLiterals(OleDbConnection ownerConnection)
		{
			if(m_DataCache__DbLiterals == null)
			{
				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_DataCache__DbLiterals, Core_DbLiteralInfoList.CreateFromProvider(ownerConnection, m_ComApiProvider, m_spIDBInfo), null);
			}
			return m_DataCache__DbLiterals;
		}

		private Core_MetaDataCollectionList Helper__GetMetaDataCollections(OleDbConnection ownerConnection)
		{
			if(m_DataCache__MetaDataCollections == null)
			{
				// The schema GUIDs are resolved first because the collection list is built from
				// them.
				var OleDbSchemaSupports = this.Helper__GetSchemaGuids(ownerConnection);

				// Speculatively offer a new one.
				// No problems if we lose.
				Interlocked.CompareExchange(ref m_DataCache__MetaDataCollections, Core_MetaDataCollectionList.Create(OleDbSchemaSupports), null);
			}
			return m_DataCache__MetaDataCollections;
		}

		/// <summary>
		/// Copies a schema rowset into a DataTable named after the schema. It adds one column per
		/// reader field with that field's name and type, then one row per record read.
		/// </summary>
		private DataTable Helper__BuildOleDbSchema__FromProvider__Impl(
			[NotNull] OleDbConnection					ownerConnection,
			Guid										schema,
			object[]									restrictions,
			string										schemaName
			)
		{
			DataTable ret = null;

			using (var sts = this.Helper__GetSchemaDataReader(ownerConnection, schema, schemaName, restrictions))
			{
				ret = new DataTable(schemaName);
				var cols = ret.Columns;
				var fldCount = sts.GetFieldCount();
				// GetZeroValue gives a zero of fldCount's own type, so the index and the bound
				// compare directly.
				for (var i = NumericLimits.GetZeroValue(fldCount); i != fldCount; ++i) {
					cols.Add(sts.GetName(i), sts.GetFieldType(i));
				}
				while (sts.Read()) {
					var row = ret.NewRow();
					for (var i = NumericLimits.GetZeroValue(fldCount); i != fldCount; ++i) {
						row[i] = sts.GetValue(i);
					}
					ret.Rows.Add(row);
				}
			}

			return ret;
		}
		private Core_DataReader__FromRowset Helper__GetSchemaDataReader(
			[NotNull] OleDbConnection					ownerConnection,
			Guid										schemaID,
			string										schemaName,
			object[]									restrictions
			)
		{
			IDBSchemaRowset pIDBSchemaRowset = Helper__InitByDemand__GetSessionData().Get__IDBSchemaRowset__optional();
			Core_DataReader__FromRowset ret = null;

			t_com_ptr spUnkRowset = null;//pragma_warning_disable_420
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					#region Create property set
					// UseBookmarks is requested as false and marked optional.
					TDBProperty _SchemaSvcProperty = new TDBProperty(
						Core_OleDbPropID.Rowset.UseBookmarks, 
						/*propOptions*/ DBPROPOPTIONS.DBPROPOPTIONS_OPTIONAL,
						/*vsaPropVal*/ false);
					using(TDBPropertySet_Buffer2 PropSetRowsetProps = TDBPropertySet_Buffer2.Create(call_ctx, _SchemaSvcProperty))
					{
						#region Call GetRowset()
						bool lockFlag = false;
						RuntimeHelpers.PrepareConstrainedRegions();
						try
						{
							// The property buffer's handle is held with AddRef for the duration of
							// GetRowset and released afterwards.
							PropSetRowsetProps.DangerousAddRef(ref lockFlag);
							pIDBSchemaRowset.GetRowset(
								call_ctx,
								schemaID,
								restrictions,
								PropSetRowsetProps.PropSetCount,
								PropSetRowsetProps.DangerousGetHandle(),
								out spUnkRowset
							);
						}
						finally
						{
							if(lockFlag)
							{
								PropSetRowsetProps.DangerousRelease();
							}
						}
						#endregion Call GetRowset()
					}
					#endregion Create property set
					// The call result is checked after the buffer is released. A successful call
					// that still returns a null rowset is reported as an error.
					OleDbConnection.Dangerous__ProcessResult_And_Throw(call_ctx, ownerConnection,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_get_schema_rowset__by_reason_2, schemaName);

					//--------------
					if(spUnkRowset.IsInvalid)
					{
						Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
							HResultCode.E_FAIL,
							ErrSourceID.OleDbConnection, ErrMessageID.cn_err__bug_check__provider_return_null_ptr_to_schema_rowset_1
						);
						ErrRec.push(schemaName);
						ThrowSysError.invalid_operation(ErrRec);
					}
					// The reader is created under the main guard, with this connection as its core
					// connection.
					lock(m_DataSourceStateGuard)
					{
						ret = Core_DataReader__FromRowset.Dangerous__Create(
							call_ctx,
							ownerConnection,
							this,
							m_ComApiProvider,
							spUnkRowset,
							CommandBehavior.Default,
							false,
							null,
							true
						);
					}
				}
			}
			finally
			{
				// The local rowset pointer is released on every path, after the reader has been
				// created from it.
				DisposeUtils.Exec(spUnkRowset);
			}

			return ret;
		}

		/// <summary>
		/// Same swap-then-dispose sequence as Implementation__CloseConnection, but ownerConnection
		/// is used without a null check.
		/// </summary>
		private void Helper__DropDatabase__SwitchToPreviouslyOpened_And_Dispose(OleDbConnection ownerConnection)
		{
			ownerConnection.Dangerous_ReplaceCoreConnection(
				Core_Connection__Closed.GetPreviouslyOpened(),
				this,
				resetOptions: false
			);

			this.Dispose();
		}

		/// <summary>
		/// On either failure the out parameter is disposed before the throw helper runs.
		/// </summary>
		private void Helper__Query__IDBDataSourceAdmin(out IDBDataSourceAdmin spIDBDataSourceAdmin)
		{
			// Implements for GetServices(IID_IDBDataSourceAdmin)
			spIDBDataSourceAdmin = IDBDataSourceAdmin.FromComponent(m_spIDBProperties, out HResultCode hr);
			if(hr.failed())
			{
				DisposeUtils.Exec(ref spIDBDataSourceAdmin);
				ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, "IDBDataSourceAdmin", hr);
			}
			if(spIDBDataSourceAdmin.IsInvalid)
			{
				DisposeUtils.Exec(ref spIDBDataSourceAdmin);
				ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, "IDBDataSourceAdmin", hr);//may_return
			}
		}

		/// <summary>
		/// Creates the session on first use; later calls return the stored one until a drop or
		/// teardown clears it.
		/// </summary>
		private tagSessionData Helper__InitByDemand__GetSessionData()
		{
			if(m_pSessionData == null)
			{
				using(t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
				{
					Helper__CreateSession(call_ctx);//throw
				}
			}
			return m_pSessionData;
		}

		// Util
		private static Guid Helper__GetProviderClassID(t_com_call_ctx_std call_ctx, t_com_ptr_wrapper pUnkDS)
		{
			// Implements for GetServices(IID_IPersist)
			using(var pPersist = IPersist.FromComponent(pUnkDS, out HResultCode hr))
			{
				if(hr.failed())
				{
					ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, "IPersist", hr);
				}
				if(pPersist.IsInvalid)
				{
					ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, "IPersist", hr);
				}

				// A failure throws a provider error, and any other result that is not S_OK is a
				// bug check, so only S_OK returns the CLSID.
				var ret = pPersist.GetClassID(call_ctx, out Guid OleDbProviderClassID);
				if(ret.failed())
				{
					ThrowError.ProviderError(call_ctx, ErrSourceID.OleDbConnection, ErrMessageID.common_err__failed_to_get_provider_classid_0);
				}
				if(!ret.ok())
				{
					ThrowBugCheck.ComInterfaceMethodReturnUnexpectedResultCode(
						ErrSourceID.Core_Connection__Opened, "Helper__GetProviderClassID",
						"#001", "IPersist", "GetClassID", ret);
				}

				return OleDbProviderClassID;
			}
		}
		/// <summary>
		/// Builds a connection string from the current init properties and wraps it in a new
		/// options object.
		/// </summary>
		private static Core_ConnectionOptions Helper__CreateConnectionOptions(
			t_com_call_ctx_std							call_ctx,
			OleDbConnection								ownerConnection,
			Guid										OleDbProviderClassID,
			IDBProperties								pIDBProperties
			)
		{
			return Core_ConnectionOptions.Create(
				Core_DbInitPropsUtils.BuildConnectionString(
					call_ctx,
					ErrSourceID.OleDbConnection,
					ownerConnection,
					OleDbProviderClassID,
					pIDBProperties
				)
			);
		}

		/// <summary>
		/// Both enlistment errors use the same fixed HRESULT with different messages.
		/// </summary>
		private static void Helper__ThrowError__AlreadyEnlisted()
		{
			ThrowSysError.invalid_operation(new Core_ExceptionRecord(
				unchecked((HResultCode)0x8004D013),
				ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_enlist_trans__cn_already_enlisted_0
			));
		}
		private static void Helper__ThrowError__CantEnlist_HasLocalTr()
		{
			ThrowSysError.invalid_operation(new Core_ExceptionRecord(
				unchecked((HResultCode)0x8004D013),
				ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_enlist_trans__cn_has_local_tr_0
			));
		}

		private static void Helper__ThrowBugCheck__CantEnlist_NullPtrToDtcTr()
		{
			ThrowBugCheck.cant_enlist_trans__null_ptr_to_dtc();
		}

		/// <summary>
		/// Used by the keyword and literal builders, which accept no restrictions at all.
		/// </summary>
		private static void Helper__ThrowArgError__InvalidRestrictionsForOleDbSchema([NotNull] string schemaName)
		{
			Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
				HResultCode.E_INVALIDARG,
				ErrSourceID.OleDbConnection, ErrMessageID.cn_err__invalid_restrictions_for_oledb_schema_1
			);
			ErrRec.push(schemaName);
			ThrowSysError.invalid_arg(ErrRec, "restrictions");
		}

		/// <summary>
		/// Used by the SchemaGuids builder to report the count that was given and the maximum
		/// allowed.
		/// </summary>
		private static void Helper__ThrowArgError__TooBigNumberOfRestrictionValuesForOleDbSchema(
			[NotNull] string							schemaName,
			int											cUserRestrictionValues,
			int											cMaxRestrictionValues
			)
		{
			Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
				HResultCode.E_INVALIDARG,
				ErrSourceID.OleDbConnection, ErrMessageID.cn_err__too_big_number_of_restriction_values_for_oledb_schema_3
			);
			ErrRec.push(schemaName).push(cUserRestrictionValues).push(cMaxRestrictionValues);
			ThrowSysError.invalid_arg(ErrRec, "restrictions");
		}

		// Inner types
		private static class tagOleDbSchemaBuilder__DbInfoKeywords
		{
			/// <summary>
			/// Accepts no restrictions, so any non-empty array throws. It produces one row per
			/// cached keyword in a single string column.
			/// </summary>
			public static DataTable build(
				[NotNull] OleDbConnection				ownerConnection,
				[NotNull] Core_Connection__Opened		coreConnection,
				object[]								restrictions
				)
			{
				// Restrictions
				if(Structure_ArrayUtils.IsNullOrEmpty(restrictions) == false)
				{
					Helper__ThrowArgError__InvalidRestrictionsForOleDbSchema(Schema_OleDb__Descrs.DbInfoKeywords.Name);
				}

				// Part 1 - retrieve keywords list from cache 
				Core_KeywordList _KeywordList = coreConnection.Helper__GetKeywords(ownerConnection);//throw

				// Part 2 - Build the schema data table
				DataTable _DataTable = Schema_OleDb__Descrs.DbInfoKeywords.CreateDataTable();//throw
				DataColumn _cn_KEYWORD = _DataTable.Columns.Add(Schema_OleDb__Names.DbInfoKeywords.Columns.Keyword, Structure_TypeCache.TypeOf__System_String);
				//--------------
				for(int i = 0, iN = _KeywordList.Count; i != iN; ++i)
				{
					DataRow _res = _DataTable.NewRow();

					#region Column - KEYWORD
					string _iKeyword = _KeywordList[i];
					_res[_cn_KEYWORD] = _iKeyword;
					#endregion Column - KEYWORD

					//--------------
					_DataTable.Rows.Add(_res);
				}

				return _DataTable;
			}
		}
		private static class tagOleDbSchemaBuilder__DbInfoLiterals
		{
			/// <summary>
			/// Also restriction-free. Each cached literal becomes a row holding its name text,
			/// value, invalid characters, invalid starting characters, literal type and maximum
			/// length.
			/// </summary>
			public static DataTable build(
				[NotNull] OleDbConnection				ownerConnection,
				[NotNull] Core_Connection__Opened		coreConnection,
				object[]								restrictions
				)
			{
				// Restrictions
				if(Structure_ArrayUtils.IsNullOrEmpty(restrictions) == false)
				{
					Helper__ThrowArgError__InvalidRestrictionsForOleDbSchema(Schema_OleDb__Descrs.DbInfoLiterals.Name);
				}

				// Part 1 - retrieve dbLiterals struct from cache 
				Core_DbLiteralInfoList _DbLiteralInfoList = coreConnection.Helper__GetDbLiterals(ownerConnection);//throw

				// Part 2 - Build the schema data table
				DataTable _DataTable = Schema_OleDb__Descrs.DbInfoLiterals.CreateDataTable();//throw
				var columns = _DataTable.Columns;
				DataColumn _cn_LiteralName = columns.Add(Schema_OleDb__Names.DbInfoLiterals.Columns.LiteralName, Structure_TypeCache.TypeOf__System_String);
				DataColumn _cn_LiteralValue = columns.Add(Schema_OleDb__Names.DbInfoLiterals.Columns.LiteralValue, Structure_TypeCache.TypeOf__System_String);
				DataColumn _cn_InvalidChars = columns.Add(Schema_OleDb__Names.DbInfoLiterals.Columns.InvalidChars, Structure_TypeCache.TypeOf__System_String);
				DataColumn _cn_InvalidStartingChars = columns.Add(Schema_OleDb__Names.DbInfoLiterals.Columns.InvalidStartingChars, Structure_TypeCache.TypeOf__System_String);
				DataColumn _cn_LITERAL = columns.Add(Schema_OleDb__Names.DbInfoLiterals.Columns.Literal, Structure_TypeCache.TypeOf__System_Int32);
				DataColumn _cn_MAXLEN = columns.Add(Schema_OleDb__Names.DbInfoLiterals.Columns.Maxlen, Structure_TypeCache.TypeOf__System_UInt32);
				//--------------
				for(int i = 0, iN = _DbLiteralInfoList.Count; i != iN; ++i)
				{
					DataRow _res = _DataTable.NewRow();

					#region Columns
					var _iDBLiteralInfo = _DbLiteralInfoList[i];
					// The literal type appears twice: once as its ToString text and once as the
					// value stored in the Int32 column.
					_res[_cn_LiteralName] = _iDBLiteralInfo.lt.ToString();
					_res[_cn_LiteralValue] = _iDBLiteralInfo.LiteralValue;
					_res[_cn_InvalidChars] = _iDBLiteralInfo.InvalidChars;
					_res[_cn_InvalidStartingChars] = _iDBLiteralInfo.InvalidStartingChars;
					_res[_cn_LITERAL] = _iDBLiteralInfo.lt;
					_res[_cn_MAXLEN] = _iDBLiteralInfo.cchMaxLen;
					#endregion Columns

					//--------------
					_DataTable.Rows.Add(_res);
				}

				return _DataTable;
			}
		}

		private static class tagOleDbSchemaBuilder__FromProvider
		{
			public static DataTable build(
				[NotNull] OleDbConnection				ownerConnection,
				[NotNull] Core_Connection__Opened		coreConnection,
				Guid									schemaID,
				object[]								restrictions
				)
			{
				String schemaName = Schema_OleDb__Utils.GetSchemaName(schemaID);

				// Test schemaID
				Core_OleDbSchemaSupportList _OleDbSchemaSupportList = coreConnection.Helper__GetSchemaGuids(ownerConnection);//throw
				// GUIDs missing from the provider's schema support list are rejected before any
				// rowset is requested.
				if(_OleDbSchemaSupportList.Has(schemaID) == false)
				{
					Core_ExceptionRecord ErrRec = new Core_ExceptionRecord(
						HResultCode.E_INVALIDARG,
						ErrSourceID.OleDbConnection, ErrMessageID.cn_err__not_supported_oledb_schema_1
					);
					ErrRec.push(schemaName);
					ThrowSysError.invalid_arg(ErrRec, "schemaID");
				}

				//--------------
				return coreConnection.Helper__BuildOleDbSchema__FromProvider__Impl(
					ownerConnection,
					schemaID,
					restrictions,
					schemaName
				);//throw
			}
		}

		private static class tagOleDbSchemaBuilder__SchemaGuids
		{
			/// <summary>
			/// Allows at most one restriction, the schema GUID. Two values throw with counts 2 and
			/// 1.
			/// </summary>
			public static DataTable build(
				[NotNull] OleDbConnection				ownerConnection,
				[NotNull] Core_Connection__Opened		coreConnection,
				object[]								restrictions
				)
			{
				// Check restrictions
				if(Structure_ArrayUtils.Safe__GetLength(restrictions) > 1)
				{
					Helper__ThrowArgError__TooBigNumberOfRestrictionValuesForOleDbSchema(Schema_OleDb__Descrs.SchemaGuids.Name, restrictions.Length, 1);
				}

				// Part 1 - retrieve schema support list from cache 
				Core_OleDbSchemaSupportList _OleDbSchemaSupportList = coreConnection.Helper__GetSchemaGuids(ownerConnection);

				// Part 2 - Build the schema data table
				DataTable _DataTable = Schema_OleDb__Descrs.SchemaGuids.CreateDataTable();//throw
				DataColumnCollection columns = _DataTable.Columns;
				DataColumn _cn_Schema = columns.Add(Schema_OleDb__Names.SchemaGuids.Columns.Schema, Structure_TypeCache.TypeOf__System_Guid);
				DataColumn _cn_RestrictionSupport = columns.Add(Schema_OleDb__Names.SchemaGuids.Columns.RestrictionSupport, Structure_TypeCache.TypeOf__System_UInt32);

				// Part 3 - Single restriction on (Schema)
				object _raw__Schema = Schema_OleDb__Utils.GetRestrictionValue__Guid(restrictions, 0, Schema_OleDb__Names.SchemaGuids.Name, Schema_OleDb__Names.SchemaGuids.Columns.Schema);
				//--------------
				for(int i = 0, iN = _OleDbSchemaSupportList.Count; i != iN; ++i)
				{
					TDBSchemaSupport _OleDbSchemaSupport = _OleDbSchemaSupportList[i];
					// Each supported schema that passes TestRestrictionValue against the optional
					// GUID restriction gives a row holding its ID and restriction support value.
					if(Schema_OleDb__Utils.TestRestrictionValue(_OleDbSchemaSupport.ID, _raw__Schema))
					{
						DataRow _res = _DataTable.NewRow();

						#region Columns
						_res[_cn_Schema] = _OleDbSchemaSupport.ID;
						_res[_cn_RestrictionSupport] = _OleDbSchemaSupport.RestrictionSupport;
						#endregion Columns

						//--------------
						_DataTable.Rows.Add(_res);
					}
				}

				return _DataTable;
			}
		}

		//////////////////////////////////////// - Inner types - //////////////////////////////////////
		private class tagSessionData : IDisposable
		{
			// Data
			private t_com_ptr											m_spUnkSession;
			/// <summary>
			/// Each optional interface slot has three states: null means not yet queried, an empty
			/// Structure_OptionalPtr means the session lacks the interface, and a filled one holds
			/// the pointer.
			/// </summary>
			private Structure_OptionalPtr<ITransactionJoin>				m_OnDemand__spITransactionJoin__optional;
			private Structure_OptionalPtr<ITransactionLocal>			m_OnDemand__spITransactionLocal__optional;
			private Structure_OptionalPtr<ITransactionObject>			m_OnDemand__spITransactionObject__optional;
			private Structure_OptionalPtr<IDBCreateCommand>				m_OnDemand__spIDBCreateCommand__optional;
			private Structure_OptionalPtr<IDBSchemaRowset>				m_OnDemand__spIDBSchemaRowset__optional;

			// Methods
			public tagSessionData(t_com_ptr pUnkSession)
			{
				// Takes ownership of the session pointer, which Dispose releases.
				m_spUnkSession = pUnkSession;
			}

			// IDisposable
			void IDisposable.Dispose()
			{
				// All fields are cleared first, and only then is each pointer released.
				t_com_ptr spUnkSession = Interlocked.Exchange(ref m_spUnkSession, null);
				var pITransactionJoin = Interlocked.Exchange(ref m_OnDemand__spITransactionJoin__optional, null);
				var pITransactionLocal = Interlocked.Exchange(ref m_OnDemand__spITransactionLocal__optional, null);
				var pITransactionObject = Interlocked.Exchange(ref m_OnDemand__spITransactionObject__optional, null);
				var pIDBCreateCommand = Interlocked.Exchange(ref m_OnDemand__spIDBCreateCommand__optional, null);
				var pIDBSchemaRowset = Interlocked.Exchange(ref m_OnDemand__spIDBSchemaRowset__optional, null);

				DisposeUtils.Exec(spUnkSession);
				DisposeUtils.Exec(pITransactionJoin);
				DisposeUtils.Exec(pITransactionLocal);
				DisposeUtils.Exec(pITransactionObject);
				DisposeUtils.Exec(pIDBCreateCommand);
				DisposeUtils.Exec(pIDBSchemaRowset);
			}

			// OnDemand packing
			public t_com_ptr Get__UnkSession()
			{
				// Returns the stored pointer itself; Implementation__GetNativeSession clones it
				// before handing it out.
				return m_spUnkSession;
			}
			public IDBCreateCommand Get__IDBCreateCommand__optional()
			{
				return this.Helper__Get(ref m_OnDemand__spIDBCreateCommand__optional, "IDBCreateCommand", IDBCreateCommand.FromComponent);
			}
			public IDBSchemaRowset Get__IDBSchemaRowset__optional()
			{
				return this.Helper__Get(ref m_OnDemand__spIDBSchemaRowset__optional, "IDBSchemaRowset", IDBSchemaRowset.FromComponent);
			}
			public ITransactionLocal Get__ITransactionLocal__optional()
			{
				return this.Helper__Get(ref m_OnDemand__spITransactionLocal__optional, "ITransactionLocal", ITransactionLocal.FromComponent);
			}
			public ITransactionObject Get__ITransactionObject__optional()
			{
				return this.Helper__Get(ref m_OnDemand__spITransactionObject__optional, "ITransactionObject", ITransactionObject.FromComponent);
			}
			public ITransactionJoin Get__ITransactionJoin__optional()
			{
				return this.Helper__Get(ref m_OnDemand__spITransactionJoin__optional, "ITransactionJoin", ITransactionJoin.FromComponent);
			}
			/// <summary>
			/// A cached result, whether empty or filled, is returned without querying again.
			/// </summary>
			private T Helper__Get<T>(
				ref Structure_OptionalPtr<T> thisData,
				[NotNull] string interfaceName,
				[NotNull] tagComInterfaceGetter<T> interfaceGetter
				) where T : t_com_ptr_wrapper
			{
				if(thisData != null)
				{
					return thisData.Ptr;
				}

				T pIntf = null;//pragma_warning_disable_420
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					pIntf = interfaceGetter(m_spUnkSession, out HResultCode hr);
					// E_NOINTERFACE is cached as an empty result, so the query is not repeated and
					// null is returned.
					if(hr == HResultCode.E_NOINTERFACE)
					{
						// The session object does not support the interface
						DisposeUtils.Exec(pIntf);
						thisData = new Structure_OptionalPtr<T>();//No error - the interface is optional
						return thisData.Ptr;
					}

					//--------------
					if(hr.failed())
					{
						ThrowError.CantQueryInterface(ErrSourceID.OleDbConnection, interfaceName, hr);
					}
					if(pIntf.IsInvalid)
					{
						ThrowError.QueryInterfaceReturnNullPtr(ErrSourceID.OleDbConnection, interfaceName, hr);
					}
					thisData = new Structure_OptionalPtr<T>(pIntf);
				}
				catch
				{
					// On any other failure the slot goes back to null, so a later call queries
					// again.
					thisData = null;
					DisposeUtils.Exec(pIntf);
					throw;
				}

				return thisData.Ptr;
			}

			//////////////////////////////////////// - Inner types - ////////////////////////////////////////
			// tagComInterfaceGetter<T>
			private delegate T tagComInterfaceGetter<T>(t_com_ptr_wrapper pSrc, out HResultCode outErrCode) where T : t_com_ptr_wrapper;
		}
	}
}
