/*
 * Stages string keys in the TempOffSiteJoin table under a per-instance GUID name and exposes them
 * for joins, through an IQToolkit-backed session. The constructor and AddKeys insert one row per
 * distinct key. GetQueryable and GetEnumerable filter the table by this instance's TempName, and
 * Dispose deletes those rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using IQToolkit;
using galvotor.Storage;
using galvotor.OffSite.Objects.OffSite;
using System.Linq.Expressions;

namespace galvotor.OffSite.Objects.Helpers
{
    public class JoinProviderIqToolkit : IDisposable
    {
        IStorage database;
        public string TempName;
        /// <summary>
        /// keys must not be null, because Distinct throws on a null sequence. For example, keys X,
        /// X, Y insert two rows under the new TempName.
        /// </summary>
        public JoinProviderIqToolkit(IEnumerable<string> keys, IStorage database)
        {
            var tempID = Guid.NewGuid();
            this.TempName = tempID.ToString();

            this.database = database;
            var listToInsert = new List<TempOffSiteJoin>();
            foreach (var item in keys.Distinct())
            {
                listToInsert.Add(new TempOffSiteJoin() { JoinKey = item, TempName = this.TempName });
            }
            database.Session().InsertEntities(listToInsert);
        }
        public void Dispose()
        {
            // Removes every row staged under this name. Single quotes are doubled to keep the
            // value inside the SQL literal.
            database.ExecuteNonQuery("DELETE FROM TempOffSiteJoin WHERE TempName = '" + (TempName ?? string.Empty).Replace("'", "''") + "'");
        }
        public IQueryable<TempOffSiteJoin> GetQueryable()
        {
            // Uses the storage's default session without the mapping and policy arguments, and
            // reads the table through GetTable.
            var session = database.Session();

            var query = session.GetTable<TempOffSiteJoin>();

            var entry = Expression.Parameter(typeof(TempOffSiteJoin), "entry");

            // The right-hand side reads this object's public TempName field. If the field is
            // reassigned, the filter refers to the new value.
            var equality = Expression.Equal(
                                                Expression.Property(entry, typeof(TempOffSiteJoin).GetMethod("get_TempName", new Type[] { }))
                                                , Expression.Field(Expression.Constant(this), typeof(JoinProviderIqToolkit).GetField("TempName"))
                                            );
            var lambda = Expression.Lambda<Func<TempOffSiteJoin, bool>>(equality, entry);

            // The typed lambda is passed directly to Queryable.Where, so no expression call has to
            // be built by hand.
            var newItems =  query.Where(lambda);


            return newItems;
        }
        /// <summary>
        /// Builds the same TempName filter as GetQueryable, returned as IEnumerable.
        /// </summary>
        public IEnumerable<TempOffSiteJoin> GetEnumerable()
        {
            var session = database.Session();

            var query = session.GetTable<TempOffSiteJoin>();

            var entry = Expression.Parameter(typeof(TempOffSiteJoin), "entry");

            var equality = Expression.Equal(
                                                Expression.Property(entry, typeof(TempOffSiteJoin).GetMethod("get_TempName", new Type[] { }))
                                                , Expression.Field(Expression.Constant(this), typeof(JoinProviderIqToolkit).GetField("TempName"))
                                            );
            var lambda = Expression.Lambda<Func<TempOffSiteJoin, bool>>(equality, entry);

            var newItems = query.Where(lambda);


            return newItems;
        }
        public void AddKeys(IEnumerable<string> keys)
        {
            var listToInsert = new List<TempOffSiteJoin>();
            // Deduplication covers only the keys passed in this call. Keys that are already staged
            // get extra rows.
            foreach (var item in keys.Distinct())
            {
                listToInsert.Add(new TempOffSiteJoin() { JoinKey = item, TempName = this.TempName });
            }
            database.Session().InsertEntities(listToInsert);
        }
    }
}
