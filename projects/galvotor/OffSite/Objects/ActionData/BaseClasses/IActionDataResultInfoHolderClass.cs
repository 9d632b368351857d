/*
 * Lets a class carry a settable ResultInfo value for its action data.
 */
using galvotor.Library.BaseObjects;
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    [PublicAPI]
    public interface IActionDataResultInfoHolderClass
    {
        ResultInfo ResultInfo { get; set; }

    }
}
