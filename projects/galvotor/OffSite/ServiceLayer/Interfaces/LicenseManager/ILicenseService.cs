/*
 * Decides visibility for any object, or across a config item container hierarchy, returning true
 * or false.
 */
using galvotor.Common.Objects.IoC;
using galvotor.Library.ConfigItems.Config;

namespace galvotor.OffSite.ServiceLayer.Interfaces.LicenseManager
{
    public interface ILicenseService : IIoC
    {
        bool EvaluateVisibility(object objectToTest);

        bool EvaluateHierarchyVisibility(IConfigItemContainer configItemContainer);
    }
}
