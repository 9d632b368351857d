/*
 * Base contract: a string Id marked as system field and primary key column 0.
 */
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Library.Orm.Interfaces
{
    public interface IOfflineBaseClass
    {
        [SystemField()]
        [PrimaryKey(0)]
        string Id { get; set; }
    }
}
