using fendevio.data.oledb.structure;
using fendevio.data.oledb.core;
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Transactions;
using fendevio.lib.com;
using fendevio.data.oledb.core.schema.std;

namespace fendevio.data.oledb
{
	// This component can be used in multiple threads.
	// You can use all public functional methods and all public properties.

	// Public Functional methods (method call,event raise,event fire,prop access):
	//    OleDbConnection.CreateDatabase()                             [Yes]
	//    OleDbConnection.ModifyDatabase(string databaseParameters)    [Yes]
	//    OleDbConnection.DropDatabase()                               [Yes]
	//    OleDbConnection.CloneSession()                               [Yes]
	//    OleDbConnection.BeginTransaction(IsolationLevel)             [Yes]
	//    OleDbConnection.BeginTransaction()                           [Yes]
	//    OleDbConnection.CreateCommand()                              [Yes]
	//    OleDbConnection.GetOleDbSchemaTable(Guid,object[])           [Yes]
	//    OleDbConnection.GetSchema(String,object[])                   [Yes]
	//    OleDbConnection.GetNativeSession()                           [Yes]
	//    OleDbConnection.AttachToNativeSession()                      [Yes]
	//    DbConnection.ConnectionString =                              [Yes]
	//    DbConnection.{Database}                                      [Yes]
	//    DbConnection.{DataSource}                                    [Yes]
	//    DbConnection.{ServerVersion}                                 [Yes]
	//    DbConnection.{State}                                         [Yes]
	//    DbConnection.Open()                                          [Yes]
	//    DbConnection.Close()                                         [Yes]
	//    DbConnection.ChangeDatabase(string databaseName)             [Yes]
	//    DbConnection.EnlistTransaction(Transaction transaction)      [Yes]
	//    DbConnection.GetSchema()                                     [Yes]
	//    DbConnection.GetSchema(String)                               [Yes]
	//    DbConnection.GetSchema(String,String[])                      [Yes]
	//    DbConnection.{DbProviderFactory}                             [Yes]
	//    DbConnection.BeginDbTransaction(IsolationLevel)              [Yes]
	//    DbConnection.CreateDbCommand()                               [Yes]

	/// <summary>
	///  This class provides a connection to an OLE DB data store.
	/// </summary>
	/// <remarks>
	///  This component can be used in multiple threads simultaneously. 
	///  <h2 class="safety_t">Thread Safety</h2> 
	///  All public and instance members are safe for multithreaded operations.
	/// </remarks>
	public sealed partial class OleDbConnection 
		: DbConnection, ICloneable, Structure_IComponentLifeTerminator
	{
		// Fields.

		// Componen lifetime manager.
		Structure_ComponentLifeManager m_ComponentLifeManager;

		// Connection guard

		// Summary:
		//   This field contains reference to mutex guard.
		//   The mutex guard is used for operitions which 
		//   connection state must not change in time of operation.
		Core_MTGuard  m_Guard = new Core_MTGuard();

		// Connection information

		// Summary:
		//   This field contains connection options.
		Core_ConnectionOptions  m_ConnectionOptions;

		// Summary:
		//   This field contains reference to com api provider.
		//   This field value can be null reference.
		IComApiProvider  m_ComApiProvider;

		// Summary:
		//   This field contains reference to attached services.
		//   This field value can be null reference.
		OleDbServices  m_Services;

		// Summary:
		//   This field contains reference to connection state.
		Core_Connection  m_CoreConnection = Core_Connection__Closed.GetNeverOpened();

		// Connection events informations.

		// Info message.
		Structure_Event<OleDbInfoMessageEventArgs>  m_InfoMessageHandlers;
		int  m_FireInfoMessageEventOnUserErrors;

		// State change.
		Structure_Event<StateChangeEventArgs>  m_StateChangeHandlers;

		// Constructors & Destructors.

		// Summary:
		//  Initializes a new instance of the OleDbConnection class.
		public OleDbConnection()
		{
		}
		// Summary:
		//  Initializes a new instance of the OleDbConnection class.
		// Parameters:
		//     connectionString:
		//         A connectionString. See the ConnectionString property.
		public OleDbConnection(String connectionString)
		{
			// A null string leaves the options unset rather than failing.
			if(null != connectionString)
				Helper__SetConnectionOptions(Core_ConnectionOptions.Create(connectionString));
		}
		// Summary:
		//  Initializes a new instance of the OleDbConnection class.
		// Parameters:
		//     connectionString:
		//         A connectionString. See the ConnectionString property.
		//     services:
		//         The OleDbServices object to be assigned to Services property.
		internal OleDbConnection(String connectionString, OleDbServices services)
		{
			if(null != connectionString)
				Helper__SetConnectionOptions(Core_ConnectionOptions.Create(connectionString));

			m_Services = services;
		}
		// Summary:
		//  Initializes a new instance of the OleDbConnection class.
		// Parameters:
		//     cn:
		//         The OleDbConnection object to be cloned.
		// Description:
		//  If the cloning fails, the new instance is disposed and the exception is rethrown.
		private OleDbConnection(OleDbConnection cn, bool cloneSession)
		{
			// The constructor body is a constrained region so that a failed clone reaches the
			// catch and releases whatever was already built.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// CloneConnection may throw OutOfMemoryExceptions.
				m_CoreConnection = cloneSession ? cn.m_CoreConnection.CloneSession() : cn.m_CoreConnection.CloneConnection();
				m_ConnectionOptions = cn.m_ConnectionOptions;
				m_ComApiProvider = cn.m_ComApiProvider;
				m_Services = cn.m_Services;
				m_FireInfoMessageEventOnUserErrors = cn.m_FireInfoMessageEventOnUserErrors;
			}
			catch
			{
				// Disposes the partly built instance so a failed clone leaves no open core
				// connection behind.
				Dispose(true);
				throw;
			}
		}
		// Summary:
		//  This constructor was used in factory.
		// Description:
		//  This method is used in factories for faster construction.
		private OleDbConnection(tagFactoryCnstr tag, IComApiProvider comApiProvider)
		{
			m_ComApiProvider = comApiProvider;
		}
		// Summary:
		//  This constructor was used in factory.
		// Description:
		//  This method is used in factories for faster construction.
		private OleDbConnection(tagFactoryCnstr tag, IComApiProvider comApiProvider, String connectionString)
		{
			m_ComApiProvider = comApiProvider;

			if(null != connectionString)
				Helper__SetConnectionOptions(Core_ConnectionOptions.Create(connectionString));
		}

