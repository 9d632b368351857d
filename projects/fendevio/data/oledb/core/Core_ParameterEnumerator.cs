/*
 * Steps through an array of OleDbParameter taken from a command. Every public member runs under a
 * component lifetime manager, which blocks use after Dispose. At creation the enumerator records
 * the command's parameter-collection state ID. MoveNext and Reset try-lock the command, then
 * compare that ID with the current one, and throw if the command is gone or the collection has
 * changed. The index runs from -1 (before the start) to the item count (past the end). The generic
 * Current returns the stored item, or null, with no check. The non-generic Current throws at
 * either end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core
{

sealed class Core_ParameterEnumerator : IEnumerator<OleDbParameter>, Structure_IComponentLifeTerminator
{
    const ErrSourceID c_src_id = ErrSourceID.OleDbParameterEnumerator;
    //------------------------------------------- 
    Structure_ComponentLifeManager m_ComponentLifeManager;

    Core_Command m_CoreCommand;
    OleDbParameter[] m_Items;
    int m_cItems;
    /// <summary>
    /// This is a snapshot of the command's parameter-collection state ID, compared on every
    /// MoveNext and Reset.
    /// </summary>
    int m_Items_StateID;

    OleDbParameter m_CurrentItem;
    /// <summary>
    /// -1 means before the first item, and m_cItems means past the last one.
    /// </summary>
    int m_CurrentIndex = -1;
    //------------------------------------------- 
    public Core_ParameterEnumerator(Core_Command CoreCommand, OleDbParameter[] Items)
    {
        m_CoreCommand = CoreCommand;

        m_Items_StateID = CoreCommand.Dangerous__Parameters__GetStateID();

        m_Items = Items;
        // A null array counts as empty. The first MoveNext then moves the index from -1 to 0,
        // which equals the count, and returns false.
        m_cItems = Items == null ? 0 : m_Items.Length;
    }

    //------------------------------------------- 
    public void Dispose()
    { m_ComponentLifeManager.Dispose(this, true); }

    //------------------------------------------- 
    #region IEnumerator
    public OleDbParameter Current
    {
        get
        {
            // lock_flag becomes true only when the lock is actually taken, so the finally block
            // releases only a lock that was acquired.
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, "get_Current");
                return Implementation__get_Current();
            }
            finally
            {
                if (lock_flag)
                    ComponentLife__UnLock();
            }
        }
    }
    //------------------------------------------- 
    object System.Collections.IEnumerator.Current
    {
        get
        {
            bool lock_flag = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                ComponentLife__Lock(ref lock_flag, "get_Current");
                // The non-generic interface uses the checked getter, which throws at the
                // before-start and past-end positions instead of returning null.
                return Implementation__get_Current2();
            }
            finally
            {
                if (lock_flag)
                    ComponentLife__UnLock();
            }
        }
    }
    //------------------------------------------- 
    public bool MoveNext()
    {
        bool lock_flag = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            ComponentLife__Lock(ref lock_flag, "MoveNext");
            return Implementation__MoveNext();
        }
        finally
        {
            if (lock_flag)
                ComponentLife__UnLock();
        }
    }
    //------------------------------------------- 
    public void Reset()
    {
        bool lock_flag = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            ComponentLife__Lock(ref lock_flag, "Reset");
            Implementation__Reset();
        }
        finally
        {
            if (lock_flag)
                ComponentLife__UnLock();
        }
    }
    #endregion

    //------------------------------------------- 
    #region IMPLEMENTATION: Structure_IComponentLifeTerminator
    void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
    {
        // Reports the name of the blocked member, as passed to ComponentLife__Lock.
        ThrowSysError.object_was_disposed__cant_exec_method(c_src_id, ExecMethodName);
    }

    //------------------------------------------- 
    void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
    {
        // On Dispose the references to the command, the array and the current item are cleared,
        // and the index goes back to -1.
        if (disposing)
        {
            System.Threading.Interlocked.Exchange(ref m_CoreCommand, null);
            System.Threading.Interlocked.Exchange(ref m_Items, null);
            System.Threading.Interlocked.Exchange(ref m_CurrentItem, null);
            m_CurrentIndex = -1;
        }
    }
    #endregion

    //------------------------------------------- 
    void ComponentLife__Lock(ref bool lock_flag, string MethodName)
    { m_ComponentLifeManager.Lock(this, ref lock_flag, MethodName); }
    //------------------------------------------- 
    void ComponentLife__UnLock()
    { m_ComponentLifeManager.UnLock(this); }
    //------------------------------------------- 
    /*
        Вообще существует два разных состояния:
          Current пере проходом в последнее состояние (т.е. после Reset, здесь -1):
            MoveNext == true.
          Current в последнем состоянии:
            MoveNext == false.
            При этом свойство Current не доступно - бросается исключение 
               InvalidOperationException: Enumeration has not started. Call MoveNext.
     */
    OleDbParameter Implementation__get_Current()
    {
        // There is no position check here, so this returns null both before the first MoveNext and
        // after the end.
        return m_CurrentItem;
    }

    OleDbParameter Implementation__get_Current2()
    {

        if (m_CurrentIndex < 0)
            ThrowSysError.invalid_operation(c_src_id,
                ErrMessageID.enum_err__invalid_op__cant_return_current__pos_in_bof_0);

        // With 3 items, the fourth MoveNext sets the index to 3, which equals m_cItems, and
        // reading Current then throws the end-of-data error.
        if (m_CurrentIndex == m_cItems)
            ThrowSysError.invalid_operation(c_src_id,
                ErrMessageID.enum_err__invalid_op__cant_return_current__pos_in_eof_0);

        return m_CurrentItem;
    }

    //------------------------------------------- 
    bool Implementation__MoveNext()
    {
        bool res;
        bool try_flag = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Holding the command's lock keeps it alive during the step. If the lock cannot be
            // taken, the command has been disposed and the call throws.
            m_CoreCommand.ComponentLife__TryLock(ref try_flag);
            if (!try_flag)
                ThrowSysError.invalid_operation(c_src_id, ErrMessageID.enum_err__invalid_op__cant_fetch__base_coll_was_disposed_0);

            // Any change to the command's parameters after this enumerator was created invalidates
            // it.
            if (m_Items_StateID != m_CoreCommand.Dangerous__Parameters__GetStateID())
                ThrowSysError.invalid_operation(c_src_id, ErrMessageID.enum_err__invalid_op__cant_fetch__base_coll_was_changed_0);



            // The update sits in a constrained finally block, so the index and the current item
            // are never left out of step with each other.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                // The index stops at the count. For 2 items the calls give 0 (true), 1 (true), 2
                // (false), then stay at 2 (false).
                if (m_CurrentIndex < m_cItems)
                    m_CurrentIndex++;

                if (m_CurrentIndex == m_cItems)
                {
                    m_CurrentItem = null;
                    res = false;
                }
                else
                {
                    m_CurrentItem = m_Items[m_CurrentIndex];
                    res = true;
                }
            }

        }
        finally
        {
            // The command's lock is released only if TryLock succeeded.
            if(try_flag)
                m_CoreCommand.ComponentLife__UnLock();
        }
        return res;
    }
    //------------------------------------------- 
    void Implementation__Reset()
    {
        bool try_flag = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Reset goes through the same disposed and changed checks as MoveNext before moving
            // back to the before-start position.
            m_CoreCommand.ComponentLife__TryLock(ref try_flag);
            if (!try_flag)
                ThrowSysError.invalid_operation(c_src_id,
                    ErrMessageID.enum_err__invalid_op__cant_reset__base_coll_was_disposed_0);

            if (m_Items_StateID != m_CoreCommand.Dangerous__Parameters__GetStateID())
                ThrowSysError.invalid_operation(c_src_id,
                    ErrMessageID.enum_err__invalid_op__cant_reset__base_coll_was_changed_0);


            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                m_CurrentIndex = -1;
                m_CurrentItem = null;
            }

        }
        finally
        {
            if (try_flag)
                m_CoreCommand.ComponentLife__UnLock();
        }
    }
    //------------------------------------------- 

}//End of class Core_ParameterEnumerator



}
