/*
 * Looks up an engine service by Guid through its one QuerySvc method.
 */
using System;

namespace fendevio.data.oledb.core.engines
{
    interface EngineSvcProvider
    {
        EngineSvc QuerySvc(Guid SvcID);
    }
}