		// Summary:
		//  Creates a connection that uses the specified COM API provider.
		public static OleDbConnection CreateWithComApiProvider(IComApiProvider comApiProvider)
		{
			// A provider is required; the connection-string overload also accepts a null string.
			if(null == comApiProvider)
				ThrowSysError.argument_is_null(ErrSourceID.OleDbConnection, "CreateWithComApiProvider", "comApiProvider");

			// Create instance.

			return new OleDbConnection(default(tagFactoryCnstr), comApiProvider);
		}
		// Summary:
		//  Creates a connection that uses the specified COM API provider
		//  and connection string.
		public static OleDbConnection CreateWithComApiProvider(IComApiProvider comApiProvider, String connectionString)
		{
			if(null == comApiProvider)
				ThrowSysError.argument_is_null(ErrSourceID.OleDbConnection, "CreateWithComApiProvider", "comApiProvider");

			// Create instance.

			return new OleDbConnection(default(tagFactoryCnstr), comApiProvider, connectionString);
		}

		// Summary:
		//  Gets or sets the COM API provider to be used for the connection.
		public IComApiProvider ComApiProvider
		{
			get
			{
				IComApiProvider result;
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref lock_flag, "get_ComApiProvider");
					result = Implementation__get_ComApiProvider();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
			set
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref lock_flag, "set_ComApiProvider");
					Implementation__set_ComApiProvider(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		// Summary:
		//  Gets or sets the services instance attached to the connection.
		// Description:
		//  If no COM API provider is set, the provider is taken from these services.
		public OleDbServices Services
		{
			get
			{
				OleDbServices result;
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref lock_flag, "get_Services");
					result = Implementation__get_Services();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
			set
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref lock_flag, "set_Services");
					Implementation__set_Services(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		// Summary:
		//  Occurs when the provider reports warnings or informational messages.
		public event OleDbInfoMessageEventHandler InfoMessage
		{
			add
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this, ref lock_flag, "add_InfoMessage");
					Implementation__add_InfoMessage(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
			remove
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					// Removing a handler uses TryLock rather than Lock so unsubscribing from a
					// disposed connection is silently ignored instead of throwing.
					m_ComponentLifeManager.TryLock(this, ref lock_flag);
					if(lock_flag)
						Implementation__remove_InfoMessage(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		// Summary:
		//  Gets or sets a flag value that indicates whether errors are also
		//  reported through the InfoMessage event.
		public bool FireInfoMessageEventOnUserErrors
		{
			get
			{
			    bool result;
                Boolean lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this,ref lock_flag,"get_FireInfoMessageEventOnUserErrors");

                    result = Implementation__get_FireInfoMessageEventOnUserErrors();
                }
                finally
                {
                    if(lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
                return result;
			}
			set
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"set_FireInfoMessageEventOnUserErrors");
                    
					Implementation__set_FireInfoMessageEventOnUserErrors(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		// Methods.

		/// <summary>
		///		Creates a database.
		/// </summary>
		/// <exception cref="OleDbException">
		///		The method call was failed.
		/// </exception>
		public void CreateDatabase()
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"CreateDatabase");
                
				Implementation__CreateDatabase();
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		///		Modifies an existing database.
		/// </summary>
		/// <param name="databaseParameters">
		///		The modification paramaters for the database.
		/// </param>
		/// <exception cref="OleDbException">
		///		The method call was failed.
		/// </exception>
		public void ModifyDatabase(string databaseParameters)
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"ModifyDatabase");
                
				Implementation__ModifyDatabase(databaseParameters);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		///		Drops the current database.
		/// </summary>
		/// <exception cref="OleDbException">
		///		The method call was failed.
		/// </exception>
		public void DropDatabase()
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"DropDatabase");
                
				Implementation__DropDatabase();
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		///  Creates a new connection that shares the session of this connection.
		/// </summary>
		/// <returns>
		///		The newly created connection.
		/// </returns>
		public OleDbConnection CloneSession()
		{
			OleDbConnection result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"CloneSession");

				result = Implementation__Clone(true);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Returns an OleDbTransaction for the connection.
		/// </summary>
		/// <param name="isolationLevel">
		///		The System.Data.IsolationLevel setting for the transaction.
		/// </param>
		/// <returns>
		///		A OleDbTransaction object.
		/// </returns>
		public OleDbTransaction BeginTransaction(System.Data.IsolationLevel isolationLevel)
		{
			OleDbTransaction result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"BeginTransaction(isolationLevel)");
                
				result = Implementation__BeginTransaction(isolationLevel);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}
		
		/// <summary>
		///		Returns an OleDbTransaction for the connection.
		/// </summary>
		/// <returns>
		///		A OleDbTransaction object.
		/// </returns>
		public OleDbTransaction BeginTransaction()
		{
			OleDbTransaction result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"BeginTransaction");
                
				// Unspecified leaves the choice of isolation level to the core connection.
				result = Implementation__BeginTransaction(System.Data.IsolationLevel.Unspecified);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Creates and returns a OleDbCommand object when called on a database connection.
		/// </summary>
		/// <returns>
		///		A OleDbCommand object.
		/// </returns>
		public OleDbCommand CreateCommand()
		{
			OleDbCommand result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"CreateCommand");
                
				result = Implementation__CreateCommand();
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Returns schema information from the data source.
		/// </summary>
		/// <param name="schemaID">
		///		An OLE DB DBSCHEMA_* constant or user_defined GUID.
		/// </param>
		/// <param name="restrictions">
		///		Sets qualifier filter.
		/// </param>
		/// <returns>
		///		A DataTable of schema information.
		/// </returns>
		/// <exception cref="OleDbException">
		///		The method call was failed.
		/// </exception>
		public DataTable GetOleDbSchemaTable(Guid schemaID, object[] restrictions)
		{
			DataTable result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"GetOleDbSchemaTable");
                
				result = Implementation__GetOleDbSchemaTable(schemaID, restrictions);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Acquires this connection schema.
		/// </summary>
		/// <param name="collectionName">
		///		Specifies the name of the schema to return.
		/// </param>
		/// <param name="restrictionValues">
		///		Specifies a set of restriction values for the requested schema.
		/// </param>
		/// <returns>
		///		A DataTable of schema information.
		/// </returns>
		public DataTable GetSchema(string collectionName, object[] restrictionValues)
		{
			DataTable result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"GetSchema");
                
				result = Implementation__GetSchema(collectionName, restrictionValues);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Gets the native OLE DB session of the connection.
		/// </summary>
		/// <returns>
		///		A pointer to the native session.
		/// </returns>
		public t_com_ptr GetNativeSession()
		{
			t_com_ptr result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"GetNativeSession");
                
				result = Implementation__GetNativeSession();
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Attaches the connection to a native OLE DB session.
		/// </summary>
		/// <param name="nativeSession">
		///		The native session.
		/// </param>
		public void AttachToNativeSession(t_com_ptr_wrapper nativeSession)
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"AttachToNativeSession");
                
