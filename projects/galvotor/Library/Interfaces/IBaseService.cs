/*
 * Base for services: disposable, with a settable service context holding a resolver and a cache
 * manager.
 */
using System;

namespace galvotor.Library.Interfaces
{
    public interface IBaseService : IDisposable
    {
        IServiceContext _ServiceContext { get; set; }
    }
}
