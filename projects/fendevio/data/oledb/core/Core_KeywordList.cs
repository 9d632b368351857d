/*
 * Reads a provider's keyword string through IDBInfo.GetKeywords and turns it into a list of unique
 * keywords, sorted without regard to case. CreateFromProvider reads and frees the native string,
 * splits it on commas and passes each piece to Helper__AddKeyword, which trims spaces, drops empty
 * pieces and inserts the rest in order. A null IDBInfo or a null string gives an empty list.
 */
using System;
using System.Collections.Generic;

using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.lib.com;

namespace fendevio.data.oledb.core
{
sealed class Core_KeywordList
{
 static readonly
 tag_less sm_Less=new tag_less();
 
 List< string > m_Items;
 
 Core_KeywordList( int reserve )
 {
	m_Items = new List< string >( reserve );
 }
 
 public
 static
 Core_KeywordList CreateFromProvider( OleDbConnection ownerConnection, IComApiProvider comApiProvider, IDBInfo pIDBInfo )
 {
	string
	Keywords;
	int
	i,
	end,
	keyword_count_estimate;
	Core_KeywordList
	result;
	int
	beg;
	
	if( pIDBInfo==null )
		return new Core_KeywordList( 0 );
		
	using( t_com_call_ctx_std call_ctx=new t_com_call_ctx_std( comApiProvider ) )
	{
		IntPtr
		raw_ptr;
		
		raw_ptr=IntPtr.Zero;
		System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		try {
		System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		// Making the call inside a finally block keeps a thread abort from landing between the
		// call and the store into raw_ptr, so the outer finally can still free the buffer.
		try {
		} finally {
			pIDBInfo.GetKeywords( call_ctx, out raw_ptr );
		}
		
		// The result is checked before the buffer is read; the outer finally frees raw_ptr with
		// CoTaskMemFree even when this throws.
		OleDbConnection.Dangerous__ProcessResult_And_Throw( call_ctx, ownerConnection, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__cant_get_keyword_list__by_reason_1 );
		
		Keywords=fendevio.lib.interop.MarshalHelper.DirectReadStringUnicode( raw_ptr );
		} finally {
			if( raw_ptr!=IntPtr.Zero )
				comApiProvider.CoTaskMemFree( raw_ptr );
		}
	}
	
	if( Keywords==null )
		return new Core_KeywordList( 0 );
		
	i=0;
	end=Keywords.Length;
	
	keyword_count_estimate=0;
	// The comma count plus one bounds the number of pieces; e.g. "a, b,c" has 2 commas and gives
	// capacity 3.
	for( i=0; i!=end; i++ )
		if( Keywords[i]==',' )
			keyword_count_estimate++;
	
	result=new Core_KeywordList( keyword_count_estimate+1 );
	
	beg=0;
	i=0;
	for( ;i!=end; )
	{	if( Keywords[i]!=',' ) {
			i++;
			continue;
		}
		
		result.Helper__AddKeyword( Keywords, beg, i );
		i++;
		beg=i;
	}
	// The text after the last comma is added here; a trailing comma or an empty string yields an
	// empty piece, which is skipped.
	result.Helper__AddKeyword( Keywords, beg, i );
	return result;
 }

 public int Count
 {
  get
  {
   return m_Items.Count;
  }
 }
 
 public string this[ int index ]
 {
  get
  {
	return( m_Items[index] );
  }
 }
 
 private void Helper__AddKeyword( string Keywords, int beg, int end )
 {
	string
	keyword;
	SearchResult<int>
	SearchResult;
	
	// Only the ' ' character counts as space; for " AND  " the two loops narrow the range to
	// "AND".
	for( ; ; beg++ ) {
		if( beg==end )
			break; // finalize
		
		if( !Helper__IsSpace( Keywords[beg] ) )
			break; // finalize
	}
	for( ; ; ) {
		if( end==beg )
			break; // finalize
		end--;
		if( !Helper__IsSpace( Keywords[end] ) ) {
			end++;
			break; // finalize
		}
	}
	
	if( end==beg )
		return;
	
	keyword=Keywords.Substring( beg, end-beg );
	
	SearchResult=LowerSearch.Exec( m_Items, keyword, sm_Less );
	// A keyword the search reports as already present, ignoring case, is not inserted again.
	if( SearchResult.result )
		return;
	
	m_Items.Insert( SearchResult.position, keyword );
	return;
 }
 
 private static bool Helper__IsSpace( char c )
 {
	return c==' ';
 }
 
 private sealed class tag_less
  : ILess2< string, string >
 {
  public bool is_less( string s1, string s2 )
  {
	return
		System.StringComparer.OrdinalIgnoreCase.Compare( s1, s2 ) < 0;
  }
 }
}} // namespace fendevio.data.oledb.core
