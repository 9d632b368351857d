/*
 * Settable identifiers, context, type, value and an AllreadyExistsInDb flag for an OffSite action
 * data item; IActionDataHolder extends this contract.
 */
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.OffSite
{
    [PublicAPI]
    public interface IOffSiteActionData
    {
        string SessionActionId { get; set; }

        string Context { get; set; }
        string Id { get; set; }

        string ParentId { get; set; }

        string TypeId { get; set; }

        string Value { get; set; }

        bool AllreadyExistsInDb { get; set; }

    }
}
