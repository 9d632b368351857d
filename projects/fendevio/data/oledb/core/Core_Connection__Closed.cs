/*
 * Represents the closed state of an OLE DB connection as one of two shared instances that differ
 * only in whether passwords are hidden when the connection string is read back. Operations that
 * need an open session raise an invalid-operation error, while connection-level data such as the
 * API provider and services is read from and stored on the owning connection. Opening, creating a
 * database or attaching to a native session builds an opened state through Core_Connection__Opened
 * and swaps it into the owner with Dangerous_ReplaceCoreConnection, passing this instance as the
 * state being replaced.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using System.Security.Permissions;
using System.Transactions;

using fendevio.lib.com;
using fendevio.lib.structure;

using fendevio.lib.oledb;

namespace fendevio.data.oledb.core {
////////////////////////////////////////////////////////////////////////////////


internal sealed class Core_Connection__Closed : Core_Connection
{
/// <summary>
/// Shows the connection string with its password in GetUserConnectionString.
/// </summary>
private static Core_Connection __Closed__sso__NeverOpened =
    new Core_Connection__Closed(false);

/// <summary>
/// Hides passwords in GetUserConnectionString, unless the options allow persisting security info.
/// </summary>
private static Core_Connection __Closed__sso__PreviouslyOpened =
    new Core_Connection__Closed(true);


/// <summary>
/// This readonly flag is the only per-instance state, which lets both singletons be shared and
/// returned from CloneConnection.
/// </summary>
private readonly bool m_HidePassword;

private
Core_Connection__Closed(bool HidePassword) :
    base
    (
        ConnectionState.Closed
    )
{
m_HidePassword = HidePassword;
}


// Методы объединены в одном классе потому, что уже существует 2
//  статических экземпляра, в противном случае, нужно было бы создавать
//  3-м общую базу для них.
public static Core_Connection
GetNeverOpened()
{
    return __Closed__sso__NeverOpened;
}

public static Core_Connection
GetPreviouslyOpened()
{
    return __Closed__sso__PreviouslyOpened;
}

// ---

///
/// Closed
///
public
override
IComApiProvider
GetComApiProvider(OleDbConnection ownerConnection)
{
    // A closed state holds no COM objects of its own, so these accessors pass through to the
    // values stored on the owner.
    return ownerConnection.Dangerous_GetComApiProviderForWork();
}

/// <summary>
/// Closed
/// </summary>
public
override
void
SetComApiProvider(OleDbConnection ownerConnection,IComApiProvider comApiProvider)
{
    ownerConnection.Dangerous_SetComApiProvider(comApiProvider);
}

////////////////////////////////////////////////////////////////

///
/// Closed
///
public
override
OleDbServices
GetServices(OleDbConnection ownerConnection)
{
    return ownerConnection.Dangerous_GetServices();
}

///
/// Closed
///
public
override
void
SetServices(OleDbConnection ownerConnection,OleDbServices services)
{
    ownerConnection.Dangerous_SetServices(services);
}

////////////////////////////////////////////////////////////////

///
/// Closed,PreviouslyOpened.<br/>
///
public
override
Core_ConnectionOptions
GetConnectionOptions()
{
// Closed states keep no options; callers pass them to the methods below.
return null;
}

///
/// Closed,PreviouslyOpened
///
public
override
string
GetUserConnectionString(Core_ConnectionOptions oledbConnectionOptions)
{
// parameter value check.
if ( oledbConnectionOptions == null )
    return string.Empty;

// m_HidePassword decides here, though the options' PersistSecurityInfo can still override it.
return oledbConnectionOptions.GetUserConnectionString(m_HidePassword);
}

////////////////////////////////////////////////////////////////

// ---

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
Core_ConnectionOptions
CreateNewConnectionOptions(string connectionString)
{
// parameter value check.
if ( connectionString == null )
    return null;

// Goes through the shared cache, so equal strings may yield the same options object; null yields
// null, which OpenConnection then rejects.
return Core_ConnectionOptions.Create(connectionString);
}

////////////////////////////////////////////////////////////////

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
void
OpenConnection(OleDbConnection ownerConnection,Core_ConnectionOptions connectionOptions)
{
// parameter value check.
if ( connectionOptions == null )
    ThrowSysError.invalid_operation(
        ErrSourceID.OleDbConnection,
        ErrMessageID.cn_err__cn_str_not_defined_0
    );

// ---
Core_Connection cn_state =
    Core_Connection__Opened.Create(ownerConnection,connectionOptions);

// The opened state replaces this one in the owner; if Create throws, this line is not reached and
// the owner keeps its closed state.
ownerConnection.Dangerous_ReplaceCoreConnection(cn_state,this,false);
}

/// <summary>
/// Closed
/// </summary>
public
override
void
CreateDatabase(OleDbConnection ownerConnection,Core_ConnectionOptions connectionOptions)
{
// parameter value check.
if ( connectionOptions == null )
    ThrowSysError.invalid_operation(
        ErrSourceID.OleDbConnection,
        ErrMessageID.cn_err__cn_str_not_defined_0
    );

// ---
Core_Connection cn_state =
    Core_Connection__Opened.CreateNew(ownerConnection,connectionOptions);

// Same swap as OpenConnection, with the opened state built by CreateNew instead of Create.
ownerConnection.Dangerous_ReplaceCoreConnection(cn_state,this,false);
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
void
ModifyDatabase(OleDbConnection ownerConnection,string databaseParameters)
{
ThrowSysError.invalid_operation(
    ErrSourceID.OleDbConnection,
    ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
    /*methodName:*/"ModifyDatabase"
);
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
Core_Connection
CloneConnection()
{
// Выполнять больше ничего не нужно.
return this;
}