				Implementation__AttachToNativeSession(nativeSession);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		// Callbacks.

		// DbConnection

		// Summary:
		//  Gets or sets the ConnectionString.
		public override string ConnectionString
		{
			get
			{
				string result;
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"get_ConnectionString");
                    
					result = Implementation__get_ConnectionString();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
			set
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"set_ConnectionString");
                    
					Implementation__set_ConnectionString(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		/// <summary>
		///		Gets the initial catalog property.
		/// </summary>
		public override string Database
		{
			get
			{
				string result;
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"get_Database");
                    
					result = Implementation__get_Database();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
		}

		/// <summary>
		///		Gets the data source property.
		/// </summary>
		public override string DataSource
		{
			get
			{
				string result;
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"get_DataSource");
                    
					result = Implementation__get_DataSource();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
		}

		/// <summary>
		///		Gets the server version string.
		/// </summary>
		public override string ServerVersion
		{
			get
			{
				string result;
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"get_ServerVersion");
                    
					result = Implementation__get_ServerVersion();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
		}

		/// <summary>
		///		Gets the System.Data.ConnectionState property.
		/// </summary>
		public override ConnectionState State
		{
			get
			{
				ConnectionState result;
				
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"get_State");
                    
					result = Implementation__get_State();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
		}

		/// <summary>
		///		Opens a database connection with the property settings specified by the ConnectionString.
		/// </summary>
		public override void Open()
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"Open");
                
