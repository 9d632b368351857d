/*
 * Defines the stream operations used by the OLE DB layer as abstract methods rather than
 * properties. Dispose calls the overridable Dispose(bool) with true, and the base version does
 * nothing. Core_Stream_Closed is one shared instance whose every member throws an
 * invalid-operation error naming the member that was attempted.
 */
using System.IO;

namespace fendevio.data.oledb.core
{
internal abstract class Core_Stream : System.IDisposable
{
	public abstract bool CanRead ();
	public abstract bool CanWrite ();
	public abstract bool CanSeek ();

	public abstract long GetLength ();
	public abstract void SetLength (long value);
	public abstract long GetPosition ();
	public abstract void SetPosition (long value);

	public abstract void Flush ();
	public abstract long Seek (long offset, SeekOrigin origin);
	public abstract void Write (byte[] buffer, int offset, int count);
	public abstract void WriteByte (byte value);
	public abstract int Read (byte[] buffer, int index, int count);
	public abstract int ReadByte ();
	
	public  void  Dispose()
	{
		Dispose(true);
	}
	
	protected virtual void  Dispose(bool disposing)
	{
	}
}

// "When a Stream object is closed, you can no longer perform any I/O operations on it."
internal sealed class Core_Stream_Closed : Core_Stream
{
    /// <summary>
    /// A single instance is enough because the class holds no state; the private constructor blocks
    /// creating others.
    /// </summary>
    public static readonly
        Core_Stream_Closed  Instance = new Core_Stream_Closed();
    
    Core_Stream_Closed() {}
    
    public override bool CanRead ()
    {
        Helper__ThrowError__StreamWasClosed("get_CanRead");
        // Each return after a throw helper exists only for the compiler, which cannot tell that
        // the helper never returns.
        return false;
    }
    public override bool CanWrite ()
    {
        Helper__ThrowError__StreamWasClosed("get_CanWrite");
        return false;
    }
    public override bool CanSeek ()
    {
        Helper__ThrowError__StreamWasClosed("get_CanSeek");
        return false;
    }

    public override long GetLength ()
    {
        Helper__ThrowError__StreamWasClosed("get_Length");
        return -1L;
    }
    public override void SetLength (long value)
    {
        Helper__ThrowError__StreamWasClosed("SetLength");
    }
    public override long GetPosition ()
    {
        Helper__ThrowError__StreamWasClosed("get_Position");
        return -1L;
    }
    public override void SetPosition (long value)
    {
        Helper__ThrowError__StreamWasClosed("set_Position");
    }

    public override void Flush ()
    {
        Helper__ThrowError__StreamWasClosed("Flush");
    }
    public override long Seek (long offset, SeekOrigin origin)
    {
        Helper__ThrowError__StreamWasClosed("Seek");
        return -1L;
    }
    public override void Write (byte[] buffer, int offset, int count)
    {
        Helper__ThrowError__StreamWasClosed("Write");
    }
    public override void WriteByte (byte value)
    {
        Helper__ThrowError__StreamWasClosed("WriteByte");
    }
    public override int Read (byte[] buffer, int offset, int count)
    {
        Helper__ThrowError__StreamWasClosed("Read");
        return -1;
    }
    public override int ReadByte ()
    {
        Helper__ThrowError__StreamWasClosed("ReadByte");
        return -1;
    }

    /// <summary>
    /// MethodName uses System.IO.Stream accessor names such as get_Length, even though these
    /// members are methods here.
    /// </summary>
    static void  Helper__ThrowError__StreamWasClosed(    
        string MethodName
       )
    {
        // STERR_OLE_STREAM_WAS_CLOSED = "Cannot perform {0} - the stream object was closed"
        ThrowSysError.invalid_operation(ErrSourceID.OleDbStream, ErrMessageID.stream__object_was_closed_1, MethodName);
    }
}
}
