using System;

namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// Stores information about the placement of the file (or the physical location of it in the file system). Each build
    /// new files, which may be the same but require different locations. 
    /// </summary>
    public class BuildProductFile
    {
        /// <summary>
        /// Id of the record. Needed for the ORM.
        /// </summary>
        private Guid _Id;
        /// <summary>
        /// Id of the record. Needed for the ORM.
        /// </summary>		
        public Guid Id
        {
            get { return _Id; } 
            set { _Id = value; }
        }


        /// <summary>
        /// Id of the product this record belongs to. 
        /// </summary>
        private Guid _BuildProductId;
        /// <summary>
        /// Id of the product this record belongs to. 
        /// </summary>		
        public Guid BuildProductId
        {
            // This is a join record. The same BuildFileId can appear under several
            // BuildProductIds, each with its own placement.
            get { return _BuildProductId; } 
            set { _BuildProductId = value; }
        }
       

	    /// <summary>
	    /// Id of the file
	    /// </summary>
	    private Guid _BuildFileId;
	    /// <summary>
	    /// Id of the file
        /// </summary>		
	    public Guid BuildFileId
	    {
	        get { return _BuildFileId; } 
            set { _BuildFileId = value; }
	    }


        /// <summary>
        /// The relative path from the installation folder (the client decides this latter).
        /// </summary>
        private string _RelativePath;
        /// <summary>
        /// The relative path from the installation folder (the client decides this latter).
        /// </summary>		
        public string RelativePath
        {
            // Relative to an installation folder the client chooses. The same BuildFile may have a
            // different RelativePath in each record.
            get { return _RelativePath; } 
            set { _RelativePath = value; }
        }

    }
}
