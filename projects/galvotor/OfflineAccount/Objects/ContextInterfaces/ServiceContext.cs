/*
 * Reuses the common ServiceContext unchanged and marks it with IContextInterface.
 */
namespace galvotor.OfflineAccount.Objects.ContextInterfaces
{
    public class ServiceContext : Common.Objects.ContextInterfaces.ServiceContext, IContextInterface
    {
    }
}
