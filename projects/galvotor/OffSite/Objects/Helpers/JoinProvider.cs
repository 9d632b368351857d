/*
 * Stages a set of string keys in the TempOffSiteJoin table so that queries can join against them.
 * A constructor call generates a GUID string as TempName and inserts one row per distinct key
 * under that name. GetQueryable and GetEnumerable return the rows whose TempName matches this
 * instance, and AddKeys adds more rows under the same name. Dispose deletes every row with that
 * name, so the instance should be disposed when the join is no longer needed. Rows staged by other
 * instances stay separate because their names differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using galvotor.Storage;
using galvotor.OffSite.Objects.OffSite;
using galvotor.Storage.Sqlite;
using System.Linq.Expressions;

namespace galvotor.OffSite.Objects.Helpers
{
    public class JoinProvider : IDisposable
    {
        IStorage database;
        public string TempName;
        /// <summary>
        /// Duplicates are removed before inserting. For example, keys A, B, A give two rows, (A, T)
        /// and (B, T), where T is this TempName. Null keys insert an empty list.
        /// </summary>
        public JoinProvider(IEnumerable<string> keys, IStorage database)
        {
            var tempID = Guid.NewGuid();
            this.TempName = tempID.ToString();

            this.database = database;
            var listToInsert = new List<TempOffSiteJoin>();
            if (keys != null)
            {
                foreach (var item in keys.Distinct())
                {
                    listToInsert.Add(new TempOffSiteJoin() { JoinKey = item, TempName = this.TempName });
                }
            }
            database.Session().InsertEntities(listToInsert);
        }
        public void Dispose()
        {
            // Single quotes in TempName are doubled so the value fits inside a SQL string literal.
            // A null name becomes an empty string.
            database.ExecuteNonQuery("DELETE FROM TempOffSiteJoin WHERE TempName = '" + (TempName ?? string.Empty).Replace("'", "''") + "'");
        }
        public IQueryable<TempOffSiteJoin> GetQueryable()
        {
            // The session is opened with mapping and entity-policy objects built from the
            // storage's ORM type info container.
            var session = database.Session(new OrmTypeInfoMapping(database.OrmTypeInfoContainer), new OrmTypeEntityPolicy(database.OrmTypeInfoContainer));
            var query = session.GetEntities<TempOffSiteJoin>();

            var entry = Expression.Parameter(typeof(TempOffSiteJoin), "entry");

            // Compares the entity's TempName getter, found by reflection through its accessor
            // name, with this instance's public TempName field. The expression refers to the field
            // on this object instead of a literal string.
            var equality = Expression.Equal(
                                                Expression.Property(entry, typeof(TempOffSiteJoin).GetMethod("get_TempName", new Type[] { }))
                                                , Expression.Field(Expression.Constant(this), typeof(JoinProvider).GetField("TempName"))
                                            );
            var lambda = Expression.Lambda<Func<TempOffSiteJoin, bool>>(equality, entry);

            // Builds a call to Queryable.Where for the element type and lets the session's query
            // provider turn it into a new query.
            var whereCall = Expression.Call(typeof(Queryable), "Where", new Type[] { query.ElementType }, query.Expression, lambda);
            var newItems = query.Provider.CreateQuery<TempOffSiteJoin>(whereCall);


            return newItems;
        }
        /// <summary>
        /// Builds the same TempName filter as GetQueryable but exposes the result only as
        /// IEnumerable.
        /// </summary>
        public IEnumerable<TempOffSiteJoin> GetEnumerable()
        {
            var session = database.Session(new OrmTypeInfoMapping(database.OrmTypeInfoContainer), new OrmTypeEntityPolicy(database.OrmTypeInfoContainer));
            var query = session.GetEntities<TempOffSiteJoin>();

            var entry = Expression.Parameter(typeof(TempOffSiteJoin), "entry");

            var equality = Expression.Equal(
                                                Expression.Property(entry, typeof(TempOffSiteJoin).GetMethod("get_TempName", new Type[] { }))
                                                , Expression.Field(Expression.Constant(this), typeof(JoinProvider).GetField("TempName"))
                                            );
            var lambda = Expression.Lambda<Func<TempOffSiteJoin, bool>>(equality, entry);

            var whereCall = Expression.Call(typeof(Queryable), "Where", new Type[] { query.ElementType }, query.Expression, lambda);
            var newItems = query.Provider.CreateQuery<TempOffSiteJoin>(whereCall);


            return newItems;
        }
        public void AddKeys(IEnumerable<string> keys)
        {
            var listToInsert = new List<TempOffSiteJoin>();
            // Keys are removed only within this call. A key already staged by the constructor or
            // by an earlier call is inserted again as another row. Unlike the constructor, a null
            // sequence throws from Distinct.
            foreach (var item in keys.Distinct())
            {
                listToInsert.Add(new TempOffSiteJoin() { JoinKey = item, TempName = this.TempName });
            }
            database.Session().InsertEntities(listToInsert);
        }
    }
}
