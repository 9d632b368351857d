using fendevio.lib.structure;

namespace fendevio.data.oledb.core
{
/// <summary>
/// Growable array of resource slots that recycles inactive slots before appending new ones.
/// </summary>
internal struct Core_ResourceList
{
    const int  c_InitialSize = 1024;
    const uint  c_MaxScanForReUse = 1024;
    
    Core_Resource[]  m_Items;
    int  m_cItems;
    int  m_LastPos;
    
    public  void  Add(Core_IResourceController Controller)
    {
        // create m_Items (if null)
        if ( this.m_Items == null )
        {
            this.m_Items = new Core_Resource[c_InitialSize]; 
            this.m_LastPos = 0;
        }
        
        // Search for available entries
        // - but limit scanning to c_MaxScanForReUse
        // - and start search from the item at m_LastPos
        // - first search until end of m_Items
        // - than from beginning of m_Items until LastEntryPos
        uint  nScans = 0;
        int  pos = this.m_LastPos;
        // First pass runs from the last position to the end of the used items; both passes
        // together scan at most 1024 slots.
        while ( nScans < c_MaxScanForReUse  &&  this.m_LastPos != this.m_cItems )
        {
            if ( this.m_Items[this.m_LastPos].TryReUse(Controller) )
            { return; }
            
            this.m_LastPos++;
            nScans++;
        }
        
        // Second pass wraps to the start and stops at where the first pass began.
        this.m_LastPos = 0;
        while ( nScans < c_MaxScanForReUse  &&  this.m_LastPos != pos )
        {
            if ( this.m_Items[this.m_LastPos].TryReUse(Controller) )
            { return; }
            
            this.m_LastPos++;
            nScans++;
        }
        
        // if no entries found: Add to end of m_Items
        // - and double m_Items size, if necessary
        if ( this.m_cItems == this.m_Items.Length )
        {
            // check for overflow
            if ( this.m_cItems > 0x3FFFFFFF )
            {
                ThrowSysError.overflow_memory_size(ErrSourceID.Core_ResourceList);
            }
            
            // Growth doubles the array, e.g. 1024 slots become 2048 when the 1025th item is added.
            Core_Resource[]  NewItems = new Core_Resource[2*this.m_cItems];
            for ( int i = 0;  i != this.m_cItems;  i++ )
            { NewItems[i] = this.m_Items[i]; }
            
            this.m_Items = NewItems;
        }
        
        this.m_Items[this.m_cItems] = new Core_Resource(Controller);
        this.m_cItems++;
    }
    
    public  ulong  GetActiveResourceCount()
    {
        ulong  cActive = 0;
        for ( int i = 0;  i != this.m_cItems;  i++ )
        { if ( this.m_Items[i].IsActive() )	cActive++; }
        
        return cActive;
    }
    
    /// <summary>
    /// Fields are reset before the old slots are cleared, so the list is already empty while each
    /// resource is released.
    /// </summary>
    public  void  Clear()
    {
        // prepare Items to dispose outside of the lock
        int  cNewItems = this.m_cItems;
        Core_Resource[]  NewItems = this.m_Items;
        this.m_LastPos = 0;
        this.m_cItems = 0;
        this.m_Items = null;
        
        if ( NewItems == null )		return;
        for ( int i = 0;  i != cNewItems;  i++ )
        { NewItems[i].Clear(); }
    }
}
}
