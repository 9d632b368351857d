using System;
using System.Collections.Generic;

namespace galvotor.OfflineAccount.Objects
{
    /// <summary>
    /// Stores information about the files included in a build. 
    /// </summary>
    public class BuildFile
    {
        /// <summary>
        /// Id of the file. Must be unique as is used in ForeignKey.
        /// </summary>
        private Guid _Id;
        /// <summary>
        /// Id of the file. Must be unique as is used in ForeignKey.
        /// </summary>		
        public Guid Id
        {
            // Guid.Empty until assigned. Because the Id serves as a foreign key, files left unset
            // would all share the same key.
            get { return _Id; } 
            set { _Id = value; }
        }
       

	    /// <summary>
	    /// Original name of the file.
	    /// </summary>
	    private string _FileName;
	    /// <summary>
	    /// Original name of the file.
	    /// </summary>		
	    public string FileName
	    {
	        get { return _FileName; } 
            set { _FileName = value; }
	    }


        /// <summary>
        /// The Number of the last change of the file, from Team Server.
        /// </summary>
        private long _ChangeSet;
        /// <summary>
        /// The Number of the last change of the file, from Team Server.
        /// </summary>		
        public long ChangeSet
        {
            // Defaults to 0 until assigned. It is the file's own last change, as distinct from
            // SolutionChangeSet.
            get { return _ChangeSet; } 
            set { _ChangeSet = value; }
        }


        /// <summary>
        /// The latest changeset in Team Server work folder.
        /// </summary>
        private long _SolutionChangeSet;
        /// <summary>
        /// The latest changeset in Team Server work folder.
        /// </summary>		
        public long SolutionChangeSet
        {
            // Defaults to 0 until assigned. It records the whole work folder's latest changeset,
            // not this file's.
            get { return _SolutionChangeSet; } 
            set { _SolutionChangeSet = value; }
        }


        /// <summary>
        /// The Hash value of the file, for comparison.
        /// </summary>
        private string _Hash;
        /// <summary>
        /// The Hash value of the file, for comparison.
        /// </summary>		
        public string Hash
        {
            // Stored as text. Two hashes only compare meaningfully if both were produced the same
            // way.
            get { return _Hash; }
            set { _Hash = value; }
        }


        /// <summary>
        /// All the file records that this file belongs to.
        /// </summary>
        private List<BuildProductFile> _BuildProductFiles;
        /// <summary>
        /// All the file records that this file belongs to.
        /// </summary>
        public List<BuildProductFile> BuildProductFiles
        {
            // Null until assigned. One BuildFile can be referenced by several BuildProductFile
            // records, one per placement.
            get { return _BuildProductFiles; }
            set { _BuildProductFiles = value; }
        }

    }
}
