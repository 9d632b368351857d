/*
 * Wraps an OLE DB data adapter on top of DbDataAdapter, keeping its four commands and two
 * row-update handler lists in private fields. Each public and overridden member takes the
 * component-life lock through m_ComponentLifeManager, calls a matching Implementation__ method,
 * and releases the lock in finally only when the flag shows it was taken. The IDbDataAdapter
 * members and the event removers use TryLock instead. When TryLock does not grant the lock,
 * getters return null and removal does nothing, while setting a non-null command throws a disposed
 * error. Field writes go through Interlocked, and handler lists are created lazily and read
 * through a local snapshot before use.
 */
using System;
using System.Threading;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Transactions;
namespace fendevio.data.oledb
{
	using structure;
	using core;
	using lib.com;
	/// <summary>
	/// Implementing Structure_IComponentLifeTerminator supplies two callbacks, near the end of the
	/// class: ComponentLife__ThrowObjectDisposed for the disposed error and
	/// ComponentLife__Terminator for the final cleanup.
	/// </summary>
	public sealed class OleDbDataAdapter : DbDataAdapter, IDbDataAdapter, ICloneable, Structure_IComponentLifeTerminator
	{
		#region Public Interface

		///<summary>
		///Default Constructor
		///</summary>
		public OleDbDataAdapter() : base() {}

		///<summary>
		///Selectcommand Constructor
		///</summary>
		public OleDbDataAdapter (OleDbCommand selectCommand) : base()
		{
			// Goes through the locking SelectCommand setter, so the OleDbCommand overload of
			// Implementation__set_SelectCommand stores the value; a null argument is stored as
			// null.
			SelectCommand = selectCommand;
		}

		///<summary>
		///SCT Constructor
		///</summary>
		///<param name="selectCommandText"></param>
		///<param name="selectConnectionString"></param>
		public OleDbDataAdapter (string selectCommandText, string selectConnectionString) : base()
		{
			// The adapter builds this connection itself from the string, and the only reference to
			// it ends up on the new select command.
			OleDbConnection initConnection = new OleDbConnection (selectConnectionString);

			SelectCommand = new OleDbCommand (
				selectCommandText, 
				initConnection
				);

		}

		///<summary>
		///SCT Constructor
		///</summary>
		///<param name="selectCommandText"></param>
		///<param name="selectConnection"></param>
		public OleDbDataAdapter (string selectCommandText, OleDbConnection selectConnection) : base()
		{
			SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
		}

		///<summary>
		///SCTT Constructor
		///</summary>
		///<param name="selectCommandText"></param>
		///<param name="selectConnection"></param>
		///<param name="selectTransaction"></param>
		public OleDbDataAdapter (string selectCommandText, OleDbConnection selectConnection, OleDbTransaction selectTransaction)
			: base()
		{
			// The transaction is handed straight to the command; the adapter keeps no reference of
			// its own to it.
			SelectCommand = new OleDbCommand(selectCommandText, selectConnection, selectTransaction);
		}
			
