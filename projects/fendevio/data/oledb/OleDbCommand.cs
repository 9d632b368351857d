/*
 * Exposes an OLE DB command through the ADO.NET DbCommand contract, handing most of the work to a
 * Core_Command held in m_CoreCommand. Each public or overridden member has the same shape: it
 * takes the component-life lock through m_ComponentLifeManager, calls a matching private
 * Implementation__ method, and releases the lock in a finally block only if the lock was taken.
 * The Implementation__ methods forward calls to the core command, check types in the DbConnection
 * and DbTransaction setters, check the range of UpdatedRowSource, and build the parameter
 * collection and properties wrappers lazily and thread-safely. Dispose hands the component to the
 * life manager, and the Structure_IComponentLifeTerminator methods detach and dispose the core
 * command and raise the object-disposed error.
 */
namespace fendevio.data.oledb
{
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using fendevio.lib.com;
using fendevio.data.oledb.core;
using fendevio.data.oledb.structure;

    /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_in_XML"]/*' />
    public sealed class OleDbCommand : DbCommand, ICloneable, Structure_IComponentLifeTerminator
    {
        /// <summary>
        /// Each constant is used twice by one indexer: as the member name passed to Lock and as
        /// method_name in the lookup argument record. Keeping them as constants keeps the two uses
        /// identical.
        /// </summary>
        const string c_method_name__get_Item__index = "get_Item(index)";
        const string c_method_name__get_Item__parameterName = "get_Item(parameterName)";

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_about_ComponentLifeManager"]/*' />
        Structure_ComponentLifeManager m_ComponentLifeManager;

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_about_CoreCommand"]/*' />
        Core_Command m_CoreCommand;

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_about_Properties"]/*' />
        OleDbCommandProperties m_Properties = null;

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_about_Parameters"]/*' />
        OleDbParameterCollection m_Parameters = null;

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_about_UpdatedRowSource"]/*' />
        int m_int_UpdatedRowSource = (int)UpdateRowSource.Both;

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_about_DesignTimeVisible"]/*' />
        int m_int_DesignTimeVisible = 1;


//##############
//##
//##      Constructors of the OleDbCommand
//##
//##############


        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d0"]/item[@name="dcomment_OleDbCommand__New__default"]/*' />
        public OleDbCommand()
            : base()
        {
            // Every constructor must assign m_CoreCommand. All other members dereference it
            // without a null check, so a command built without one would throw
            // NullReferenceException on first use.
            m_CoreCommand = new Core_Command();
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d1"]/item[@name="dcomment_OleDbCommand__New__with_commandText_parameter"]/*' />
        public OleDbCommand(string commandText)
            : base()
        {
            // The command text goes straight to the core command. The core command gets no
            // connection here; one is supplied later through Connection or DbConnection.
            m_CoreCommand = new Core_Command(commandText);
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d2"]/item[@name="dcomment_OleDbCommand__New__with_commandText_and_connection_parameters"]/*' />
        public OleDbCommand(string commandText, OleDbConnection Connection)
            : base()
        {
            // The connection is handed to the core command as given, with no type check needed
            // because the parameter is already typed as OleDbConnection.
            m_CoreCommand = new Core_Command(commandText, Connection);
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d3"]/item[@name="dcomment_OleDbCommand__New__with_commandText_and_connection_and_transaction_parameters"]/*' />
        public OleDbCommand(string commandText, OleDbConnection Connection, OleDbTransaction Transaction)
            : base()
        {
            // Text, connection and transaction reach the core command in one call, without going
            // through the locked property setters, because no other thread can see the object yet.
            m_CoreCommand = new Core_Command(commandText, Connection, Transaction);
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d4"]/item[@name="dcomment_OleDbCommand__New__copy_constructor"]/*' />
        OleDbCommand(OleDbCommand src)
            : base()
        {
            // Used only by Implementation__Clone. The copy gets the result of the core command's
            // own Clone instead of sharing src's instance. m_Parameters and m_Properties are not
            // copied: the copy starts with null and builds wrappers around itself on first access.
            m_CoreCommand = src.m_CoreCommand.Clone();
            // The two settings kept in this class are copied as raw int values. Their setters
            // already validated them, so the copy needs no new checks.
            m_int_UpdatedRowSource = src.m_int_UpdatedRowSource;
            m_int_DesignTimeVisible = src.m_int_DesignTimeVisible;
        }


//##############
//##
//##      Open Properties, Methods and Events of the OleDbCommand
//##
//##############


        //public:
        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d6"]/item[@name="dcomment_get_Connection"]/*' />
        public OleDbConnection Connection
        {
            get
            {
                // Starts false so the finally block can tell whether Lock took the lock. If Lock
                // throws before setting the flag, nothing is released.
                bool lock_flag = false;
                // Marks the following try block as a constrained execution region. The runtime
                // prepares the finally block ahead of time, so an out-of-band failure such as a
                // thread abort is less likely to skip the UnLock call.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // The third argument names the calling member, in the same form as the
                    // ExecMethodName that ComponentLife__ThrowObjectDisposed receives. Each
                    // wrapper passes its own name.
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_Connection");
                    // The return value is computed inside the try. The lock is still held while
                    // the core command is read and is released only after the value is ready.
                    return Implementation__get_Connection();
                }
                finally
                {
                    // Releases only a lock that this call acquired. Every wrapper below repeats
                    // the same flag, try and finally pairing, and new members should copy it
                    // exactly.
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_Connection");
                    // No type check is needed here because the value is already an
                    // OleDbConnection. The DbConnection setter, which accepts any DbConnection, is
                    // where the check lives.
                    Implementation__set_Connection(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d7"]/item[@name="dcomment_get_Transaction"]/*' />
        public OleDbTransaction Transaction
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_Transaction");
                    return Implementation__get_Transaction();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_Transaction");
                    // As with Connection, the typed setter passes straight through. The type check
                    // lives only on the DbTransaction path.
                    Implementation__set_Transaction(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d8"]/item[@name="dcomment_get_Properties"]/*' />
        public OleDbCommandProperties Properties
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_Properties");
                    // Returns the lazily built wrapper. Once one instance is stored, every call
                    // returns that same instance.
                    return Implementation__get_Properties();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d9"]/item[@name="dcomment_get_Item_byIndex"]/*' />
        public OleDbParameter this[int index]
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // The shared constant makes the lock's member name equal to the method_name
                    // placed in the lookup arguments.
                    m_ComponentLifeManager.Lock(this, ref lock_flag, c_method_name__get_Item__index);
                    // The int overload looks a parameter up by position. The string indexer below
                    // looks one up by name through the same core entry point.
                    return Implementation__GetParameter(index);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d10"]/item[@name="dcomment_get_Item_byName"]/*' />
        public OleDbParameter this[string parameterName]
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, c_method_name__get_Item__parameterName);
                    return Implementation__GetParameter(parameterName);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d11"]/item[@name="dcomment_get_Parameters"]/*' />
        public new OleDbParameterCollection Parameters
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_Parameters");
                    // DbParameterCollection returns this same field, so the typed and base-class
                    // views always see one collection.
                    return Implementation__get_Parameters();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d12"]/item[@name="dcomment_CreateParameter"]/*' />
        public new OleDbParameter CreateParameter()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "CreateParameter");
                // The new parameter is not added to Parameters. The caller has to add it before
                // executing.
                return Implementation__CreateParameter();
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d13"]/item[@name="dcomment_ExecuteReader_with_behavior"]/*' />
        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "ExecuteReader(behavior)");
                return Implementation__ExecuteReader(behavior);
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d14"]/item[@name="dcomment_ExecuteReader"]/*' />
        public OleDbDataReader ExecuteReader()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "ExecuteReader");
                // This overload acts like the behavior overload with CommandBehavior.Default. It
                // takes the lock under its own name instead of calling the other overload.
                return Implementation__ExecuteReader(CommandBehavior.Default);
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }


        //public override:
        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d16"]/item[@name="dcomment_get_CommandText"]/*' />
        public override string CommandText
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_CommandText");
                    return Implementation__get_CommandText();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_CommandText");
                    Implementation__set_CommandText(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d17"]/item[@name="dcomment_get_CommandTimeout"]/*' />
        public override int CommandTimeout
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_CommandTimeout");
                    // The timeout is read from the core command. No copy of it is kept in this
                    // class.
                    return Implementation__get_CommandTimeout();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_CommandTimeout");
                    // No range check is made at this level. The value is handed to
                    // SetCommandTimeout as given.
                    Implementation__set_CommandTimeout(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d18"]/item[@name="dcomment_get_CommandType"]/*' />
        public override CommandType CommandType
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_CommandType");
                    return Implementation__get_CommandType();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_CommandType");
                    // The CommandType value is forwarded without checking it against the enum's
                    // named values. UpdatedRowSource, by contrast, is checked locally.
                    Implementation__set_CommandType(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d19"]/item[@name="dcomment_get_DbConnection"]/*' />
        protected override DbConnection DbConnection
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_DbConnection");
                    // The typed OleDbConnection is returned through the base DbConnection property
                    // as a plain upcast, so nothing needs converting or checking on the way out.
                    // Only the setter below has to deal with the type.
                    return Implementation__get_Connection(); // this is correct
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_DbConnection");
                    // Goes through Implementation__set_DbConnection, which rejects connections of
                    // other DbConnection types before the core command is touched.
                    Implementation__set_DbConnection(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d20"]/item[@name="dcomment_get_DbTransaction"]/*' />
        protected override DbTransaction DbTransaction
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_DbTransaction");
                    // Same upcast as DbConnection: the typed transaction is returned as a
                    // DbTransaction.
                    return Implementation__get_Transaction();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_DbTransaction");
                    // Routed through the checked setter, because a caller using the base DbCommand
                    // type can pass any DbTransaction.
                    Implementation__set_DbTransaction(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d21"]/item[@name="dcomment_get_DbParameterCollection"]/*' />
        protected override DbParameterCollection DbParameterCollection
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_DbParameterCollection");
                    return Implementation__get_Parameters();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d22"]/item[@name="dcomment_OleDbCommand__CreatePararameter"]/*' />
        protected override DbParameter CreateDbParameter()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "CreateDbParameter");
                // Shares Implementation__CreateParameter with the public CreateParameter, so the
                // base-class path also returns an OleDbParameter that is not attached to any
                // collection.
                return Implementation__CreateParameter();
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d23"]/item[@name="dcomment_Prepare"]/*' />
        public override void Prepare()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "Prepare");
                // Prepare and Cancel below forward to the core command with no local state
                // involved.
                Implementation__Prepare();
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d24"]/item[@name="dcomment_Cancel"]/*' />
        public override void Cancel()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "Cancel");
                Implementation__Cancel();
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d25"]/item[@name="dcomment_ExecuteScalar"]/*' />
        public override object ExecuteScalar()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "ExecuteScalar");
                return Implementation__ExecuteScalar();
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d26"]/item[@name="dcomment_ExecuteNonQuery"]/*' />
        public override int ExecuteNonQuery()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "ExecuteNonQuery");
                return Implementation__ExecuteNonQuery();
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d27"]/item[@name="dcomment_ExecuteDbDataReader"]/*' />
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref lock_flag, "ExecuteDbDataReader");
                // Base-class ExecuteReader calls land here and reuse the typed implementation. The
                // OleDbDataReader is returned as a DbDataReader.
                return Implementation__ExecuteReader(behavior);
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d28"]/item[@name="dcomment_get_UpdatedRowSource"]/*' />
        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_UpdatedRowSource");
                    // Read from the int field kept in this class, not from the core command.
                    return Implementation__get_UpdatedRowSource();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_UpdatedRowSource");
                    // Validated by Implementation__set_UpdatedRowSource, which rejects values
                    // outside the four named members before storing anything.
                    Implementation__set_UpdatedRowSource(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d29"]/item[@name="dcomment_get_DesignTimeVisible"]/*' />
        [
            Browsable(false)
            ,DesignOnly(true)
            ,DefaultValue(true)
        ]
        public override bool DesignTimeVisible
        {
            get
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "get_DesignTimeVisible");
                    return Implementation__get_DesignTimeVisible();
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
            set
            {
                bool lock_flag = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    m_ComponentLifeManager.Lock(this, ref lock_flag, "set_DesignTimeVisible");
                    // Besides storing the flag, the implementation refreshes the component's type
                    // descriptor so designers pick up the change.
                    Implementation__set_DesignTimeVisible(value);
                }
                finally
                {
                    if (lock_flag)
                        m_ComponentLifeManager.UnLock(this);
                }
            }
        }

        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d30"]/item[@name="dcomment_Dispose"]/*' />
        protected override void Dispose(bool disposing)
        {
            // Takes no lock here. The life manager receives both the component and the disposing
            // flag; the teardown steps this type supplies are in ComponentLife__Terminator.
            m_ComponentLifeManager.Dispose(this, disposing);
        }


        //public explicit:
        /// <include file='../../xml/OleDbCommand.xml' path='documents/document[@id="d31"]/item[@name="dcomment_Clone"]/*' />
        object ICloneable.Clone()
        {
            bool lock_flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Cloning runs under the source's lock, so the source's core command and local
                // settings are read while the source is held.
                m_ComponentLifeManager.Lock(this, ref lock_flag, "Clone");
                return Implementation__Clone();
            }
            finally
            {
                if (lock_flag)
                    m_ComponentLifeManager.UnLock(this);
            }
        }


//##############
//##
//##      Structure_IComponentLifeTerminator implementation.
//##
//##############


        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
        {
            // Raises the disposed-object error tagged with this class's source id and the name of
            // the member that was called.
            ThrowSysError.object_was_disposed__cant_exec_method(ErrSourceID.OleDbCommand, ExecMethodName);
        }

