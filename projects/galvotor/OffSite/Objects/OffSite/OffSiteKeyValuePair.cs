/*
 * Stores one string value under a string key as a persistent ORM entity, with Id as its only
 * primary key. It has no data contract attributes.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.OffSite.Objects.OffSite
{
	[Entity("OffSiteKeyValuePair", IsPersistent = true)]
	public class OffSiteKeyValuePair : IOfflineBaseClass
	{
		/// <summary>
		/// No GUID is seeded here as in the other entities, so Id stays null until a caller assigns
		/// it.
		/// </summary>
		private string _id;
		private string _value;
		public OffSiteKeyValuePair()
		{

		}



		[PrimaryKey(0)]
		[SystemField]
		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		[SystemField]
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
	}
}
