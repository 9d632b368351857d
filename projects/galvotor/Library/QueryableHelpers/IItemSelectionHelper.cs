/*
 * Navigation helper contract: given a sequence, the current key and the name of the key field, it
 * returns an ItemSelection for the current, next or previous item. GetFirstKey and GetLastKey
 * exist only for IQueryable sources. The helper is disposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.QueryableHelpers
{
    public interface IItemSelectionHelper : IDisposable
    {
        /// <summary>
        /// keyFieldName is the member to read; currentIndex may be null.
        /// </summary>
        ItemSelection<U> GetCurrentKey<T, U>(IEnumerable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);

        ItemSelection<U> GetNextKey<T, U>(IEnumerable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);

        ItemSelection<U> GetPreviousKey<T, U>(IEnumerable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);

        /// <summary>
        /// Since IQueryable&lt;T&gt; extends IEnumerable&lt;T&gt;, a queryable argument binds to
        /// these overloads as the more specific match.
        /// </summary>
        ItemSelection<U> GetCurrentKey<T, U>(IQueryable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);

        ItemSelection<U> GetNextKey<T, U>(IQueryable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);

        ItemSelection<U> GetPreviousKey<T, U>(IQueryable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);

        ItemSelection<U> GetFirstKey<T, U>(IQueryable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);

        ItemSelection<U> GetLastKey<T, U>(IQueryable<T> source, U currentKey, string keyFieldName,
            long? currentIndex);
    }
}