		///<summary>
		///Get/Set the DeleteCommand
		///</summary>
		public OleDbCommand DeleteCommand
		{
			get 
			{
				OleDbCommand ret = null;

				// Lock sets lock_flag through ref. If Lock throws before taking the lock, the flag
				// stays false and finally does not unlock something this call never held.
				bool lock_flag = false;
				// Marks the following try/finally as a constrained region, so the runtime prepares
				// the finally block before entering the try and the unlock is not lost to an
				// out-of-band failure.
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					// The member name goes to the manager together with this.
					// ComponentLife__ThrowObjectDisposed takes the same kind of name when it
					// reports a disposed object.
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "get_DeleteCommand" );
					ret = Implementation__get_DeleteCommand ();
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "set_DeleteCommand" );
					// value is typed OleDbCommand here, so overload resolution picks the
					// OleDbCommand setter, which stores it with no type check.
					Implementation__set_DeleteCommand ( value );
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///Get/Set the InsertCommand
		///</summary>
		public OleDbCommand InsertCommand
		{
			get 
			{
				OleDbCommand ret = null;

				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "get_InsertCommand" );
					ret = Implementation__get_InsertCommand();
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "set_InsertCommand" );
					Implementation__set_InsertCommand ( value );
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///Get/Set the SelectCommand
		///</summary>
		public OleDbCommand SelectCommand
		{
			get 
			{
				OleDbCommand ret = null;

				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "get_SelectCommand" );
					ret = Implementation__get_SelectCommand ();
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "set_SelectCommand" );
					Implementation__set_SelectCommand ( value );
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///Get/Set the UpdateCommand
		///</summary>
		public OleDbCommand UpdateCommand
		{
			get 
			{
				OleDbCommand ret = null;

				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "get_UpdateCommand" );
					ret = Implementation__get_UpdateCommand ();
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "set_UpdateCommand" );
					Implementation__set_UpdateCommand ( value );
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///Event: RowUpdated
		///</summary>
		public event OleDbRowUpdatedEventHandler RowUpdated
		{
			add 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "add_RowUpdated" );
					// A null handler is ignored by the implementation, and no list is created for
					// it.
					Implementation__add_RowUpdated ( value );
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
			remove 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					// Removal uses TryLock rather than Lock. If the lock is not granted, the
					// handler is simply left registered and no error is raised.
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{ 
						Implementation__remove_RowUpdated ( value );
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

			}
		}

