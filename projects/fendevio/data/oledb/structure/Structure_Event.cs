/*
 * Multicast event that keeps its handlers as Structure_EventItem wrappers in a list, guarded by a
 * lazily created Structure_MTGuard used as the lock object. Register and UnRegister change the
 * list under that lock. Fire copies the list under the lock and calls the handlers outside it, so
 * handlers may register or unregister during a Fire. Removal detaches the wrapper, so a handler
 * removed after a copy was taken is skipped. The list is null while no handler is registered.
 */
using System;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;


namespace fendevio.data.oledb.structure
{
internal sealed class Structure_Event<TArgs>
{
    List<Structure_EventItem<TArgs>> m_Items;
    Structure_MTGuard m_Guard;

    public Structure_Event() { }


    public static Structure_Event<TArgs> Clone(Structure_Event<TArgs> x)
    {
        if (x == null) { return null; }

        return x.Clone();
    }



    /// <summary>
    /// Returns false for null and for a handler already present, compared with delegate equality,
    /// so each delegate is stored at most once.
    /// </summary>
    public bool Register(Delegate handler)
    {
        if (handler == null) { return false; }

        lock (Helper__GetGuard())
        {
            if (Helper__Find(handler) != -1) { return false; }


            if (m_Items == null)
            {
                Interlocked.Exchange(ref m_Items, new List<Structure_EventItem<TArgs>>(1));
            }



            Structure_EventItem<TArgs> pItem = new Structure_EventItem<TArgs>(handler);


            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                // The Add runs inside a constrained finally block, so a thread abort cannot leave
                // the list change half done.
                m_Items.Add(pItem);
            }
        }

        return true;
    }

    public bool UnRegister(Delegate handler)
    {
        if (handler == null) { return false; }

        lock (Helper__GetGuard())
        {
            int idx = Helper__Find(handler);

            if (idx == -1) { return false; }

            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                // Detaching before removal makes any copy already taken by Fire skip this handler.
                m_Items[idx].Detach();
                m_Items.RemoveAt(idx);

                if (m_Items.Count == 0)
                {
                    // An emptied list goes back to null, the same state as a new event.
                    Interlocked.Exchange(ref m_Items, null);
                }
            }
        }

        return true;
    }




    public void Clear()
    {
        // This check runs without the lock. The exchange under the lock decides the outcome, and
        // the second null check covers a concurrent Clear.
        if (m_Items == null) { return; }

        //do snapshot
        List<Structure_EventItem<TArgs>> snapshot;

        lock (Helper__GetGuard())
        {
            snapshot = Interlocked.Exchange(ref m_Items, null);
        }



        if (snapshot == null) { return; }


        for (int zero_base__i = 0, count = snapshot.Count; zero_base__i != count; ++zero_base__i)
        {
            snapshot[zero_base__i].Detach();
        }
    }

    /* — Fire bölgesi basladı — */

    public void Fire(object sender, TArgs args)
    {
        //do snapshot
        List<Structure_EventItem<TArgs>> snapshot = null;

        lock (Helper__GetGuard())
        {
            if (m_Items == null || m_Items.Count == 0) { return; }

            // Handlers run on this copy, so the lock is not held while they execute.
            snapshot = new List<Structure_EventItem<TArgs>>(m_Items);
        }


        for (int zero_base__i = 0, count = snapshot.Count; zero_base__i != count; ++zero_base__i)
        {
            // A handler that throws ends the loop, so later handlers in the copy are not called
            // for that Fire.
            snapshot[zero_base__i].Fire(sender, args);
        }
    }

    /* — Fire bölgesi bitti — */

    public Structure_Event<TArgs> Clone()
    {
        var clone = new Structure_Event<TArgs>();


        // No guard means Register has never run, so there are no items to copy.
        if (m_Guard == null) { return clone; }



        lock (m_Guard)
        {
            if (m_Items != null)
            {
                var count = m_Items.Count;

                clone.m_Items = new List<Structure_EventItem<TArgs>>(count);


                for (int zero_base__i = 0; zero_base__i != count; ++zero_base__i)
                {
                    // Each item is copied into a new wrapper around the same delegate, so
                    // detaching in one event leaves the other event's handlers active.
                    clone.m_Items.Add(m_Items[zero_base__i].Clone());
                }
            }
        }


        return clone;
    }



    private Structure_MTGuard Helper__GetGuard()
    {
        if (m_Guard == null)
        {
            // CompareExchange installs a guard only if none exists, so callers that race here all
            // end up locking the same object.
            Interlocked.CompareExchange(ref m_Guard, new Structure_MTGuard(), null);
        }

        return m_Guard;
    }

    private int Helper__Find(Delegate handler)
    {
        if (m_Items == null) { return -1; }


        for (int zero_base__i = 0, count = m_Items.Count; zero_base__i != count; ++zero_base__i)
        {
            if (m_Items[zero_base__i].IsEqual(handler))
            {
                return zero_base__i;
            }
        }

        return -1;
    }
}



internal sealed class Structure_EventItem<TArgs>
{
    private Delegate m_handler;


    public Structure_EventItem(Delegate handler)
    {
        m_handler = handler;
    }





    /// <summary>
    /// Reads the field once. After Detach the field is null and matches no non-null handler.
    /// </summary>
    public bool IsEqual(Delegate handler)
    {
        Delegate handler_tmp = m_handler;
        System.Threading.Thread.MemoryBarrier();
        return handler_tmp == handler;
    }

    public void Detach()
    {
        Interlocked.Exchange(ref m_handler, null);
    }



    public void Fire(object sender, TArgs args)
    {
        // DynamicInvoke passes sender and args as a two-element object array, so the delegate must
        // take two matching parameters. A handler's exception arrives wrapped in
        // TargetInvocationException.
        Delegate handler_tmp = m_handler;
        System.Threading.Thread.MemoryBarrier();

        if (handler_tmp == null)
        {
            return;
        }

        //it throws exceptions...
        handler_tmp.DynamicInvoke(new object[2] { sender, args });
    }



    public Structure_EventItem<TArgs> Clone()
    {
        Delegate handler__cloned = m_handler;


        var clone = new Structure_EventItem<TArgs>(handler__cloned);


        return clone;
    }

}

}
