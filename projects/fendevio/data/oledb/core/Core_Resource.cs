/*
 * Tracks one resource through two weak references, one to its controller and one to the
 * IDisposable critical data that the controller hands out, so this entry keeps neither of them
 * alive. Clear works through the controller while the controller still exists. It disposes the
 * critical data directly only after the controller has been collected. IsActive asks the live
 * controller for its state. TryReUse rebinds the slot to a new controller only when the old one is
 * no longer active, and it clears the slot first.
 */
using fendevio.lib.structure;

namespace fendevio.data.oledb.core
{
internal struct Core_Resource
{
    System.WeakReference	m_weakController;
    System.WeakReference	m_weakCriticalData;
    public  Core_Resource(Core_IResourceController pController)
    {
        this.m_weakController		= Helper__CreateWeakRef_ForResourceController(pController);
        this.m_weakCriticalData		= Helper__CreateWeakRef_ForCriticalData(pController);
    }
    
    public  void  Clear()
    {
        // Exchange reads each field and nulls it in one step, so a second Clear on the same
        // storage finds null and does nothing.
        System.WeakReference  weakController = System.Threading.Interlocked.Exchange(ref this.m_weakController, null);
        System.WeakReference  weakCriticalData = System.Threading.Interlocked.Exchange(ref this.m_weakCriticalData, null);
        
        // deactivate
        // (deactivation performed through controller - to keep things synchronized)
        if ( weakController != null )
        {
            Core_IResourceController  Controller = (Core_IResourceController) weakController.Target;
            if ( Controller != null )
            { if ( Controller.Resource__IsActive() )
              { Controller.Resource__Deactivate(); }
              // A live controller owns cleanup: even when it is inactive, the critical data is
              // left untouched here.
              return;
            }
        }
        
        if ( weakCriticalData != null )
        {
            System.IDisposable  CriticalData = (System.IDisposable) weakCriticalData.Target;
            if ( CriticalData != null )
            { CriticalData.Dispose(); }
        }
    }
    
    public  bool  IsActive()
    {
        if ( this.m_weakController == null )		return false;
        
        Core_IResourceController  Controller = (Core_IResourceController) this.m_weakController.Target;
        if ( Controller == null )			return false;
        if ( ! Controller.Resource__IsActive() )	return false;
        
        return true;
    }
    
    public  bool  TryReUse(Core_IResourceController pController)
    {
        // An active slot is never overwritten; a false result makes Core_ResourceList.Add move on
        // to the next slot.
        if ( IsActive() )	return false;
        Clear();
        
        System.WeakReference  weakController = Helper__CreateWeakRef_ForResourceController(pController);
        System.WeakReference  weakCriticalData = Helper__CreateWeakRef_ForCriticalData(pController);
        this.m_weakController		= weakController;
        this.m_weakCriticalData		= weakCriticalData;
        return true;
    }
    
    static System.WeakReference  Helper__CreateWeakRef_ForResourceController(Core_IResourceController pController)
    {
        return new System.WeakReference(pController, false);
    }
    static System.WeakReference  Helper__CreateWeakRef_ForCriticalData(Core_IResourceController pController)
    {
        // get critical data
        System.IDisposable  CriticalData = pController.Resource__GetCriticalData();
        // A controller with no critical data leaves this field null, so Clear has nothing to
        // dispose on its fallback path.
        if ( CriticalData == null )	return null;
        
        // Note: Critical data must be weakref - to check, that it is Disposed.
        // If works with hard-ref: nothing to dispose, but construction can fail (I saw it)
        return new System.WeakReference(CriticalData, false);
    }
}
}