        /// <summary>
        /// When disposing, the fields are cleared with Interlocked.Exchange before anything is
        /// disposed. A second run then finds null and skips disposing the core command.
        /// base.Dispose runs for both values of disposing.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
        {
            if (disposing)
            {
                // Exchange returns the old value and leaves null in one atomic step. If two
                // threads run this at once, only one gets the non-null command to dispose.
                var l_core_cmd = Interlocked.Exchange(ref m_CoreCommand, null);

                // The wrappers are only dropped, not disposed. Later, the lazy getters would build
                // new ones, but any member that reaches m_CoreCommand would find it null.
                Interlocked.Exchange(ref m_Parameters, null);
                Interlocked.Exchange(ref m_Properties, null);

                // The core command is disposed only after all three fields are cleared, so it can
                // no longer be reached through this object when its teardown starts.
                if (l_core_cmd != null)
                    l_core_cmd.Dispose();
            }

            // Called for both values of disposing, so the DbCommand base class always gets its own
            // Dispose call.
            base.Dispose(disposing);
        }


//##############
//##
//##      Internal members of the OleDbCommand.
//##
//##############


        internal void ComponentLife__TryLock(ref bool lock_flag)
        {
            // Lets other types in the assembly take this command's life lock. The caller passes a
            // flag that starts false and calls ComponentLife__UnLock only if the flag came back
            // true, as the wrappers above do.
            m_ComponentLifeManager.TryLock(this, ref lock_flag);
        }

