/*
 * An OffSite expression entry with an id, ParentId and OrderNumber, plus an object id, an
 * OffSiteObjectTypeEnum type and a string value.
 */
using galvotor.OffSite.Objects.OffSite.Mapping;
using JetBrains.Annotations;

namespace galvotor.OffSite.Objects.OffSite
{
    [PublicAPI]
    public interface IOffSiteExpression
    {
        string Id { get; set; }
        string ObjectId { get; set; }
        OffSiteObjectTypeEnum ObjectType { get; set; }
        string ObjectValue { get; set; }
        int OrderNumber { get; set; }
        string ParentId { get; set; }
    }
}
