using System;
using System.Collections.Generic;

namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// Information about a build from an development enviroment.
    /// </summary>
    public class Build
    {
        /// <summary>
        /// Id of the build.
        /// </summary>
        private Guid _Id;
        /// <summary>
        /// Id of the build.
        /// </summary>		
        public Guid Id
        {
            // Guid.Empty until assigned. Nothing here generates a new identifier.
            get { return _Id; } 
            set { _Id = value; }
        }
       

	    /// <summary>
	    /// ChangeSet number of the build. Used to compare files, whether their are uptodate in relation to this build.
        /// If not uptodate you need to get a new build.
	    /// </summary>
	    private long _Version;
	    /// <summary>
	    /// ChangeSet number of the build. Used to compare files, whether their are uptodate in relation to this build.
        /// If not uptodate you need to get a new build.
	    /// </summary>		
	    public long Version
	    {
	        // Defaults to 0 until assigned. It is compared against the changeset numbers held on
	        // files.
	        get { return _Version; } 
            set { _Version = value; }
	    }
			


        /// <summary>
        /// The enum Buildtype, 0 = production 1 = test.
        /// </summary>
        private BuildTypeEnum _BuildType;
        /// <summary>
        /// The enum Buildtype, 0 = production 1 = test.
        /// </summary>		
        public BuildTypeEnum BuildType
        {
            // Production is the enum's zero value. A Build whose type is never set therefore reads
            // as Production, which matches the 0 = production note.
            get { return _BuildType; } 
            set { _BuildType = value; }
        }


        /// <summary>
        /// If Test build from Team build, contains name of Team Build.
        /// </summary>
        private string _Name;
        /// <summary>
        /// If Test build from Team build, contains name of Team Build.
        /// </summary>		
        public string Name 
        { 
            // Callers must allow for null, since only Team Build test builds are described as
            // carrying a name.
            get { return _Name; } 
            set { _Name = value; }
        }


        /// <summary>
        /// The products that are included in the build.
        /// </summary>
        private List<BuildProduct> _BuildProducts;
        /// <summary>
        /// The products that are included in the build.
        /// </summary>
        public List<BuildProduct> BuildProducts
        {
            // Null until assigned. The list is not created here, so it must be set before products
            // are added.
            get { return _BuildProducts; }
            set { _BuildProducts = value; }
        }


    }
}
