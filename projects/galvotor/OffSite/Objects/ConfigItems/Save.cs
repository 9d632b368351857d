/*
 * Declares Save, a parameterless delegate type that returns nothing.
 */
using galvotor.OffSite.Objects.Mapping;
using galvotor.OffSite.Objects.OffSite.Enums;
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.ConfigItems
{
    [PublicAPI]
    public delegate void Save();
}
