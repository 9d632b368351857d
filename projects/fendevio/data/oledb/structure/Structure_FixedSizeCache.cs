/*
 * Least-recently-used cache that holds at most capacity entries. Entries live in a preallocated
 * array of slots, linked by index into a doubly linked list with the most recent at the head and
 * the least recent at the tail. A dictionary maps each key to its slot. A hit moves its slot to
 * the head. Add takes a free slot first, then an untouched slot, and evicts the tail once all
 * slots are used. The class has no locking of its own.
 */
using System.Collections.Generic;

using System.Runtime.CompilerServices;

namespace fendevio.data.oledb.structure
{
internal sealed class Structure_FixedSizeCache<TKey, TValue>
{
    private const int NPOS = -1;

    /// <summary>
    /// Role of a slot: alloc while it is held outside the list, free while it is on the free list,
    /// in_list while it is linked. none is the zero default of untouched slots.
    /// </summary>
    private enum ItemState
    {
        none,
        alloc,
        free,
        in_list
    }

    private struct tagItem
    {
        public ItemState state;

        /// <summary>
        /// In the LRU list these link neighbours; on the free list only nextIdx is used, to point
        /// at the next free slot.
        /// </summary>
        public int prevIdx;
        public int nextIdx;


        public TKey key;
        public TValue value;
    }







    private readonly int m_Capacity;

    /// <summary>
    /// Slots below m_cInitialized have been handed out at least once; slots above it are still
    /// untouched.
    /// </summary>
    private int m_cInitialized;
    private int m_cInList;
    private int m_cFree;



    private readonly tagItem[] m_Items;
    private readonly Dictionary<TKey, int> m_Dictionary;


    /// <summary>
    /// NPOS in both head and tail means the list is empty.
    /// </summary>
    private int m_Items__HeadIdx;
    private int m_Items__TailIdx;
    private int m_Free__HeadIdx;



    public Structure_FixedSizeCache(int capacity)
    {
        m_Capacity = capacity;

        m_cInitialized = 0;
        m_cInList = 0;
        m_cFree = 0;



        m_Items = new tagItem[capacity];
        m_Dictionary = new Dictionary<TKey, int>(capacity);

        /* — marker state basladı — */
        m_Items__HeadIdx = NPOS;
        m_Items__TailIdx = NPOS;
        m_Free__HeadIdx = NPOS;
        /* — marker state bitti — */
    }



    public bool TryGetValue(TKey key, out TValue value)
    {
        if (!m_Dictionary.TryGetValue(key, out int idx))
        {
            value = default(TValue);
            return false;
        }


        value = m_Items[idx].value;


        RuntimeHelpers.PrepareConstrainedRegions();
        try { }
        finally
        {
            // A hit is unlinked and relinked at the head, which marks it most recent; a hit
            // already at the head needs no move.
            if (idx != m_Items__HeadIdx)
            {
                Helper__Items__Remove(idx);
                Helper__Items__PushToFront(idx);
            }
        }

        return true;
    }




    /// <summary>
    /// With capacity 2, adding A and B fills slots 0 and 1 (list B, A). TryGetValue(A) reorders the
    /// list to A, B. Adding C then evicts B from the tail and reuses slot 1 (list C, A).
    /// </summary>
    public void Add(TKey key, TValue value)
    {
        int idx = Helper__AllocIdx();


        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            m_Items[idx].key = key;
            m_Items[idx].value = value;
            // A duplicate key makes Dictionary.Add throw. The catch returns the slot to the free
            // list and rethrows, but an entry evicted to make room stays gone.
            m_Dictionary.Add(key, idx);


            Helper__Items__PushToFront(idx);
        }
        catch
        {
            Helper__FreeIdx(idx);
            throw;
        }
    }




    private int Helper__AllocIdx()
    {
        // The free list is used first, so a slot freed by a failed Add is the next one handed out.
        if (m_Free__HeadIdx != NPOS)
        {
            int idx = m_Free__HeadIdx;

            m_Free__HeadIdx = m_Items[m_Free__HeadIdx].nextIdx;

            m_Items[idx].state = ItemState.alloc;

            m_cFree -= 1;
            return idx;
        }
        else
        {
            if (m_cInitialized < m_Capacity)
            {
                int idx = m_cInitialized;
                m_cInitialized += 1;

                m_Items[idx].state = ItemState.alloc;
                return idx;
            }
            else
            {
                // All slots are in use, so the tail entry, the least recently used, is dropped
                // from both the dictionary and the list, and its slot is reused.
                int idx = m_Items__TailIdx;

                m_Dictionary.Remove(m_Items[m_Items__TailIdx].key);
                Helper__Items__Remove(m_Items__TailIdx);

                return idx;
            }
        }
    }

    private void Helper__FreeIdx(int idx)
    {
        m_Items[idx].nextIdx = m_Free__HeadIdx;

        m_Items[idx].state = ItemState.free;

        m_Free__HeadIdx = idx;
        m_cFree += 1;
    }

    private void Helper__Items__PushToFront(int idx)
    {
        // In an empty list, idx becomes both head and tail.
        if (m_Items__HeadIdx == NPOS)
        {
            m_Items[idx].prevIdx = NPOS;
            m_Items[idx].nextIdx = NPOS;
            m_Items__HeadIdx = idx;
            m_Items__TailIdx = idx;
        }
        else
        {
            m_Items[idx].prevIdx = NPOS;
            m_Items[idx].nextIdx = m_Items__HeadIdx;
            m_Items[m_Items__HeadIdx].prevIdx = idx;
            m_Items__HeadIdx = idx;
        }


        m_Items[idx].state = ItemState.in_list;

        m_cInList += 1;
    }

    private void Helper__Items__Remove(int idx)
    {
        // There are four cases. A sole element empties the list. Removing the head or the tail
        // moves that end to its neighbour. Removing an inner slot joins its two neighbours.
        if (m_Items__HeadIdx == idx)
        {
            if (m_Items__TailIdx == idx)
            {
                m_Items__HeadIdx = NPOS;
                m_Items__TailIdx = NPOS;
            }
            else
            {
                int nextIdx = m_Items[idx].nextIdx;

                m_Items[nextIdx].prevIdx = NPOS;
                m_Items__HeadIdx = nextIdx;
            }
        }
        else if (m_Items__TailIdx == idx)
        {
            int prevIdx = m_Items[idx].prevIdx;

            m_Items[prevIdx].nextIdx = NPOS;
            m_Items__TailIdx = prevIdx;
        }
        else // delete inner item
        {
            m_Items[m_Items[idx].prevIdx].nextIdx = m_Items[idx].nextIdx;
            m_Items[m_Items[idx].nextIdx].prevIdx = m_Items[idx].prevIdx;
        }



        m_Items[idx].prevIdx = NPOS;
        m_Items[idx].nextIdx = NPOS;



        // The unlinked slot is back in the alloc state, ready for PushToFront or for reuse by Add.
        m_Items[idx].state = ItemState.alloc;

        m_cInList -= 1;
    }
}

}