        internal void ComponentLife__UnLock()
        {
            // Must be paired with a successful ComponentLife__TryLock. Unlike the wrappers,
            // nothing here checks a flag first.
            m_ComponentLifeManager.UnLock(this);
        }

        internal Core_Command Dangerous__GetCoreCommand()
        {
            // Returns the field with no lock and no null check. After ComponentLife__Terminator
            // has run with disposing true, it returns null.
            return m_CoreCommand;
        }


//##############
//##
//##      Open implementation for properties, methods and events of the OleDbCommand.
//##
//##############


//##############  Implement all members of the the Class group level.


        OleDbConnection Implementation__get_Connection()
        {
            // The Implementation__ methods take no lock and dereference m_CoreCommand directly.
            // Inside this class, only the locked wrappers above call them.
            return m_CoreCommand.GetConnection();
        }

        void Implementation__set_Connection(OleDbConnection Connection)
        {
            m_CoreCommand.SetConnection(Connection);
        }

        OleDbTransaction Implementation__get_Transaction()
        {
            return m_CoreCommand.GetTransaction();
        }

        void Implementation__set_Transaction(OleDbTransaction Transaction)
        {
            m_CoreCommand.SetTransaction(Transaction);
        }

        OleDbCommandProperties Implementation__get_Properties()
        {
            // The null test skips the allocation on every call after the wrapper exists.
            if (m_Properties == null)
            {
                // CompareExchange stores the new wrapper only if the field is still null. For
                // example, if two first calls race and each builds a wrapper, one exchange
                // succeeds, the other leaves the field alone and its object is discarded, and the
                // reread below returns the stored winner to both callers.
                Interlocked.CompareExchange(ref m_Properties, new OleDbCommandProperties(this), null);
            }
            return m_Properties;
        }

