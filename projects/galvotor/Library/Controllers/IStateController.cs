/*
 * Start plus three notices that connections ended; two name a scope by Guid, and each returns a
 * ControllerResult.
 */
using galvotor.Library.BaseObjects;
using galvotor.Library.Messages;
using System;

namespace galvotor.Library.Controllers
{
    public interface IStateController
    {
        ControllerResult Start();

        ControllerResult NoMoreActiveClientsConnected();

        ControllerResult NoMoreActiveClientsConnectedToScope(Guid scopeId);

        ControllerResult NoMoreActiveProvidersConnectedToScope(Guid scopeId);
    }
}
