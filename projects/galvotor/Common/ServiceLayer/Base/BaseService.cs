/*
 * Services get their context through a write-only setter that casts any object to ServiceContext
 * for derived classes.
 */
using galvotor.Common.Objects.IoC;
using galvotor.Common.Objects.ContextInterfaces;

namespace galvotor.Common.ServiceLayer.Base {
   public class BaseService : IIoC {
      protected ServiceContext _ServiceContext;
      public virtual object ServiceContext {
         set { _ServiceContext = (ServiceContext) (dynamic) value; }
      }
   }
}
