/*
 * Presents a converted copy of a source collection as an editable list, building that copy only on
 * first use. Load picks one source in a fixed order: SourceList, then SourceEnumerable, then
 * SourceQueryable. It converts each item and stores the results in a private List. Every list
 * member calls CheckLoaded before delegating to that List, so any access, even Count or Clear,
 * converts the whole source. Once loaded, edits change only the converted copy and never the
 * source.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using IQToolkit;

namespace galvotor.Storage.Sqlite.Support
{
    public class DeferredConversionList<TDestination, TSource> : IDeferredList<TDestination>, IDeferLoadable
    {
        private IEnumerable<TSource> sourceEnumerable;
        private IQueryable<TSource> sourceQueryable;
        private IList<TSource> sourceList;
        /// <summary>
        /// Stays null until Load runs; IsLoaded and CheckLoaded rely on that null to decide whether
        /// conversion is still pending.
        /// </summary>
        private List<TDestination> items;
        private Func<TSource, TDestination> conversionFunc;
        private Expression<Func<TSource, TDestination>> conversionExpression;

        /// <summary>
        /// With this constructor, a source and a conversion must be set through the properties
        /// before first access, otherwise the first member call reaches the exception in Load.
        /// </summary>
        public DeferredConversionList()
        {
        }

        /// <summary>
        /// The enumerable branch of Load applies ConversionFunc directly and does not use
        /// ConversionExpression.
        /// </summary>
        public DeferredConversionList(IEnumerable<TSource> source, Func<TSource, TDestination> conversionFunc)
        {
            this.SourceEnumerable = source;
            this.ConversionFunc = conversionFunc;
        }

        /// <summary>
        /// The queryable branch of Load applies the expression through the queryable's own Select,
        /// and runs that query during Load.
        /// </summary>
        public DeferredConversionList(IQueryable<TSource> source, Expression<Func<TSource, TDestination>> conversionExpression)
        {
            this.SourceQueryable = source;
            this.ConversionExpression = conversionExpression;
        }

        public DeferredConversionList(IList<TSource> source, Expression<Func<TSource, TDestination>> conversionExpression)
        {
            this.SourceList = source;
            this.ConversionExpression = conversionExpression;
        }

        public IEnumerable<TSource> SourceEnumerable
        {
            get { return this.sourceEnumerable; }
            set { this.sourceEnumerable = value; }
        }

        public IQueryable<TSource> SourceQueryable
        {
            get { return this.sourceQueryable; }
            set { this.sourceQueryable = value; }
        }

        public IList<TSource> SourceList
        {
            get { return this.sourceList; }
            set { this.sourceList = value; }
        }

        public Func<TSource, TDestination> ConversionFunc
        {
            get { return this.conversionFunc; }
            set { this.conversionFunc = value; }
        }

        public Expression<Func<TSource, TDestination>> ConversionExpression
        {
            get { return this.conversionExpression; }
            set { this.conversionExpression = value; }
        }

        /// <summary>
        /// Public and repeatable: calling it again rebuilds items from the source and drops any
        /// edits made to the earlier copy. Example: a SourceList of 3 items with only
        /// ConversionFunc set gets the wrapping lambda p =&gt; func(p) built, and items ends with 3
        /// converted values.
        /// </summary>
        public virtual void Load()
        {
            if (this.SourceList != null)
            {
                // An expression set beforehand takes priority over the function. The lambda built
                // here invokes the delegate itself with the item as its only argument.
                if (this.ConversionExpression == null && this.ConversionFunc != null)
                {
                    // The generated lambda is stored in ConversionExpression, so later loads reuse
                    // it. Changing ConversionFunc afterwards does not alter list or queryable
                    // loads unless ConversionExpression is reset to null.
                    var p = Expression.Parameter(typeof(TSource));
                    var call = Expression.Invoke(Expression.Constant(this.ConversionFunc), p);
                    this.ConversionExpression = Expression.Lambda<Func<TSource, TDestination>>(call, p);
                }

                // AsQueryable over an in-memory list runs the expression through LINQ's enumerable
                // provider. Wrapping the result in a new List forces every item to be converted
                // now rather than on enumeration.
                this.items = new List<TDestination>(this.SourceList.AsQueryable().Select(this.ConversionExpression));
            }
            else if (this.SourceEnumerable != null)
            {
                // The converted sequence is materialized at once, so later changes to the source
                // enumerable do not show in this list.
                this.items = new List<TDestination>(this.SourceEnumerable.Select(this.ConversionFunc));
            }
            else if (this.SourceQueryable != null)
            {
                // Same wrapping as the list branch, since Queryable.Select needs an expression
                // tree rather than a delegate.
                if (this.ConversionExpression == null && this.ConversionFunc != null)
                {
                    var p = Expression.Parameter(typeof(TSource));
                    var call = Expression.Invoke(Expression.Constant(this.ConversionFunc), p);
                    this.ConversionExpression = Expression.Lambda<Func<TSource, TDestination>>(call, p);
                }

                this.items = new List<TDestination>(this.SourceQueryable.Select(this.ConversionExpression));
            }
            else
            {
                // Reached only when all three source properties are null.
                throw new Exception("Unspecified source list");
            }
        }

        public bool IsLoaded
        {
            get { return this.items != null; }
        }

        /// <summary>
        /// Converts at most once per empty state; after a successful Load, items is non-null and
        /// further calls return immediately.
        /// </summary>
        private void CheckLoaded()
        {
            if (!this.IsLoaded)
            {
                this.Load();
            }
        }

        public int IndexOf(TDestination item)
        {
            this.CheckLoaded();
            return this.items.IndexOf(item);
        }

        public void Insert(int index, TDestination item)
        {
            this.CheckLoaded();
            this.items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            this.CheckLoaded();
            this.items.RemoveAt(index);
        }

        public TDestination this[int index]
        {
            get
            {
                this.CheckLoaded();
                return this.items[index];
            }
            set
            {
                this.CheckLoaded();
                this.items[index] = value;
            }
        }

        public void Add(TDestination item)
        {
            this.CheckLoaded();
            this.items.Add(item);
        }

        public void Clear()
        {
            this.CheckLoaded();
            this.items.Clear();
        }

        public bool Contains(TDestination item)
        {
            this.CheckLoaded();
            return this.items.Contains(item);
        }

        public void CopyTo(TDestination[] array, int arrayIndex)
        {
            this.CheckLoaded();
            this.items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { this.CheckLoaded(); return this.items.Count; }
        }

        /// <summary>
        /// False, so Add, Insert, Remove and Clear all change the loaded copy.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(TDestination item)
        {
            this.CheckLoaded();
            return this.items.Remove(item);
        }

        public IEnumerator<TDestination> GetEnumerator()
        {
            this.CheckLoaded();
            return this.items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Non-generic members go through List's IList implementation, which rejects values that
        /// are not of TDestination with an ArgumentException.
        /// </summary>
        public int Add(object value)
        {
            this.CheckLoaded();
            return ((System.Collections.IList)this.items).Add(value);
        }

        public bool Contains(object value)
        {
            this.CheckLoaded();
            return ((System.Collections.IList)this.items).Contains(value);
        }

        public int IndexOf(object value)
        {
            this.CheckLoaded();
            return ((System.Collections.IList)this.items).IndexOf(value);
        }

        public void Insert(int index, object value)
        {
            this.CheckLoaded();
            ((System.Collections.IList)this.items).Insert(index, value);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            this.CheckLoaded();
            ((System.Collections.IList)this.items).Remove(value);
        }

        /// <summary>
        /// Same loaded storage as the generic indexer, so both indexers see identical items.
        /// </summary>
        object System.Collections.IList.this[int t]
        {
            get
            {
                this.CheckLoaded();
                return ((System.Collections.IList)this.items)[t];
            }
            set
            {
                this.CheckLoaded();
                ((System.Collections.IList)this.items)[t] = value;
            }
        }

        /// <summary>
        /// Copies into an untyped array through ICollection, so the array's element type must
        /// accept TDestination.
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            this.CheckLoaded();
            ((System.Collections.ICollection)this.items).CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return null; }
        }
    }
}
