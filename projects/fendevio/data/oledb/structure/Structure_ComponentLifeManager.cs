/*
 * Reference-counted lifetime guard that lets users run against a component concurrently and runs
 * its termination once, after disposal and after the last user has released it. The count starts
 * at 0, and only the final release takes it to -1. Dispose moves the state from OK to BeginDispose
 * and drops the owner's implicit reference, so termination happens either at once or at the last
 * UnLock. Lock and TryLock increment the count, then recheck the state and back out if a dispose
 * raced in. Being a struct, it must be used in place, because a copy carries its own count and
 * state.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;



using fendevio.lib.structure;


namespace fendevio.data.oledb.structure
{
internal struct Structure_ComponentLifeManager
{
    private const int c_ComponentLifeState_OK = 0;
    private const int c_ComponentLifeState_BeginDispose = 1;
    private const int c_ComponentLifeState_Terminated = 2;

    private int m_CntRef;
    private int m_State;
    private bool m_IsDisposing;

    public void Dispose(Structure_IComponentLifeTerminator pCLT, bool disposing)
    {
        // The work sits in the finally block of an empty try, prepared as a constrained region, so
        // a thread abort cannot cut off a state change or release halfway.
        RuntimeHelpers.PrepareConstrainedRegions();
        try { }
        finally
        {
            // Only the first Dispose wins this exchange, and later calls do nothing, so the
            // owner's reference is released once.
            if (Interlocked.CompareExchange(ref m_State, c_ComponentLifeState_BeginDispose, c_ComponentLifeState_OK) == c_ComponentLifeState_OK)
            {
                m_IsDisposing = disposing;

                this.CER__UnLock(pCLT);
            }
        }
    }

    public void Lock(Structure_IComponentLifeTerminator pCLT, ref bool lock_flag, string ExecMethodName)
    {
        RuntimeHelpers.PrepareConstrainedRegions();
        try { }
        finally
        {
            this.CER__Lock(pCLT, ref lock_flag, ExecMethodName);
        }
    }

    public void TryLock(Structure_IComponentLifeTerminator pCLT, ref bool lock_flag)
    {
        RuntimeHelpers.PrepareConstrainedRegions();
        try { }
        finally
        {
            this.CER__TryLock(pCLT, ref lock_flag);
        }
    }

    public void UnLock(Structure_IComponentLifeTerminator pCLT)
    {
        RuntimeHelpers.PrepareConstrainedRegions();
        try { }
        finally
        {
            this.CER__UnLock(pCLT);
        }
    }

    public bool IsAlive()
    {
        // BeginDispose still counts as alive; this returns false only after termination.
        return m_State != c_ComponentLifeState_Terminated;
    }


    [Conditional("DEBUG")]
    public void Debug__CheckLifeIsLock()
    {
    }

    [Conditional("DEBUG")]
    public void Debug__CheckLifeIsUnLock()
    {
    }



    private void CER__Lock(Structure_IComponentLifeTerminator pCLT, ref bool lock_flag, string ExecMethodName)
    {
        if (m_State == c_ComponentLifeState_OK)
        {
            // The state is read again after the increment. If Dispose ran in between, UnLock
            // undoes the increment, and that UnLock may itself finish termination.
            Interlocked.Increment(ref m_CntRef);

            if (m_State == c_ComponentLifeState_OK)
            {
                lock_flag = true;
                return;
            }

            this.CER__UnLock(pCLT);
        }

        // Reached whenever the state is not OK; lock_flag is left unchanged and ExecMethodName is
        // passed on for the disposed report.
        pCLT.ComponentLife__ThrowObjectDisposed(ExecMethodName);
    }

    private void CER__TryLock(Structure_IComponentLifeTerminator pCLT, ref bool lock_flag)
    {
        // Same steps as CER__Lock, but a disposed component only leaves lock_flag unchanged and
        // raises nothing.
        if (m_State == c_ComponentLifeState_OK)
        {
            Interlocked.Increment(ref m_CntRef);

            if (m_State == c_ComponentLifeState_OK)
            {
                lock_flag = true;
                return;
            }

            this.CER__UnLock(pCLT);
        }
    }

    private void CER__UnLock(Structure_IComponentLifeTerminator pCLT)
    {
        // -1 means Dispose has released its reference and no lock is held; while locks remain
        // after Dispose, the count stays at 0 or above.
        if (Interlocked.Decrement(ref m_CntRef) == -1)
        {
            this.CER__TryTerminate(pCLT);
        }
    }


    private void CER__TryTerminate(Structure_IComponentLifeTerminator pCLT)
    {
        // Switching BeginDispose to Terminated atomically makes Terminator run once, with the
        // disposing flag saved by Dispose.
        if (Interlocked.CompareExchange(ref m_State, c_ComponentLifeState_Terminated, c_ComponentLifeState_BeginDispose) != c_ComponentLifeState_BeginDispose)
        {
            return;
        }


        pCLT.ComponentLife__Terminator(m_IsDisposing);
    }
}


}
