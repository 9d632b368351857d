/*
 * Lets a class expose a settable list of TypeWithContent context entries.
 */
using JetBrains.Annotations;
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    [PublicAPI]
    public interface IActionDataContextHolderClass
    {
        List<TypeWithContent> Contexts { get; set; }

    }
}
