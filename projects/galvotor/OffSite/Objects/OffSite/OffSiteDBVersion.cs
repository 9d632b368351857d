/*
 * Holds a stored integer Version under a GUID string key; the class has no DataContract, and
 * Version starts at 0 until set.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity(@"OffSiteDBVersion", IsPersistent = true)]
    public class OffSiteDBVersion : IOfflineBaseClass
    {
        public OffSiteDBVersion()
        {

        }
        [PrimaryKey(0)]
        [SystemField]
        public string Id { get; set; } = Guid.NewGuid().ToString();

        [SystemField]
        public int Version { get; set; }
    }
}
