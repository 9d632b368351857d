/*
 * Extends the base Id contract with a server timestamp offset and a deleted flag, both marked as
 * system fields.
 */
using galvotor.Library.Orm.TypeInfo;
using System;

namespace galvotor.Library.Orm.Interfaces
{
    public interface IOfflineBaseSynchronizedTable : IOfflineBaseClass
    {
        [SystemField]
        DateTimeOffset ServerTimeStamp { get; set; }

        [SystemField]
        bool IsDeleted {  get; set; }
    }
}
