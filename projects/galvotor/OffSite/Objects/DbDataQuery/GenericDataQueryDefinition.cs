/*
 * Base definition for data that comes from code instead of a query. The data type is fixed by the
 * generic argument, and the class only carries the AddToEntities and IsPersisted flags.
 */
using System;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    public class GenericDataQueryDefinition<T> : IQueryDefinition
    {
        #region Constructors
 

        public GenericDataQueryDefinition()
        {

        }

        #endregion

        #region Public Members

        public Type DataType
        {
            get
            {
                return typeof(T);
            }
            set
            {
                // The type is fixed by T, so any attempt to set it throws NotSupportedException.
                throw new NotSupportedException();
            }
        }

        #endregion

        #region Private Declarations

        private bool addToEntities;
        private bool isPersisted;

        #endregion

        public bool AddToEntities
        {
            get { return this.addToEntities; }
            set { this.addToEntities = value; }
        }

        public bool IsPersisted
        {
            get { return this.isPersisted; }
            set { this.isPersisted = value; }
        }
    }
}
