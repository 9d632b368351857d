using galvotor.Storage.Sqlite.SelfContained.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    /// <summary>
    /// Writes objects of one type into a self-contained database: holds the object being written
    /// (CurrentObject, saved by Save) and the managers of the types it owns (RelationSets, keyed by
    /// property name).
    /// </summary>
    public class RelationSetManager : IRelationSetManager
    {
        private Dictionary<string, RelationSetManager> relationSets;

        public RelationSetManager(SelfContainedDataBase selfContainedDataBase)
        {
            SelfContainedDataBase = selfContainedDataBase;
        }

        /// <summary>
        /// The id of the relation this manager writes (DBRelation.GalvotorId); a new Guid until
        /// set.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public Dictionary<string, RelationSetManager> RelationSets
        {
            get { return relationSets ?? (relationSets = new Dictionary<string, RelationSetManager>()); }
            set { relationSets = value; }
        }

        public bool IsMain { get; set; }

        public Type OriginalType { get; set; }

        /// <summary>
        /// The relation set written to (DBRelationSet.GalvotorId): a new Guid for the manager of a
        /// registration, the registration's for the managers registered to it.
        /// </summary>
        public string DBRelationSetId { get; set; } = Guid.NewGuid().ToString();

        public string DBRelationSetRelationId { get; set; }

        public SelfContainedDataBase SelfContainedDataBase { get; set; }

        public BaseClass CurrentObject { get; set; }

        public bool AddedToParentSet { get; set; }

        /// <summary>
        /// The column of a one-to-one registration that holds the parent's id.
        /// </summary>
        public string ParentIdField { get; set; }

        public IRelationSetManager ParentRelationSetManager { get; set; }

        /// <summary>
        /// Sets a text property of the object being written; a property its type does not have is
        /// left out.
        /// </summary>
        public void SetPropertyValue(string propertyname, string value)
        {
            PropertyInfo property = CurrentObject?.GetType().GetProperty(propertyname);
            if (property != null)
            {
                property.SetValue(CurrentObject, value);
            }
        }

        /// <summary>
        /// Inserts the object being written, then the pending objects of the owned managers.
        /// </summary>
        public void Save()
        {
            if (CurrentObject != null)
            {
                SelfContainedDataBase.Database.Session().InsertEntity(CurrentObject);
                CurrentObject = null;
            }

            foreach (RelationSetManager relationSetManager in RelationSets.Values)
            {
                relationSetManager.Save();
            }
        }

        /// <summary>
        /// Insert(T, string, string) of the typed manager.
        /// </summary>
        public MethodInfo GetInsertMethodInfo()
        {
            Type type = GetType().GetGenericArguments().First();
            return GetType().GetMethod("Insert", new[] { type, typeof(string), typeof(string) });
        }

        /// <summary>
        /// Insert(IEnumerable&lt;T&gt;, string, string) of the typed manager.
        /// </summary>
        public MethodInfo GetInsertForSetMethodInfo()
        {
            Type type = GetType().GetGenericArguments().First();
            return GetType().GetMethod("Insert", new[] { typeof(IEnumerable<>).MakeGenericType(type), typeof(string), typeof(string) });
        }
    }
}