				Implementation__Open();
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		///		Closes the connection to the database. This is the preferred method of closing any open connection.
		/// </summary>
		public override void Close()
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"Close");
                
				Implementation__Close();
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		///		Changes the current database for an open OleDbConnection.
		/// </summary>
		/// <param name="databaseName">
		///		The name of the database to be used.
		/// </param>
		public override void ChangeDatabase(string databaseName)
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"ChangeDatabase");
                
				Implementation__ChangeDatabase(databaseName);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		///		Enlists in the specified transaction as a distributed transaction.
		/// </summary>
		/// <param name="transaction">
		///		A reference to an existing System.Transactions.Transaction
		///		in which to enlist.
		/// </param>
		public override void EnlistTransaction(Transaction transaction)
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"EnlistTransaction");
                
				Implementation__EnlistTransaction(transaction);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		///		Returns schema information for the data source of this OleDbConnection.
		/// </summary>
		/// <returns>
		///		A DataTable that contains schema information.
		/// </returns>
		public override DataTable GetSchema()
		{
			DataTable result;
			
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"GetSchema");
                
				// With no name, the metadata collections list is returned, matching
				// DbConnection.GetSchema().
				result = Implementation__GetSchema(Schema_Std__Names.MetaDataCollections.Name, null);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Returns schema information for the data source of this OleDbConnection.
		/// </summary>
		/// <param name="collectionName">
		///		Specifies the name of the schema to return.
		/// </param>
		/// <returns>
		///		A DataTable that contains schema information.
		/// </returns>
		public override DataTable GetSchema(string collectionName)
		{
			DataTable result;
			
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"GetSchema");
               
				result = Implementation__GetSchema(collectionName, null);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Returns schema information for the data source of this OleDbConnection.
		/// </summary>
		/// <param name="collectionName">
		///		Specifies the name of the schema to return.
		/// </param>
		/// <param name="restrictionValues">
		///		Specifies a set of restriction values for the requested schema.
		/// </param>
		/// <returns>
		///		A DataTable that contains schema information.
		/// </returns>
		public override DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			DataTable result;
			
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"GetSchema");
                
				result = Implementation__GetSchema(collectionName, restrictionValues);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Gets DbProviderFactory for this class.
		/// </summary>
		/// <returns>
		///		OleDbFactory object.
		/// </returns>
		protected override DbProviderFactory DbProviderFactory
		{
			get
			{
				OleDbFactory result;
                                
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"get_DbProviderFactory");
                    
					result = Implementation__get_DbProviderFactory();
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
				return result;
			}
		}

		/// <summary>
		///		Begins a database transaction with the specified isolation level.
		/// </summary>
		/// <param name="isolationLevel">
		///		The transaction isolation level for this connection.
		/// </param>
		/// <returns>
		///		A DbTransaction object.
		/// </returns>
		protected override DbTransaction BeginDbTransaction(System.Data.IsolationLevel isolationLevel)
		{
			DbTransaction result;
			
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"BeginDbTransaction");
                
				result = Implementation__BeginTransaction(isolationLevel);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Creates and returns a DbCommand object associated with the current connection.
		/// </summary>
		/// <returns>
		///		A DbCommand object.
		/// </returns>
		protected override DbCommand CreateDbCommand()
		{
			DbCommand result;
			
			// Create the DbCommand.

			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"CreateDbCommand");
               
				result = Implementation__CreateCommand();
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		/// <summary>
		///		Occurs when the state of the connection changes.
		/// </summary>
		public override event StateChangeEventHandler StateChange
		{
			add
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					m_ComponentLifeManager.Lock(this,ref lock_flag,"add_StateChange");
                    
					Implementation__add_StateChange(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
			remove
			{
				Boolean lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions();
				try
				{
					// As with InfoMessage, removal after dispose is a no-op, not an error.
					m_ComponentLifeManager.TryLock(this,ref lock_flag);
					if(lock_flag)
						Implementation__remove_StateChange(value);
				}
				finally
				{
					if(lock_flag)
						m_ComponentLifeManager.UnLock(this);
				}
			}
		}

		/// <summary>
		///		Not supported by this connection.
		/// </summary>
		protected override void OnStateChange(StateChangeEventArgs stateChange)
		{
			// Not implemented.
			ThrowSysError.method_not_impl(ErrSourceID.OleDbConnection, "OnStateChange");
		}

		/// <summary>
		///	Releases the used resources.
		/// </summary>
		/// <param name="disposing">
		///		If true, the method was called from Dispose; false if it was called from finalizer.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Disposal goes through the life manager, which calls ComponentLife__Terminator,
			// possibly after waiting for current callers.
			m_ComponentLifeManager.Dispose(this, disposing);
		}

		// ICloneable

		/// <summary>
		///  Creates a new connection with the options of this connection.
		/// </summary>
		/// <returns>
		///		The newly created connection.
		/// </returns>
		object ICloneable.Clone()
		{
			object result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_ComponentLifeManager.Lock(this,ref lock_flag,"ICloneable.Clone");

				result = Implementation__Clone(false);
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
			return result;
		}

		void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
		{
			ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.OleDbConnection, ExecMethodName);
		}

		/// <summary>
		/// Runs once when the life manager disposes the component. On disposing, every shared field
		/// is swapped to null atomically so later readers see either the old value or null, never a
		/// torn state. The finalizer path leaves the fields alone because other managed objects may
		/// already be finalized.
		/// </summary>
		void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
		{
			Core_Connection CoreConnection = null;
			Structure_Event<StateChangeEventArgs> Handlers = null;
			ConnectionState oldState;

			if(disposing)
			{
				// The core connection is detached before it is closed so no other thread can start
				// work on it while it is being torn down.
				CoreConnection = Interlocked.Exchange(ref m_CoreConnection, null);
                
				Structure_Event<OleDbInfoMessageEventArgs> InfoMessageHandlers = Interlocked.Exchange(ref m_InfoMessageHandlers, null);
				Handlers = Interlocked.Exchange(ref m_StateChangeHandlers, null);

				Interlocked.Exchange(ref m_ComApiProvider, null);
				Interlocked.Exchange(ref m_ConnectionOptions, null);
				Interlocked.Exchange(ref m_Services, null);

				// After the guard is nulled, any Implementation method that reaches
				// lock(Helper__GetGuard()) would lock on null, so this relies on the life manager
				// refusing new callers first.
				Interlocked.Exchange(ref m_Guard, null);

				if(InfoMessageHandlers != null)
				{
					InfoMessageHandlers.Clear();
				}
			}
			
			// Base disposal runs before the core connection is closed and the event fires, so
			// handlers see an already disposed component.
			base.Dispose(disposing);
			
			// Closed is the default old state so that a finalizer pass, or a never opened
			// connection, fires no state change: Closed to Closed is skipped by
			// Helper__FireStateChangeEvent.
			oldState = ConnectionState.Closed;
			if(CoreConnection != null)
			{
				oldState = CoreConnection.GetState();
				// A null owner is passed because the connection fields are already cleared and the
				// core must not call back into this object.
				CoreConnection.CloseConnection(null);
			}

			// Handlers were taken out of the field above, so this is the last event these
			// subscribers receive; they are cleared right after it.
			Helper__FireStateChangeEvent(this, Handlers, oldState, ConnectionState.Closed);
			if(Handlers != null)
			{
				Handlers.Clear();
			}
		}

		internal void ComponentLife__TryLock(ref bool lock_flag)
		{
			m_ComponentLifeManager.TryLock(this, ref lock_flag);
		}

		internal void ComponentLife__UnLock()
		{
			m_ComponentLifeManager.UnLock(this);
		}

		[Conditional("DEBUG")]
		internal void Debug__ComponentLife__CheckLifeIsLock()
		{
		}

		[Conditional("DEBUG")]
		internal static void Debug__ComponentLife__CheckLifeIsLock(OleDbConnection Connection2)
		{
		}

		internal void Internal__SafeClose(Core_Connection CoreConnection)
		{
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				// TryLock makes a close on a disposed connection do nothing.
				m_ComponentLifeManager.TryLock(this, ref lock_flag);
				if(lock_flag)
				{
					Implementation__SafeClose(CoreConnection);
				}
			}
			finally
			{
				if(lock_flag)
					m_ComponentLifeManager.UnLock(this);
			}
		}

		/// <summary>
		/// Returns the guard without a life lock; callers must already hold one, since disposal
		/// nulls this field.
		/// </summary>
		internal Core_MTGuard Dangerous_GetGuard()
		{
			return Helper__GetGuard();
		}

		internal Core_Connection Dangerous_GetCoreConnection()
		{
			return m_CoreConnection;
		}

		internal IComApiProvider Dangerous_GetComApiProviderForWork()
		{
			return Helper__GetComApiProviderForWork();
		}

		/// <summary>
		/// Sets the field directly, bypassing the core connection and the guard.
		/// </summary>
		internal void Dangerous_SetComApiProvider(IComApiProvider comApiProvider)
		{
			m_ComApiProvider = comApiProvider;
		}

		internal OleDbServices Dangerous_GetServices()
		{
			return m_Services;
		}

		internal void Dangerous_SetServices(OleDbServices services)
		{
			m_Services = services;
		}

		/// <summary>
		///		Builds a OleDbException for the connection.
		/// </summary>
		/// <param name="call_result">
		///		Result information.
		/// </param>
		/// <param name="Connection">
		///		An OleDbConnection.
		/// </param>
		/// <param name="src_id">
		///		Error source identifier.
		/// </param>
		/// <param name="msg_id_1N">
		///		First error message identifier.
		/// </param>
		/// <param name="msg_args">
		///		Context message identifiers or insert strings.
		/// </param>
		/// <returns>
		///		A OleDbException when routine call was failed, otherwise null.
		/// </returns>
		internal static OleDbException Dangerous__ProcessResult(
			t_com_call_result call_result, OleDbConnection Connection,
			ErrSourceID src_id, ErrMessageID msg_id_1N, params object[] msg_args
			)
		{
			// Reads the handlers and the flag once up front; Connection may be null, and then no
			// events are fired at all.
			Structure_Event<OleDbInfoMessageEventArgs> IMEvents = null;
			var FireInfoMessageEventOnUserErrors = false;

			IMEvents = Connection?.m_InfoMessageHandlers;
			FireInfoMessageEventOnUserErrors = Connection != null ? Structure_ADP.int_to_bool(Connection.m_FireInfoMessageEventOnUserErrors) : false;

			// A failure code always produces an exception to return. It is also reported through
			// InfoMessage only when the user asked for errors to be reported as info messages.
			if(fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed(call_result.ResultErrorCode))
			{
				OleDbException exception = new OleDbException(call_result);
				exception.add_error(call_result.ResultErrorCode, src_id, msg_id_1N);
				exception.push(ErrMessageID.text__with_errors).push_args(msg_args);

				if(FireInfoMessageEventOnUserErrors && IMEvents != null)
				{
					// The event receives a copy so handlers cannot alter the exception the caller
					// will raise.
					OleDbException clone = new OleDbException(exception);
					IMEvents.Fire(Connection, new OleDbInfoMessageEventArgs(clone));
				}

				return exception;
			}
			else
			{
				// Success with a code other than S_OK is treated as a warning: reported to
				// handlers if any, never thrown.
				if(!fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.ok(call_result.ResultErrorCode))
				{
					if(IMEvents != null)
					{
						OleDbException exception = new OleDbException(call_result);
						exception.add_error(call_result.ResultErrorCode, src_id, msg_id_1N);
						exception.push(ErrMessageID.text__with_warnings).push_args(msg_args);
						IMEvents.Fire(Connection, new OleDbInfoMessageEventArgs(exception));
					}
					return null;
				}

				// A plain success that still carries error info is reported as a notification;
				// without handlers it is dropped.
				if(call_result.UnkErrorInfo != null)
				{
					if(IMEvents != null)
					{
						OleDbException exception = new OleDbException(call_result);
						exception.add_error(call_result.ResultErrorCode, src_id, msg_id_1N);
						exception.push(ErrMessageID.text__with_notifications).push_args(msg_args);
						IMEvents.Fire(Connection, new OleDbInfoMessageEventArgs(exception));
					}
					return null;
				}
			}

			return null;
		}

		/// <summary>
		///		Builds and throws a OleDbException for the connection.
		/// </summary>
		/// <param name="call_ctx">
		///		Result information.
		/// </param>
		/// <param name="Connection">
		///		An OleDbConnection.
		/// </param>
		/// <param name="src_id">
		///		Error source identifier.
		/// </param>
		/// <param name="msg_id_1N">
		///		First error message identifier.
		/// </param>
		/// <param name="msg_args">
		///		Context message identifiers or insert strings.
		/// </param>
		internal static void Dangerous__ProcessResult_And_Throw(
			t_com_call_ctx_std call_ctx, OleDbConnection Connection,
			ErrSourceID src_id, ErrMessageID msg_id_1N, params object[] msg_args
			)
		{
			// A null result means success, warning or notification, none of which throw.
			OleDbException exception = Dangerous__ProcessResult(call_ctx, Connection, src_id, msg_id_1N, msg_args);
			if(exception != null)
				exception.raise();
		}

		/// <summary>
		///		Replaces the existing connection state object to new connection state object.
		/// </summary>
		/// <param name="NewCoreConnection">
		///		A new connection state object.
		/// </param>
		/// <param name="FromCoreConnection">
		///		A old connection state object.
		/// </param>
		/// <param name="resetOptions">
		///		Set true to reset option.
		/// </param>
		internal void Dangerous_ReplaceCoreConnection(Core_Connection NewCoreConnection, Core_Connection FromCoreConnection, bool resetOptions)
		{
			// Swaps the core connection only if it is still FromCoreConnection, so a concurrent
			// replacement is not overwritten.
			Core_Connection SaveCoreConnection = null;
			RuntimeHelpers.PrepareConstrainedRegions();
			// The empty try with the work in finally runs the swap as a constrained region, so a
			// thread abort cannot split the state update from the options reset.
			try {}
			finally
			{
				// update state.
				SaveCoreConnection = Interlocked.CompareExchange(ref m_CoreConnection, NewCoreConnection, FromCoreConnection);

				if(resetOptions)
				{
					Interlocked.Exchange(ref m_ConnectionOptions, null);
				}
			}

			// SaveCoreConnection is the value found in the field, which equals FromCoreConnection
			// only when the swap happened. If another thread replaced it first, the event reports
			// that object's state as the original state. The event is raised outside the finally
			// so handler code does not run in the constrained region.
			Helper__FireStateChangeEvent(this, m_StateChangeHandlers, SaveCoreConnection.GetState(), NewCoreConnection.GetState());
		}

		// 
		// C# API - Implementations
		//

		IComApiProvider Implementation__get_ComApiProvider()
		{
			lock(Helper__GetGuard())
			{
				return m_CoreConnection.GetComApiProvider(this);
			}
		}
		void Implementation__set_ComApiProvider(IComApiProvider comApiProvider)
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.SetComApiProvider(this, comApiProvider);
			}
		}

		OleDbServices Implementation__get_Services()
		{
			lock(Helper__GetGuard())
			{
				return m_CoreConnection.GetServices(this);
			}
		}
		void Implementation__set_Services(OleDbServices services)
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.SetServices(this, services);
			}
		}

		void Implementation__add_InfoMessage(OleDbInfoMessageEventHandler handler)
		{
			if(handler == null)
			{
				return;
			}
			// Lazy creation. CompareExchange keeps the first manager if two threads race, and the
			// loser's instance is discarded, so the Register below always uses the single stored
			// one.
			if(m_InfoMessageHandlers == null)
			{
				Interlocked.CompareExchange(
					ref m_InfoMessageHandlers,
					new Structure_Event<OleDbInfoMessageEventArgs>(),
					null
					);
			}
			m_InfoMessageHandlers.Register(handler);
		}

		void Implementation__remove_InfoMessage(OleDbInfoMessageEventHandler handler)
		{
			if(handler == null)
			{
				return;
			}
			// The field is read once into a local so a concurrent dispose that nulls it cannot
			// cause a null dereference between the check and the call.
			Structure_Event<OleDbInfoMessageEventArgs> Manager = m_InfoMessageHandlers;
			Thread.MemoryBarrier();
			if(Manager != null)
			{
				Manager.UnRegister(handler);
			}
		}

		bool Implementation__get_FireInfoMessageEventOnUserErrors()
		{
			return Structure_ADP.int_to_bool(m_FireInfoMessageEventOnUserErrors);
		}
		void Implementation__set_FireInfoMessageEventOnUserErrors(bool value)
		{
			// Stored as an int because Interlocked.Exchange has no bool overload;
			// Dangerous__ProcessResult reads it without taking the guard.
			Interlocked.Exchange(ref m_FireInfoMessageEventOnUserErrors, Structure_ADP.bool_to_int(value));
		}

		//

		string Implementation__get_ConnectionString()
		{
			lock(Helper__GetGuard())
			{
				return m_CoreConnection.GetUserConnectionString(m_ConnectionOptions);
			}
		}
		void Implementation__set_ConnectionString(string value)
		{
			lock(Helper__GetGuard())
			{
				// The options are parsed by the current core connection, which may refuse a change
				// in its present state, before anything is replaced.
				Core_ConnectionOptions coNewOptions = m_CoreConnection.CreateNewConnectionOptions(value);

				Helper__SetConnectionOptions(coNewOptions);
				// A new connection string always resets the core to a never opened closed state.
				Helper__SetCoreConnection(Core_Connection__Closed.GetNeverOpened());
			}
		}

		string Implementation__get_Database()
		{
			lock(Helper__GetGuard())
			{
				return m_CoreConnection.GetDatabase(m_ConnectionOptions);
			}
		}

		string Implementation__get_DataSource()
		{
			lock(Helper__GetGuard())
			{
				return m_CoreConnection.GetDataSource(m_ConnectionOptions);
			}
		}

		string Implementation__get_ServerVersion()
		{
			lock(Helper__GetGuard())
			{
				return m_CoreConnection.GetServerVersion(this);
			}
		}

		/// <summary>
		/// Reads the state without the guard so State stays callable while another thread holds the
		/// guard, for example during Open.
		/// </summary>
		ConnectionState Implementation__get_State()
		{
			Core_Connection CoreConnection = m_CoreConnection;
			Thread.MemoryBarrier();
			return CoreConnection.GetState();
		}

		void Implementation__Open()
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.OpenConnection(this, m_ConnectionOptions);
			}
		}

		void Implementation__CreateDatabase()
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.CreateDatabase(this, m_ConnectionOptions);
			}
		}

		void Implementation__ModifyDatabase(string databaseParameters)
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.ModifyDatabase(this, databaseParameters);
			}
		}

		void Implementation__DropDatabase()
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.DropDatabase(this);
			}
		}

		void Implementation__Close()
		{
			lock(Helper__GetGuard())
			{
				Helper__Close();
			}
		}

		void Implementation__SafeClose(Core_Connection CoreConnection)
		{
			lock(Helper__GetGuard())
			{
				// Closes only if the core is still the one the caller saw; if it was replaced in
				// between, the close is skipped.
				if(m_CoreConnection == CoreConnection)
				{
					Helper__Close();
				}
			}
		}

		void Implementation__ChangeDatabase(string databaseName)
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.ChangeDatabase(databaseName);
			}
		}

		void Implementation__EnlistTransaction(Transaction transaction)
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.EnlistTransaction(this, transaction);
			}
		}

		OleDbTransaction Implementation__BeginTransaction(System.Data.IsolationLevel IsoLevel)
		{
			OleDbTransaction result;

			lock(Helper__GetGuard())
			{
				result = m_CoreConnection.BeginTransaction(this, IsoLevel);
			}

			return result;
		}

		/// <summary>
		/// No guard is taken; the command only keeps a reference to this connection.
		/// </summary>
		OleDbCommand Implementation__CreateCommand()
		{
			return new OleDbCommand(string.Empty, this);
		}

		DataTable Implementation__GetOleDbSchemaTable(Guid schemaID, object[] restrictions)
		{
			DataTable result;

			lock(Helper__GetGuard())
			{
				result = m_CoreConnection.GetOleDbSchemaTable(this, schemaID, restrictions);
			}

			return result;
		}

		DataTable Implementation__GetSchema(string collectionName, object[] restrictionValues)
		{
			DataTable result;
            
			lock(Helper__GetGuard())
			{
				result = m_CoreConnection.GetSchema(this, collectionName, restrictionValues);
			}
            
			return result;
		}

		t_com_ptr Implementation__GetNativeSession()
		{
			t_com_ptr result;

			lock(Helper__GetGuard())
			{
				result = m_CoreConnection.GetNativeSession();
			}

			return result;
		}

		void Implementation__AttachToNativeSession(t_com_ptr_wrapper nativeSession)
		{
			lock(Helper__GetGuard())
			{
				m_CoreConnection.AttachToNativeSession(this, nativeSession);
			}
		}

		void Implementation__add_StateChange(StateChangeEventHandler handler)
		{
			if(handler == null)
			{
				return;
			}
			if(m_StateChangeHandlers == null)
			{
				Interlocked.CompareExchange(
					ref m_StateChangeHandlers,
					new Structure_Event<StateChangeEventArgs>(),
					null
					);
			}
			m_StateChangeHandlers.Register(handler);
		}

		void Implementation__remove_StateChange(StateChangeEventHandler handler)
		{
			if(handler == null)
			{
				return;
			}
			Structure_Event<StateChangeEventArgs> Manager = m_StateChangeHandlers;
			Thread.MemoryBarrier();
			if(Manager != null)
			{
				Manager.UnRegister(handler);
			}
		}

		OleDbConnection Implementation__Clone(bool cloneSession)
		{
			OleDbConnection NewConnection = null;
            
			// Clone.

			lock(Helper__GetGuard())
			{
				// The clone constructor runs in a finally block so it is not interrupted by a
				// thread abort between creating the copy and returning it.
				RuntimeHelpers.PrepareConstrainedRegions();
				try { }
				finally
				{
					NewConnection = new OleDbConnection(this, cloneSession);
				}
			}

			return NewConnection;
		}

		OleDbFactory Implementation__get_DbProviderFactory()
		{
			return OleDbFactory.Instance;
		}

		// Overview:
		//   Helper methods.
		// Description:
		//   These methods are assosicate the shared informations of the connection.

		Core_MTGuard Helper__GetGuard()
		{
			return m_Guard;
		}

		/// <summary>
		/// Resolution order: the explicitly set provider, then the one from attached services, then
		/// the native provider. The result is never null.
		/// </summary>
		IComApiProvider Helper__GetComApiProviderForWork()
		{
			IComApiProvider result = null;

			result = m_ComApiProvider;

			if(result != null)
				return result;

			result = Helper__TryGetComApiProviderFromServices();

			if(result != null)
				return result;

			return NativeComApiProvider.Instance;
		}

		IComApiProvider Helper__TryGetComApiProviderFromServices()
		{
			// No services attached means no provider from that source, not an error.
			if(m_Services == null)
				return null;

			IComApiProvider result;
			Boolean lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				m_Services.ComponentLife__TryLock(ref lock_flag);
				// Services that are attached but already disposed raise an error rather than
				// silently falling back to the native provider.
				if(!lock_flag)
					ThrowSysError.object_was_disposed(
						new Core_ExceptionRecord(
							fendevio.lib.com.HResultCode.E_FAIL,
							ErrSourceID.OleDbConnection,
							ErrMessageID.cn_err__cant_detect_com_api_provider__attached_services_was_disposed_0
							),
						"Services"
						);

				result = m_Services.Dangerous__GetComApiProvider();
			}
			finally
			{
				if(lock_flag)
					m_Services.ComponentLife__UnLock();
			}

			return result;
		}

		void Helper__SetConnectionOptions(Core_ConnectionOptions NewConnectionOptions)
		{
			Interlocked.Exchange(ref m_ConnectionOptions, NewConnectionOptions);
		}

		void Helper__SetCoreConnection(Core_Connection NewCoreConnection)
		{
			Helper__SetCoreConnectionEx(NewCoreConnection);
		}

		void Helper__SetCoreConnectionEx(Core_Connection NewCoreConnection)
		{
			Interlocked.Exchange(ref m_CoreConnection, NewCoreConnection);
		}

		void Helper__Close()
		{
			m_CoreConnection.CloseConnection(this);
		}

		static void Helper__FireStateChangeEvent(
			object Sender, 
			Structure_Event<StateChangeEventArgs> Handlers, 
			ConnectionState OriginalState, 
			ConnectionState CurrentState
			)
		{
			// Equal states fire nothing, so repeated closes are not reported.
			if(OriginalState == CurrentState)
			{
				return;
			}
            
			if(Handlers == null)
			{
				return;
			}
            
			// Fire events.

			//NoteTrace:
			//  * This trick converts
			//      new StateChangeEventArgs(ConnectionState.Closed,ConnectionState.Open)
			//    to static readonly StateChangeEventArgs sm_SCEA__Close_Open.
				
			StateChangeEventArgs EventArgs = null;

			// The two common transitions reuse shared static argument objects to avoid an
			// allocation per event; handlers therefore must not rely on receiving a new instance.
			if(OriginalState == ConnectionState.Closed && CurrentState == ConnectionState.Open)
			{
				EventArgs = sm_SCEA__Close_Open;
			}
			else if(OriginalState == ConnectionState.Open && CurrentState == ConnectionState.Closed)
			{
				EventArgs = sm_SCEA__Open_Close;
			}
			else
			{
				EventArgs = new StateChangeEventArgs(OriginalState, CurrentState);
			}

			Handlers.Fire(Sender, EventArgs);
		}

		// Static values.

		// Common state change events arguments classes.
		static readonly StateChangeEventArgs sm_SCEA__Close_Open = new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open);
		static readonly StateChangeEventArgs sm_SCEA__Open_Close = new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed);
	}
}
