/*
 * Wraps one COM result object as a node in a singly linked chain, holding its HRESULT, an optional
 * OleDbException and a rows-affected count that starts as DBConst.CountUnavailable. DisposeList
 * disposes each node and detaches its link while walking the chain.
 */
using System.Threading;
using fendevio.lib.com;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core
{
internal sealed class Core_SingleResult : t_com_ptr_wrapper
{
    public Core_SingleResult	m_Next;
    
    public HResultCode	m_ResultCode;
    public OleDbException	m_Exc;
    
    public System.IntPtr	m_RowsAffected;
    
    public  Core_SingleResult(t_com_ptr spUnkResult) : base(spUnkResult)
    {
        this.m_ResultCode	= HResultCode.S_OK;
        this.m_Exc		= null;
        
        this.m_RowsAffected	= DBConst.CountUnavailable;
    }
    
    public static  void  DisposeList(Core_SingleResult Head)
    {
        while ( Head != null ) {
            Head.Dispose();
            Core_SingleResult  Next = Interlocked.Exchange(ref Head.m_Next, null);
            Head = Next;
        }
    }
}
}
