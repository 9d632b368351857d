/*
 * Supplies data by invoking the stored delegate. The untyped and the typed enumerable accessors
 * both return the delegate's result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace galvotor.OffSite.Objects.DbDataQuery
{
    public class GenericEnumerableDataQueryDefinition<T> : GenericDataQueryDefinition<T>, IGenericEnumerableDataQueryDefinition<T>
    {
        private Func<IEnumerable<T>> dataDelegate;

        public GenericEnumerableDataQueryDefinition(Func<IEnumerable<T>> dataDelegate)
        {
            this.dataDelegate = dataDelegate;
        }

        #region Public Members

        /// <summary>
        /// Each call invokes the delegate again, so a delegate that creates a new sequence gives
        /// fresh data every time. A null delegate throws only here, not at construction.
        /// </summary>
        public IEnumerable GetEnumerable()
        {
            return this.dataDelegate();
        }

        public IEnumerable<T> GetTypedEnumerable()
        {
            return this.dataDelegate();
        }
        #endregion
    }
}
