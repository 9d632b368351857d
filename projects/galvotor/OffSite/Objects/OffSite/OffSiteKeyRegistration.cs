using System;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    /// <summary>
    /// Persisted key registration whose Key and Hash are stored side by side with up to three
    /// indexed lookup strings.
    /// </summary>
    [DataContract]
    [Entity("OffSiteKeyRegistration", IsPersistent = true)]
    public class OffSiteKeyRegistration : IOfflineBaseChangeableSynchronizedTable
    {
        /// <summary>
        /// False by default, so new registrations start as live records.
        /// </summary>
        private bool _IsDeleted;
        private string _Id = Guid.NewGuid().ToString();
        public OffSiteKeyRegistration()
        {

        }


		/// <summary>
		/// The Key text will be hashed and saved in the Hash property.
		/// </summary>
	    [SystemField]
		[DataMember]
	    public string Key { get; set; }



		/// <summary>
		/// The hash of the Key property.
		/// </summary>
		[DataMember]
		[SystemField]
		public string Hash { get; set; }


	    /// <summary>
	    /// Free text description of the registration type, stored as given.
	    /// </summary>
	    [SystemField]
		[DataMember]
		public string TypeDescription { get; set; }

		/// <summary>
		/// The Context for which the Key should be processed.  Could be ProductId or any non-hashed identification.
		/// </summary>
	    [SystemField]
		[DataMember]
		public string Context { get; set; }


		/// <summary>
		/// The ServerTimeStamp of the offline object on the Hub.
		/// </summary>
		[SystemField]
		[DataMember]
		public DateTimeOffset ServerTimeStamp { get; set; }


		/// <summary>
		/// The LocalTimeStamp of the offline object on the client.
		/// </summary>
		[SystemField]
		[DataMember]
		public DateTimeOffset LocalTimeStamp { get; set; }


		/// <summary>
		/// Soft delete flag, synchronized like the other fields rather than removing the row.
		/// </summary>
		[SystemField]
		[DataMember]
		public new bool IsDeleted
		{
			get
			{
				return _IsDeleted;
			}
			set
			{
				_IsDeleted = value;
			}
		}


		/// <summary>
		/// Three general string slots whose meaning is set by the code that fills them.
		/// </summary>
		[SystemField]
		[DataMember]
		public string IndexedField1 { get; set; }

		[SystemField]
		[DataMember]
		public string IndexedField2 { get; set; }

		[SystemField]
		[DataMember]
		public string IndexedField3 { get; set; }

		[SystemField]
		[DataMember]
		public string Content { get; set; }


	    /// <summary>
	    /// Primary key, set to a new GUID string on construction unless overwritten.
	    /// </summary>
	    [SystemField]
		[PrimaryKey(0)]
		[DataMember]
		public string Id
		{
			get
			{
				return _Id;
			}
			set
			{
				_Id = value;
			}
		}
	}
}
