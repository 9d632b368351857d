/*
 * Holds a theme's name, content and three logo files (small, large and print) as a persistent
 * data-contract entity. Besides the parameterless constructor, a second constructor converts the
 * synchronization service's theme object into this type. It turns each nested logo file into an
 * OffSiteThemeFile the same way.
 */
using System;
using System.Xml.Serialization;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteTheme", IsPersistent = true)]
    public class OffSiteTheme : IOfflineBaseSynchronizedTable
    {
	    private string _Id = Guid.NewGuid().ToString();
	    private bool _IsDeleted;
        public OffSiteTheme()
        {

        }

        /// <summary>
        /// Copies a theme as the portal's synchronization service sends it, with the logo files it
        /// carries.
        /// </summary>
        public OffSiteTheme(Library.WcfClientManager.SynchronizationService.OffSiteTheme theme)
        {
            // Overwrites the GUID seeded by the field initializer, so the local record keeps the
            // service's identity.
            Id = theme.Id;
            Name = theme.Name;
            Content = theme.Content;
            SmallLogoFileId = theme.SmallLogoFileId;
            // Each logo id and logo object are copied separately, so a null file on the service
            // side stays null here even when its id is set, and the id may then point at a file
            // that is not loaded.
            SmallLogoFile = theme.SmallLogoFile == null ? null : new OffSiteThemeFile(theme.SmallLogoFile);
            LargeLogoFileId = theme.LargeLogoFileId;
            LargeLogoFile = theme.LargeLogoFile == null ? null : new OffSiteThemeFile(theme.LargeLogoFile);
            PrintLogoFileId = theme.PrintLogoFileId;
            PrintLogoFile = theme.PrintLogoFile == null ? null : new OffSiteThemeFile(theme.PrintLogoFile);
            IsDeleted = theme.IsDeleted;
            ServerTimeStamp = theme.ServerTimeStamp;
        }


        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
        public new string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [SystemField]
        [DataMember]
        public string Name { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset ServerTimeStamp
        {
            get;
            set;
        }








        [SystemField]
		[DataMember]
		[ForeignKey("SmallLogoFile")]
	    public string SmallLogoFileId { get; set; }

		/// <summary>
		/// Unlike the id, this navigation property has no SystemField attribute but is a
		/// DataMember, so serializing a theme embeds the whole file, including its bytes.
		/// </summary>
		[DataMember]
	    public virtual OffSiteThemeFile SmallLogoFile { get; set; }


		[DataMember]
		[SystemField]
		[ForeignKey("LargeLogoFile")]
		public string LargeLogoFileId { get; set; }

		[DataMember]
		public virtual OffSiteThemeFile LargeLogoFile { get; set; }


		[DataMember]
		[SystemField]
		[ForeignKey("PrintLogoFile")]
		public string PrintLogoFileId { get; set; }

		[DataMember]
		public virtual OffSiteThemeFile PrintLogoFile { get; set; }


        [SystemField]
		[DataMember]
        public string Content { get; set; }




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
	}
}
