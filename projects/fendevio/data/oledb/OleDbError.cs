/*
 * Read-only contract for one error's source, message, native code and SQL state.
 */
namespace fendevio.data.oledb
{
	public interface OleDbError
	{
		string Source {get;}
		string Message {get;}
		int NativeError {get;}
		string SQLState {get;}
	} // OleDbError
} // fendevio.data.oledb
