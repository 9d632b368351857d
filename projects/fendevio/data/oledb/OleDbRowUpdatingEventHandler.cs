/*
 * Declares the handler signature for row-updating events: sender plus event arguments.
 */
namespace fendevio.data.oledb
{
	public delegate void OleDbRowUpdatingEventHandler(object sender, OleDbRowUpdatingEventArgs e);
} // fendevio.data.oledb