        OleDbParameter Implementation__GetParameter(int index)
        {
            // Declared without new, which compiles only because the record is a struct whose
            // fields are all assigned below before it is passed by ref. Adding a field to that
            // struct means assigning it here too.
            Core_Command.tag_args__Parameters__get_Item__by_index arg_list;

            // The source id and method name identify this class and the indexer inside the core
            // lookup, in the same form this class uses for its own error records.
            arg_list.src_id = ErrSourceID.OleDbCommand;
            arg_list.method_name = c_method_name__get_Item__index;

            arg_list.index = index;

            // Both lookups set this flag to true before calling the core command.
            arg_list.can_generate_param_list = true;

            return m_CoreCommand.Parameters__get_Item(ref arg_list); // no need to check for correct command-text in advance.
        }

        OleDbParameter Implementation__GetParameter(string parameterName)
        {
            Core_Command.tag_args__Parameters__get_Item__by_name arg_list;

            arg_list.src_id = ErrSourceID.OleDbCommand;
            arg_list.method_name = c_method_name__get_Item__parameterName;

            // Same record shape as the index lookup, but carrying the name instead of a position.
            arg_list.parameterName = parameterName;

            arg_list.can_generate_param_list = true;

            return m_CoreCommand.Parameters__get_Item(ref arg_list); // no need to check for correct command-text in advance.
        }

