/*
 * Wraps a delegate that returns IEnumerable<T> in a container. The container builds a
 * GenericEnumerableDataQueryDefinition around it, and DataType and QueryDefinition are both read
 * from that definition.
 */
using System;
using System.Collections.Generic;
using System.Collections;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    public class GenericEnumerableDataQueryContainer<T> : IDataQueryContainer
    {
        private IGenericEnumerableDataQueryDefinition<T> queryDefinition;
        public GenericEnumerableDataQueryContainer(Func<IEnumerable<T>> dataDelegate)
        {
            GenericEnumerableDataQueryDefinition<T> definition = new GenericEnumerableDataQueryDefinition<T>(dataDelegate);
            // Set only here. Because the QueryDefinition setter throws, the definition cannot be
            // swapped.
            this.queryDefinition = definition;
        }

        public virtual IQueryDefinition QueryDefinition
        {
            get
            {
                return this.queryDefinition;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Plain settable identifiers. Nothing in this class reads them.
        /// </summary>
        public string ContainerOwnerId { get; set; }

        public string OuterId { get; set; }

        public Type DataType
        {
            get
            {
                return this.queryDefinition?.DataType;
            }
        }
    }
}
