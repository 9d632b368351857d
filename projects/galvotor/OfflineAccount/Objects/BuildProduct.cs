using System;
using System.Collections.Generic;

namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// Product that consists of a number of files. This way we can create a product installation from
    /// this table plus the files in DatabaseBuildFile. 
    /// </summary>
    public class BuildProduct
    {
        /// <summary>
        /// Id of the data record. Needed for the ORM.
        /// </summary>
        private Guid _Id;
        /// <summary>
        /// Id of the data record. Needed for the ORM.
        /// </summary>		
        public Guid Id
        {
            // Distinct from ProductId. The same Product gets a separate BuildProduct record in
            // each build.
            get { return _Id; } 
            set { _Id = value; }
        }


        /// <summary>
        /// Id of the build this is part of.
        /// </summary>
        private Guid _BuildId;
        /// <summary>
        /// Id of the build this is part of.
        /// </summary>		
        public Guid BuildId
        {
            // BuildId and ProductId together tie one product to one build. Both are Guid.Empty
            // until assigned.
            get { return _BuildId; } 
            set { _BuildId = value; }
        }
       

	    /// <summary>
	    /// Id of the product this record contains.
	    /// </summary>
	    private Guid _ProductId;
	    /// <summary>
	    /// Id of the product this record contains.
	    /// </summary>		
	    public Guid ProductId
	    {
	        get { return _ProductId; } 
            set { _ProductId = value; }
	    }


        /// <summary>
        /// The file records that comprised this product.
        /// </summary>
        private List<BuildProductFile> _BuildProductFiles;
        /// <summary>
        /// The file records that comprised this product.
        /// </summary>
        public List<BuildProductFile> BuildProductFiles
        {
            // Null until assigned. Each entry's BuildProductId is expected to equal this record's
            // Id.
            get { return _BuildProductFiles; }
            set { _BuildProductFiles = value; }
        }

    }
}
