/*
 * Declares the handler signature for row-updated events: sender plus event arguments.
 */
namespace fendevio.data.oledb
{
	public delegate void OleDbRowUpdatedEventHandler(object sender, OleDbRowUpdatedEventArgs e);
} // fendevio.data.oledb