        OleDbParameterCollection Implementation__get_Parameters()
        {
            if (m_Parameters == null)
            {
                // Same race-safe lazy creation as Properties. The collection is constructed with
                // this command passed in.
                Interlocked.CompareExchange(ref m_Parameters, new OleDbParameterCollection(this), null);
            }
            return m_Parameters;
        }


//##############  Implement all members of the the Group of Members 01.


        string Implementation__get_CommandText()
        {
            return m_CoreCommand.GetCommandText();
        }

        void Implementation__set_CommandText(string commandText)
        {
            m_CoreCommand.SetCommandText(commandText);
        }

        int Implementation__get_CommandTimeout()
        {
            return m_CoreCommand.GetCommandTimeout();
        }

        void Implementation__set_CommandTimeout(int commandTimeout)
        {
            m_CoreCommand.SetCommandTimeout(commandTimeout);
        }

        CommandType Implementation__get_CommandType()
        {
            return m_CoreCommand.GetCommandType();
        }

        void Implementation__set_CommandType(CommandType commandType)
        {
            m_CoreCommand.SetCommandType(commandType);
        }

        void Implementation__set_DbConnection(DbConnection newConnection)
        {
            // The as operator yields null both for a null argument and for an object of another
            // type. The next test tells the two cases apart.
            OleDbConnection l_OleDbConnection = newConnection as OleDbConnection;

            // Only the wrong-type case fails; null and any OleDbConnection are forwarded. For
            // example, passing another provider's DbConnection subclass leaves l_OleDbConnection
            // null while newConnection is non-null, so the error path runs.
            if ((l_OleDbConnection == null) && (newConnection != null))
            {
                Core_ExceptionRecord l_deferred_ErrRecord
                    = new Core_ExceptionRecord(HResultCode.E_INVALIDARG
                                                                        ,ErrSourceID.OleDbCommand
                                                                        ,ErrMessageID.cmd_err__set_connection_with_wrong_obj_type_2);

                // The record gets two arguments in order: first the rejected object's full type
                // name, then the expected type's full name from the type cache.
                l_deferred_ErrRecord.push(newConnection.GetType().FullName)
                                    .push(Structure_TypeCache.TypeOf__OleDbConnection.FullName);

                ThrowSysError.invalid_arg(l_deferred_ErrRecord, nameof(newConnection));
            }

            m_CoreCommand.SetConnection(l_OleDbConnection); // its value can be null.
        }

        void Implementation__set_DbTransaction(DbTransaction newTransaction)
        {
            // Mirrors the connection setter. Null and any OleDbTransaction are forwarded, and any
            // other DbTransaction subtype is rejected with E_INVALIDARG before the core command is
            // touched.
            OleDbTransaction l_OleDbTransaction = newTransaction as OleDbTransaction;

            if ((l_OleDbTransaction == null) && (newTransaction != null))
            {
                Core_ExceptionRecord l_deferred_ErrRecord
                    = new Core_ExceptionRecord(HResultCode.E_INVALIDARG
                                                                        ,ErrSourceID.OleDbCommand
                                                                        ,ErrMessageID.cmd_err__set_transaction_with_wrong_obj_type_2);

                // Same argument order as the connection case: actual type first, expected type
                // second.
                l_deferred_ErrRecord.push(newTransaction.GetType().FullName)
                                    .push(Structure_TypeCache.TypeOf__OleDbTransaction.FullName);

                ThrowSysError.invalid_arg(l_deferred_ErrRecord, nameof(newTransaction));
            }

            m_CoreCommand.SetTransaction(l_OleDbTransaction); // its value can be null.
        }