/// <summary>
/// Closed,PreviouslyOpened<br/>
/// Метод никак не воздействует на состояние этого объекта.
/// </summary>
public
override
void
CloseConnection(OleDbConnection ownerConnection)
{ }

/// <summary>
/// Closed
/// </summary>
public
override
void
DropDatabase(OleDbConnection ownerConnection)
{
ThrowSysError.invalid_operation(
    ErrSourceID.OleDbConnection,
    ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
    /*methodName:*/"DropDatabase"
);
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
Core_Connection
CloneSession()
{
ThrowSysError.invalid_operation(
    ErrSourceID.OleDbConnection,
    ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
    /*methodName:*/"CloneSession"
);
return null;
}

/// <summary>
/// Closed
/// </summary>
public
override
ConnectionState
GetConnectionState()
{
return ConnectionState.Closed;
}

////////////////////////////////////////////////////////////////

public
override
string
GetDatabase(Core_ConnectionOptions connectionOptions)
{
if ( connectionOptions == null )
    return null;
// Reads the "Initial Catalog" entry; null when there are no options or no such entry.
return connectionOptions.InitCatalog;
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
string
GetDataSource(Core_ConnectionOptions connectionOptions)
{
if ( connectionOptions == null )
    return null;
// Reads the "Data Source" entry from the options; null when there are none.
return connectionOptions.DataSource;
}


public
override
string
GetServerVersion(OleDbConnection ownerConnection)
{
// ServerVersion is reported as a property unreadable on a closed connection, not with the message
// used for methods that need an open connection.
ThrowSysError.invalid_operation(
    ErrSourceID.OleDbConnection,
    ErrMessageID.cn_err__cant_read_prop_from_closed_connection_1,
    /*propName*/"ServerVersion"
);
return null;
}

public
override
void
ChangeDatabase(string databaseName)
{
ThrowSysError.invalid_operation(
    ErrSourceID.OleDbConnection,
    ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
    /*methodName*/"ChangeDatabase"
);
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
void
EnlistTransaction(OleDbConnection ownerConnection,Transaction transaction)
{
ThrowSysError.invalid_operation(
    ErrSourceID.OleDbConnection,
    ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
    /*methodName:*/"EnlistTransaction"
);
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
OleDbTransaction
BeginTransaction(OleDbConnection ownerConnection,System.Data.IsolationLevel IsoLevel)
{
ThrowSysError.invalid_operation(
    ErrSourceID.OleDbConnection,
    ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
    /*methodName:*/"BeginTransaction"
);
return null;
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
DataTable
GetOleDbSchemaTable(
    OleDbConnection ownerConnection,
    Guid schemaID,
    object[] restrictions
)
{
    ThrowSysError.invalid_operation(
        ErrSourceID.OleDbConnection,
        ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
        /*methodName:*/"GetOleDbSchemaTable"
    );
    return null;
}

/// <summary>
/// Closed,PreviouslyOpened
/// </summary>
public
override
DataTable
GetSchema(OleDbConnection ownerConnection,string collectionName,object[] restrictionValues)
{
    ThrowSysError.invalid_operation(
        ErrSourceID.OleDbConnection,
        ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
        /*methodName:*/"GetSchema"
    );
    return null;
}

public
override
t_com_ptr
GetNativeSession()
{
    ThrowSysError.invalid_operation(
        ErrSourceID.OleDbConnection,
        ErrMessageID.common_err__for_exec_this_method_req_open_connection__1,
        /*methodName:*/"GetNativeSession"
    );
    return null;
}

/// <summary>
/// Closed
/// </summary>
public
override
void
AttachToNativeSession(
    OleDbConnection ownerConnection,
    t_com_ptr_wrapper nativeSession
)
{
    // Builds the opened state around an existing native session without any connection options,
    // and this swap passes true where the other transitions pass false.
    Core_Connection cn_state =
        Core_Connection__Opened.CreateFromNativeSession(
            ownerConnection,
            nativeSession
        );
    ownerConnection.Dangerous_ReplaceCoreConnection(cn_state,this,true);
}
}; /* class: Core_Connection__Closed */

} /* namespace */
