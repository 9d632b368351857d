/*
 * Resource contract: an activity check, a disposable handle to critical data, and deactivation.
 */
using System;

namespace fendevio.data.oledb.core
{
    interface Core_IResourceController
    {
        bool Resource__IsActive();
        IDisposable Resource__GetCriticalData();
        void Resource__Deactivate();
    }
}