        OleDbParameter Implementation__CreateParameter()
        {
            // Builds a fresh parameter on every call. Nothing from the command is copied into it,
            // and it is not added to any collection.
            return new OleDbParameter();
        }

        void Implementation__Prepare()
        {
            m_CoreCommand.Prepare();
        }

        void Implementation__Cancel()
        {
            m_CoreCommand.Cancel();
        }

        object Implementation__ExecuteScalar()
        {
            return m_CoreCommand.ExecuteScalar();
        }

        int Implementation__ExecuteNonQuery()
        {
            return m_CoreCommand.ExecuteNonQuery();
        }

        OleDbDataReader Implementation__ExecuteReader(CommandBehavior behavior)
        {
            // The behavior is passed through unchanged. Both ExecuteReader overloads and
            // ExecuteDbDataReader end here.
            return m_CoreCommand.ExecuteReader(behavior);
        }

        UpdateRowSource Implementation__get_UpdatedRowSource()
        {
            // Cast back from the int field. The field starts at Both, and the setter stores only
            // the four named values, so the result is always one of them.
            return (UpdateRowSource)m_int_UpdatedRowSource;
        }

        void Implementation__set_UpdatedRowSource(UpdateRowSource newUpdatedRowSource)
        {
            // Switching on the int value catches values cast from arbitrary integers, which an
            // enum parameter can still carry. For example, (UpdateRowSource)7 matches no case and
            // falls to the default branch.
            switch ((int)newUpdatedRowSource)
            {
                case (int)UpdateRowSource.None:
                case (int)UpdateRowSource.OutputParameters:
                case (int)UpdateRowSource.FirstReturnedRecord:
                case (int)UpdateRowSource.Both:
                {
                    // Keeping the value as an int lets the int overload of Interlocked.Exchange
                    // write it atomically.
                    Interlocked.Exchange(ref m_int_UpdatedRowSource, (int)newUpdatedRowSource);
                    break;
                }

                default:
                {
                    // Raises E_INVALIDARG carrying the rejected value. The stored field is not
                    // changed on this path.
                    Helper__ThrowArgError__SetBadUpdatedRowSource(newUpdatedRowSource);
                    break;
                }
            }
        }

        bool Implementation__get_DesignTimeVisible()
        {
            // Any nonzero stored value reads as true. The field starts at 1, which matches the
            // DefaultValue(true) attribute on the property.
            return m_int_DesignTimeVisible != 0;
        }

        void Implementation__set_DesignTimeVisible(bool value)
        {
            // The bool is stored as an int through Structure_ADP.bool_to_int so it can be written
            // with the int overload of Interlocked.Exchange.
            Interlocked.Exchange(ref m_int_DesignTimeVisible, Structure_ADP.bool_to_int(value));
            // TypeDescriptor.Refresh drops the cached property descriptors for this component and
            // raises the Refreshed event, so designers reread its properties after the change.
            TypeDescriptor.Refresh(this);
        }

        OleDbCommand Implementation__Clone()
        {
            // The private copy constructor does the copying; see it for which state is carried
            // over and which is rebuilt.
            return new OleDbCommand(this);
        }


//##############  Implement all members of the the Group of Members 02.


        static void Helper__ThrowArgError__SetBadUpdatedRowSource(UpdateRowSource newUpdatedRowSource)
        {
            // Static because it uses only its argument. The record carries E_INVALIDARG, this
            // class's source id and the message id for a bad UpdatedRowSource.
            Core_ExceptionRecord l_deferred_ErrRecord
                = new Core_ExceptionRecord(HResultCode.E_INVALIDARG
                                                                ,ErrSourceID.OleDbCommand
                                                                ,ErrMessageID.cmd_err__set_bad_UpdatedRowSource_1);

            // The rejected enum value itself is the single argument pushed onto the record.
            l_deferred_ErrRecord.push(newUpdatedRowSource);

            // Reports newUpdatedRowSource as the argument name, which matches the setter parameter
            // that received the bad value.
            ThrowSysError.invalid_arg(l_deferred_ErrRecord, nameof(newUpdatedRowSource));
        }
    }
}
