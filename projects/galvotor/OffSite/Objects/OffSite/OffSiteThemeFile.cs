/*
 * Holds one theme file, with its name, MIME type, hash and raw bytes, as a persistent
 * data-contract entity. A second constructor copies every field from the synchronization service's
 * file object, and the theme constructor uses it for each logo.
 */
using System;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteThemeFile", IsPersistent = true)]
	public class OffSiteThemeFile : IOfflineBaseSynchronizedTable
	{
	    private string _Id = Guid.NewGuid().ToString();
	    private bool _IsDeleted;
		public OffSiteThemeFile()
		{

		}

		/// <summary>
		/// Copies a file as the portal's synchronization service sends it.
		/// </summary>
		public OffSiteThemeFile(Library.WcfClientManager.SynchronizationService.OffSiteThemeFile file)
		{
			Id = file.Id;
			FileName = file.FileName;
			MimeType = file.MimeType;
			Hash = file.Hash;
			// Assigns the service array's reference, so both objects share the same bytes rather
			// than a copy.
			Content = file.Content;
			IsDeleted = file.IsDeleted;
			ServerTimeStamp = file.ServerTimeStamp;
		}


		[DataMember]
		[PrimaryKey(0)]
		[SystemField]
		public new string Id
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


		[DataMember]
		[SystemField]
		public DateTimeOffset ServerTimeStamp
		{
			get;
			set;
		}



		[DataMember]
		[SystemField]
		public string FileName { get; set; }

		[DataMember]
		[SystemField]
		public string MimeType { get; set; }


		/// <summary>
		/// Set only from outside; nothing here computes it from Content or checks it against
		/// Content.
		/// </summary>
		[DataMember]
		[SystemField]
		public string Hash { get; set; }


		[DataMember]
		[SystemField]
		public byte[] Content { get; set; }


		[DataMember]
		[SystemField]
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
		



	}
}
