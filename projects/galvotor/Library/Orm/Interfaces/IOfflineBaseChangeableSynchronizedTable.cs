/*
 * Extends the synchronized-table and base Id contracts with a settable LocalTimeStamp offset
 * marked as a system field.
 */
using System;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Library.Orm.Interfaces
{
    public interface IOfflineBaseChangeableSynchronizedTable : IOfflineBaseSynchronizedTable, IOfflineBaseClass
    {
        [SystemField]
        DateTimeOffset LocalTimeStamp { get; set; }
    }
}