		///<summary>
		///Event: RowUpdating
		///</summary>
		public event OleDbRowUpdatingEventHandler RowUpdating
		{
			add 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.Lock ( this, ref lock_flag, "add_RowUpdating" );
					Implementation__add_RowUpdating ( value );
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
			remove 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					// Same TryLock rule as RowUpdated removal: without the lock, nothing is
					// removed and nothing is thrown.
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{ 
						Implementation__remove_RowUpdating ( value );
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///CreateRowUpdatedEvent
		///</summary>
		///<param name="dataRow"></param>
		///<param name="command"></param>
		///<param name="statementType"></param>
		///<param name="tableMapping"></param>
		///<returns></returns>
		protected override RowUpdatedEventArgs CreateRowUpdatedEvent (DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			OleDbRowUpdatedEventArgs ret = null;

			bool lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions ();
			try
			{
				m_ComponentLifeManager.Lock ( this, ref lock_flag, "CreateRowUpdatedEvent" );
				// The base class builds update events through this method. The command must be an
				// OleDbCommand or null; any other type raises a bug-check error rather than an
				// argument error.
				ret = Implementation__CreateRowUpdatedEventArgs ( dataRow, command, statementType, tableMapping );
			}
			finally
			{
				if ( lock_flag )
				{ m_ComponentLifeManager.UnLock ( this); }
			}

			return ret;
		}

		///<summary>
		///CreateRowUpdatingEvent
		///</summary>
		///<param name="dataRow"></param>
		///<param name="command"></param>
		///<param name="statementType"></param>
		///<param name="tableMapping"></param>
		///<returns></returns>
		protected override RowUpdatingEventArgs CreateRowUpdatingEvent (DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			OleDbRowUpdatingEventArgs ret = null;

			bool lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions ();
			try
			{
				m_ComponentLifeManager.Lock ( this, ref lock_flag, "CreateRowUpdatingEvent" );
				// Same rule as CreateRowUpdatedEvent: a command that is neither null nor
				// OleDbCommand raises a bug-check error.
				ret = Implementation__CreateRowUpdatingEventArgs ( dataRow, command, statementType, tableMapping );
			}
			finally
			{
				if ( lock_flag )
				{ m_ComponentLifeManager.UnLock ( this); }
			}

			return ret;
		}

		///<summary>
		///OnRowUpdated
		///</summary>
		///<param name="value"></param>
		protected override void OnRowUpdated (RowUpdatedEventArgs value)
		{
			bool lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions ();
			try
			{
				m_ComponentLifeManager.Lock ( this, ref lock_flag, "OnRowUpdated" );
				// Handlers registered through the RowUpdated event are fired by the
				// implementation; base.OnRowUpdated is not called from here.
				Implementation__OnRowUpdated ( value );
			}
			finally
			{
				if ( lock_flag )
				{ m_ComponentLifeManager.UnLock ( this); }
			}
		}

		///<summary>
		///OnRowUpdating
		///</summary>
		///<param name="value"></param>
		protected override void OnRowUpdating (RowUpdatingEventArgs value)
		{
			bool lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions ();
			try
			{
				m_ComponentLifeManager.Lock ( this, ref lock_flag, "OnRowUpdating" );
				// Fires handlers registered through RowUpdating; base.OnRowUpdating is not called
				// from here.
				Implementation__OnRowUpdating ( value );
			}
			finally
			{
				if ( lock_flag )
				{ m_ComponentLifeManager.UnLock ( this); }
			}
		}

		#endregion

		#region  ICloneable members

		///<summary>
		///ICloneable::Clone
		///</summary>
		///<returns></returns>
		object ICloneable.Clone ()
		{
			OleDbDataAdapter ret = null;

			bool lock_flag = false;
			RuntimeHelpers.PrepareConstrainedRegions ();
			try
			{
				m_ComponentLifeManager.Lock ( this, ref lock_flag, "Clone" );
				// The clone is built under the lock, so the handler lists it copies cannot be torn
				// down by a concurrent disposal through this manager.
				ret = Implementation__Clone ();
			}
			finally
			{
				if ( lock_flag )
				{ m_ComponentLifeManager.UnLock ( this); }
			}

			return ret;
		}

		#endregion

		#region IDbDataAdapter

		///<summary>
		///IDbDataAdapter::DeleteCommand
		///</summary>
		IDbCommand IDbDataAdapter.DeleteCommand
		{
			get 
			{
				OleDbCommand ret = null;

				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					// The explicit interface members use TryLock. When the lock is not granted,
					// the getter returns null instead of throwing.
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						ret = Implementation__get_DeleteCommand ();
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;	
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						// value is typed IDbCommand here, so the IDbCommand overload runs. It
						// rejects any non-OleDbCommand with an invalid-argument error before the
						// field changes.
						Implementation__set_DeleteCommand ( value );
						return;
					}
					// Reached only when the lock was not granted. Assigning null is accepted
					// silently, while a real command raises the disposed error naming
					// set_DeleteCommand.
					if ( value != null )
					{
						Helper__ThrowError__ObjectWasDisposed ("set_DeleteCommand");
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///IDbDataAdapter::InsertCommand
		///</summary>
		IDbCommand IDbDataAdapter.InsertCommand 
		{
			get 
			{ 
				OleDbCommand ret = null;

				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						ret = Implementation__get_InsertCommand ();
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;	
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						Implementation__set_InsertCommand ( value );
						return;
					}
					// Same rule as the DeleteCommand setter: without the lock, null is silently
					// accepted and a real command raises the disposed error.
					if ( value != null )
					{
						Helper__ThrowError__ObjectWasDisposed ("set_InsertCommand");
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///IDbDataAdapter::SelectCommand
		///</summary>
		IDbCommand IDbDataAdapter.SelectCommand 
		{
			get 
			{
				OleDbCommand ret = null;

				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						ret = Implementation__get_SelectCommand ();
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;	
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						Implementation__set_SelectCommand ( value );
						return;
					}
					if ( value != null )
					{
						Helper__ThrowError__ObjectWasDisposed ("set_SelectCommand");
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		///<summary>
		///IDbDataAdapter::UpdateCommand
		///</summary>
		IDbCommand IDbDataAdapter.UpdateCommand 
		{
			get 
			{
				OleDbCommand ret = null;

				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						ret = Implementation__get_UpdateCommand ();
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}

				return ret;	
			}
			set 
			{
				bool lock_flag = false;
				RuntimeHelpers.PrepareConstrainedRegions ();
				try
				{
					m_ComponentLifeManager.TryLock ( this, ref lock_flag );
					if ( lock_flag )
					{
						Implementation__set_UpdateCommand ( value );
						return;
					}
					if ( value != null )
					{
						Helper__ThrowError__ObjectWasDisposed ("set_UpdateCommand");
					}
				}
				finally
				{
					if ( lock_flag )
					{ m_ComponentLifeManager.UnLock ( this); }
				}
			}
		}

		#endregion

		#region Dispose Issues
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose (bool disposing)
		{
			// Disposal is handed to the manager along with this and the flag. The cleanup in
			// ComponentLife__Terminator ends by calling base.Dispose.
			m_ComponentLifeManager.Dispose ( this, disposing );
		}

		/// <summary>
		/// Object-Does-Not-Exists : Error Generator
		/// </summary>
		void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed ( string ExecMethodName )
			{ Helper__ThrowError__ObjectWasDisposed (ExecMethodName); }

		/// <summary>
		/// Object Terminator
		/// </summary>
		void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
		{
			// Commands and handler lists are released only on explicit disposal; base.Dispose runs
			// in both cases.
			if ( disposing )
			{
				// Each field is swapped to null atomically, so a concurrent reader sees either the
				// old command or null, never a partial state.
				Interlocked.Exchange ( ref m_DeleteCommand, null );
				Interlocked.Exchange ( ref m_InsertCommand, null );
				Interlocked.Exchange ( ref m_SelectCommand, null );
				Interlocked.Exchange ( ref m_UpdateCommand, null );

				// Taking the old lists out with Exchange leaves the fields null, so a later add
				// starts a fresh list instead of reusing the cleared one.
				Structure_Event<OleDbRowUpdatedEventArgs> r_OleDbRowUpdatedHandlers
					= Interlocked.Exchange ( ref m_OleDbRowUpdatedHandlers, null );
					
				Structure_Event<OleDbRowUpdatingEventArgs> r_OleDbRowUpdatingHandlers
					= Interlocked.Exchange ( ref m_OleDbRowUpdatingHandlers, null );

				// Clear acts on the detached lists, so their handlers are dropped even when
				// another reference still holds a list, such as a snapshot taken in
				// Implementation__OnRowUpdated.
				if ( r_OleDbRowUpdatedHandlers != null )
				{ r_OleDbRowUpdatedHandlers.Clear (); }

				if ( r_OleDbRowUpdatingHandlers != null )
				{ r_OleDbRowUpdatingHandlers.Clear (); }
			}

			base.Dispose (disposing);
		}

		#endregion

		#region Componentlife Issues
		/// <summary>
		/// Lets other types in the assembly take the same lock. The caller must call
		/// ComponentLife__UnLock only when lock_flag came back true.
		/// </summary>
		internal void ComponentLife__TryLock ( ref bool lock_flag )
			{ m_ComponentLifeManager.TryLock ( this, ref lock_flag ); }

		internal void ComponentLife__UnLock()
			{ m_ComponentLifeManager.UnLock ( this ); }
		#endregion

		#region Dangerous Area
		///<summary>
		///This is only an internal access to this class, for internal use only
		///</summary>
		///<returns></returns>
		internal OleDbCommand Dangerous__GetSelectCommand()
			{ return m_SelectCommand; }

		///<summary>
		///Get/Set Command - Implementation
		///</summary>
		private OleDbCommand Implementation__get_DeleteCommand()
		{ return m_DeleteCommand; }

		private OleDbCommand Implementation__get_InsertCommand()
		{ return m_InsertCommand; }

		private OleDbCommand Implementation__get_SelectCommand()
		{ return m_SelectCommand; }

		private OleDbCommand Implementation__get_UpdateCommand()
		{ return m_UpdateCommand; }

		/// <summary>
		/// Used by the public setters, whose argument already has the right type, so the value is
		/// stored directly with an atomic swap.
		/// </summary>
		private void Implementation__set_DeleteCommand ( OleDbCommand newDeleteCommand )
			{ Interlocked.Exchange ( ref m_DeleteCommand, newDeleteCommand ); }

		private void Implementation__set_InsertCommand ( OleDbCommand newInsertCommand )
			{ Interlocked.Exchange ( ref m_InsertCommand, newInsertCommand ); }

		private void Implementation__set_SelectCommand ( OleDbCommand newSelectCommand )
			{ Interlocked.Exchange ( ref m_SelectCommand, newSelectCommand ); }

		private void Implementation__set_UpdateCommand ( OleDbCommand newUpdateCommand )
			{ Interlocked.Exchange ( ref m_UpdateCommand, newUpdateCommand ); }

		/// <summary>
		/// Used by the IDbDataAdapter setters. The value goes through an as-cast, and null clears
		/// the field. For example, an IDbCommand from another provider makes newCmd null while the
		/// argument is not null, so the method throws and m_DeleteCommand keeps its old value.
		/// </summary>
		private void Implementation__set_DeleteCommand ( IDbCommand newDeleteCommand )
		{
			OleDbCommand newCmd = newDeleteCommand as OleDbCommand;
			if ( newCmd == null && newDeleteCommand != null )
			{
				Helper__ThrowArgError__SetCommandWithWrongType ( "newDeleteCommand", newDeleteCommand );
			}

			Interlocked.Exchange ( ref m_DeleteCommand, newCmd );
		}

		private void Implementation__set_InsertCommand ( IDbCommand newInsertCommand )
		{
			OleDbCommand newCmd = newInsertCommand as OleDbCommand;
			if ( newCmd == null && newInsertCommand != null )
			{
				Helper__ThrowArgError__SetCommandWithWrongType ( "newInsertCommand", newInsertCommand );
			}

			Interlocked.Exchange ( ref m_InsertCommand, newCmd );
		}

		private void Implementation__set_SelectCommand ( IDbCommand newSelectCommand )
		{
			OleDbCommand newCmd = newSelectCommand as OleDbCommand;
			if ( newCmd == null && newSelectCommand != null )
			{
				Helper__ThrowArgError__SetCommandWithWrongType ( "newSelectCommand", newSelectCommand );
			}

			Interlocked.Exchange ( ref m_SelectCommand, newCmd );
		}

		private void Implementation__set_UpdateCommand ( IDbCommand newUpdateCommand )
		{
			OleDbCommand newCmd = newUpdateCommand as OleDbCommand;

			if ( newCmd == null && newUpdateCommand != null )
			{
				Helper__ThrowArgError__SetCommandWithWrongType ( "newUpdateCommand", newUpdateCommand );
			}

			Interlocked.Exchange ( ref m_UpdateCommand, newCmd );
		}

		private OleDbRowUpdatedEventArgs Implementation__CreateRowUpdatedEventArgs ( DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping )
		{
			// The base class passes the command as IDbCommand. A non-null command that is not an
			// OleDbCommand is reported as an internal bug check, with the place and point strings
			// identifying this site.
			OleDbCommand cmdCheck = command as OleDbCommand;
			if ( cmdCheck == null && command != null )
			{
				Helper__ThrowBugCheckError__CommandWithWrongType (
					"OleDbDataAdapter::Implementation__CreateRowUpdatedEventArgs",
					"#001", "command", command
					);
			}

			// A null command reaches the event args as null.
			return new OleDbRowUpdatedEventArgs ( dataRow, cmdCheck, statementType, tableMapping );
		}

		private OleDbRowUpdatingEventArgs Implementation__CreateRowUpdatingEventArgs ( DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping )
		{
			OleDbCommand cmdCheck = command as OleDbCommand;
			if ( cmdCheck == null && command != null )
			{
				Helper__ThrowBugCheckError__CommandWithWrongType (
					"OleDbDataAdapter::Implementation__CreateRowUpdatingEventArgs",
					"#001", "command", command
					);
			}

			return new OleDbRowUpdatingEventArgs ( dataRow, cmdCheck, statementType, tableMapping );
		}

		private void Implementation__add_RowUpdated ( OleDbRowUpdatedEventHandler handler )
		{
			if ( handler == null )
				return;

			// Creates the list lazily. CompareExchange installs the new list only if the field is
			// still null, so two racing adders end up sharing one list and the losing instance is
			// discarded.
			if ( m_OleDbRowUpdatedHandlers == null )
				{ Interlocked.CompareExchange ( ref m_OleDbRowUpdatedHandlers, new Structure_Event<OleDbRowUpdatedEventArgs>(), null ); }

			// The field is read again after CompareExchange, so the handler goes into whichever
			// list won the race.
			m_OleDbRowUpdatedHandlers.Register ( handler );
		}

		private void Implementation__remove_RowUpdated ( OleDbRowUpdatedEventHandler handler )
		{
			if ( handler == null )
				return;
			
			// The field is copied to a local and then fenced, so the null check and UnRegister
			// work on the same list even if the terminator swaps the field to null in between.
			Structure_Event<OleDbRowUpdatedEventArgs> r_OleDbRowUpdatedHandlers = m_OleDbRowUpdatedHandlers;
			Thread.MemoryBarrier ();

			if ( r_OleDbRowUpdatedHandlers == null )
				return;

			r_OleDbRowUpdatedHandlers.UnRegister( handler );
		}

		private void Implementation__add_RowUpdating ( OleDbRowUpdatingEventHandler handler )
		{
			if ( handler == null )
				return;

			// Same lazy creation as RowUpdated: only the first list written into the null field is
			// kept, and registration then reads the field again.
			if ( m_OleDbRowUpdatingHandlers == null )
				{ Interlocked.CompareExchange ( ref m_OleDbRowUpdatingHandlers, new Structure_Event<OleDbRowUpdatingEventArgs>(), null ); }

			m_OleDbRowUpdatingHandlers.Register ( handler );
		}

		private void Implementation__remove_RowUpdating ( OleDbRowUpdatingEventHandler handler )
		{
			if ( handler == null )
				return;

			// Same snapshot-then-fence pattern as RowUpdated removal, for the same reason.
			Structure_Event<OleDbRowUpdatingEventArgs> r_OleDbRowUpdatingHandlers = m_OleDbRowUpdatingHandlers;
			Thread.MemoryBarrier ();

			if ( r_OleDbRowUpdatingHandlers == null )
				return;

			r_OleDbRowUpdatingHandlers.UnRegister( handler );
		}

		private void Implementation__OnRowUpdated ( RowUpdatedEventArgs Args )
		{
			// Args comes from the base update machinery, so a null value is raised as a bug check
			// rather than an argument error.
			if ( Args == null )
			{
				ThrowBugCheck.null_ptr_to_object ( ErrSourceID.OleDbDataAdapter, "Implementation__OnRowUpdated", "#001", "Args" );
			}

			// Only OleDbRowUpdatedEventArgs is accepted. CreateRowUpdatedEvent above always builds
			// that type, so args from any other source fail here with bug-check point #002.
			OleDbRowUpdatedEventArgs ArgsOK = Args as OleDbRowUpdatedEventArgs;
			if ( ArgsOK == null )
				{ ThrowBugCheck.bad_object_type ( ErrSourceID.OleDbDataAdapter, "Implementation__OnRowUpdated", "#002", "Args", Args, Structure_TypeCache.TypeOf__OleDbRowUpdatedEventArgs ); }

			// A local snapshot of the list is taken so that firing uses one list even while
			// handlers are added or the adapter is being torn down.
			Structure_Event<OleDbRowUpdatedEventArgs> r_OleDbRowUpdatedHandlers = m_OleDbRowUpdatedHandlers;
			Thread.MemoryBarrier ();

			// If no handler was ever added, the list is null and nothing fires.
			if ( r_OleDbRowUpdatedHandlers != null )
				{ r_OleDbRowUpdatedHandlers.Fire ( this, ArgsOK ); }
		}

		private void Implementation__OnRowUpdating ( RowUpdatingEventArgs Args )
		{
			if ( Args == null )
			{
				ThrowBugCheck.null_ptr_to_object ( ErrSourceID.OleDbDataAdapter, "Implementation__OnRowUpdating", "#001", "Args" );
			}

			OleDbRowUpdatingEventArgs ArgsOK = Args as OleDbRowUpdatingEventArgs;
			// Mirrors the RowUpdated check: anything other than OleDbRowUpdatingEventArgs is a bug
			// check.
			if ( ArgsOK == null )
				{ ThrowBugCheck.bad_object_type ( ErrSourceID.OleDbDataAdapter, "Implementation__OnRowUpdating", "#002", "Args", Args, Structure_TypeCache.TypeOf__OleDbRowUpdatingEventArgs ); }

			Structure_Event<OleDbRowUpdatingEventArgs> r_OleDbRowUpdatingHandlers = m_OleDbRowUpdatingHandlers;
			Thread.MemoryBarrier ();

			// Handlers run while this thread still holds the component-life lock taken in
			// OnRowUpdating.
			if ( r_OleDbRowUpdatingHandlers != null )
				{ r_OleDbRowUpdatingHandlers.Fire ( this, ArgsOK ); }
		}

		/// <summary>
		/// Goes through the private copy constructor below, which first runs the base copy
		/// constructor with this.
		/// </summary>
		private OleDbDataAdapter Implementation__Clone ()
			{ return new OleDbDataAdapter ( this ); }
		#endregion

		#region Private Constructors
		///<summary>
		///Object Clone Constructor
		///</summary>
		///<param name="from"></param>
		private OleDbDataAdapter ( OleDbDataAdapter from ) : base ( from )
		{
			// Only the two handler lists are assigned here. Structure_Event.Clone receives the
			// source's lists, which are null if no handler was ever added to that event.
			m_OleDbRowUpdatedHandlers = Structure_Event<OleDbRowUpdatedEventArgs>.Clone(from.m_OleDbRowUpdatedHandlers);
			m_OleDbRowUpdatingHandlers = Structure_Event<OleDbRowUpdatingEventArgs>.Clone(from.m_OleDbRowUpdatingHandlers);
		}
		#endregion

		#region Private Methods

		///<summary>
		///Throw an ERROR : Object Was Disposed Exception
		///</summary>
		///<param name="ExecMethodName"></param>
		private static void Helper__ThrowError__ObjectWasDisposed ( string ExecMethodName )
			{ ThrowSysError.object_was_disposed__cant_exec_method ( ErrSourceID.OleDbDataAdapter, ExecMethodName ); }

		///<summary>
		///Throw an ERROR : Argument Commands
		///</summary>
		///<param name="argName"></param>
		///<param name="newCmd"></param>
		private static void Helper__ThrowArgError__SetCommandWithWrongType ( string argName, IDbCommand newCmd )
		{
			// Builds an E_INVALIDARG record and pushes two values in order, the rejected command's
			// full type name and then OleDbCommand's, before throwing against argName. newCmd must
			// be non-null, and the only callers check that first.
			var err = new Core_ExceptionRecord ( HResultCode.E_INVALIDARG, ErrSourceID.OleDbDataAdapter, ErrMessageID.common_err__set_command_with_wrong_obj_type__2);
			err.push ( newCmd.GetType().FullName ).push ( Structure_TypeCache.TypeOf__OleDbCommand.FullName );
			ThrowSysError.invalid_arg ( err, argName );
		}

		///<summary>
		///Throw a BUG_CHECK : Command With Wrong Type
		///</summary>
		private static void Helper__ThrowBugCheckError__CommandWithWrongType ( string place, string point, string command_obj_name, IDbCommand command_obj )
		{
			// Reports a bug check whose expected type is always OleDbCommand, passing the
			// offending object along for the message.
			ThrowBugCheck.bad_object_type ( ErrSourceID.OleDbDataAdapter, place, point, command_obj_name, command_obj, Structure_TypeCache.TypeOf__OleDbCommand );
		}
		#endregion

		#region Private Data
		/// <summary>
		/// Every locked member goes through this manager, and Dispose hands the shutdown to it.
		/// </summary>
		private Structure_ComponentLifeManager m_ComponentLifeManager;

		/// <summary>
		/// Command fields are written only through Interlocked.Exchange. Readers take the lock
		/// first, except Dangerous__GetSelectCommand, which reads m_SelectCommand directly.
		/// </summary>
		private OleDbCommand m_DeleteCommand;
		private OleDbCommand m_InsertCommand;
		private OleDbCommand m_SelectCommand;
		private OleDbCommand m_UpdateCommand;

		/// <summary>
		/// Null until the first non-null handler is added, and set back to null by the terminator
		/// on disposal, so every reader must expect null.
		/// </summary>
		private Structure_Event<OleDbRowUpdatedEventArgs> m_OleDbRowUpdatedHandlers;
		private Structure_Event<OleDbRowUpdatingEventArgs> m_OleDbRowUpdatingHandlers;
		#endregion
	}
}
