/*
 * Defines a stored helper row that pairs a TempName with a JoinKey under a generated GUID Id.
 * Unlike the other entities it implements IOfflineBaseClass, has no DataContract attributes, and
 * carries no timestamps or IsDeleted flag. It therefore does not implement the synchronized-table
 * interface the other entities use.
 */
using galvotor.Library.Attributes;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity("TempOffSiteJoin", IsPersistent = true)]
    public class TempOffSiteJoin : IOfflineBaseClass
    {
        private string _TempName;
        /// <summary>
        /// Id is marked NecessaryForRetrieval, like TempName and JoinKey. Its backing field,
        /// declared just below, starts as a new GUID string when the object is created.
        /// </summary>
        [PrimaryKey]
		[NecessaryForRetrieval]
		[SystemField]
		public string Id { get { return _Id; } set { _Id = value; } }
        private string _Id = Guid.NewGuid().ToString();
        [SystemField]
		[NecessaryForRetrieval]
		public string TempName
        {
            get
            {
                return _TempName;
            }

            set
            {
                _TempName = value;
            }
        }

        private string _JoinKey;
        [NecessaryForRetrieval]
		[SystemField]
		public string JoinKey
        {
            get
            {
                return _JoinKey;
            }

            set
            {
                _JoinKey = value;
            }
        }
    }
}
