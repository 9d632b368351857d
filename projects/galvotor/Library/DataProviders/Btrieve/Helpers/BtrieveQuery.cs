using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.DataProviders.Btrieve.Objects;

namespace galvotor.Library.DataProviders.Btrieve.Helpers
{
    /// <summary>
    /// Describes which file to read, which fields to decode, and how many rows to take.
    /// </summary>
    public class BtrieveQuery
    {
        public BtrieveQuery()
        {
            // default constructor
            
        }
        string _from;
        /// <summary>
        /// The Btrieve File Name from which to create the DataProvider Table
        /// </summary>
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        /// List of Fields with Start, Size, Type, and Alias info to deserialize and create a 
        /// DataProvider-based AdoDataReader or galvoTor Table
        /// </summary>
        List<BtrieveQueryField> _queryFields;
        public List<BtrieveQueryField> QueryFields
        {
            get { return _queryFields; }
            set { _queryFields = value; }
        }

        /// <summary>
        /// Nothing shown here enforces this limit. It is only stored.
        /// </summary>
        long _maxRows;
        /// <summary>
        /// Includes the # of rows to pull out.
        /// </summary>
        public long MaxRows
        {
            get { return _maxRows; }
            set { _maxRows = value; }
        }
    }

}
