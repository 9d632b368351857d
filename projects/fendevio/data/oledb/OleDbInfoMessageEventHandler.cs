/*
 * Declares the handler signature for info-message events: sender and their event arguments.
 */
namespace fendevio.data.oledb
{
	public delegate void OleDbInfoMessageEventHandler(object sender, OleDbInfoMessageEventArgs args);
} // fendevio.data.oledb
