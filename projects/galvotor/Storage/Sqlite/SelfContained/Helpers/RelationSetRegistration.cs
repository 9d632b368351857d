/*
 * Holds the registrations of one relation set. It wraps a single manager, forwards the shared
 * properties to it, and records which property paths the set owns for each registered type and
 * name. RegisterTypeToSet creates a fresh RelationSetManager<T> on each call. That manager shares
 * this set's id and database, points to a parent manager, and is returned to the caller rather
 * than kept here. Entries in TypeBasedPropertyChains are shared by calls with the same type and
 * name, so later registrations add to them and can widen them.
 */
using galvotor.Library.Generics;
using galvotor.Storage.Ef.ORMappings;
using galvotor.Storage.Sqlite.SelfContained.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    /// <summary>
    /// Saves all registrations
    /// Manages multiple sources of one type
    /// </summary>
    public class RelationSetRegistration : IRelationSetManager
    {
        private IRelationSetManager wrappedManager;

        public RelationSetRegistration(SelfContainedDataBase selfContainedDataBase)
        {
           

            // Starts with an untyped manager; RelationSetRegistration<T> replaces it in its own
            // constructor.
            SetWrappedManager(new RelationSetManager(selfContainedDataBase));
        }


        /// <summary>
        /// Id is another name for DBRelationSetId; both read and write the same value on the
        /// wrapped manager.
        /// </summary>
        public string Id
        {
            get
            {
                return GetWrappedManager().DBRelationSetId;
            }
            set
            {
                GetWrappedManager().DBRelationSetId = value;
            }
        }

        internal IRelationSetManager GetWrappedManager()
        {
            return wrappedManager;
        }

        internal void SetWrappedManager(IRelationSetManager manager)
        {
            wrappedManager = manager;
        }

        List<RelationSetTypePropertyChains> typeBasedPropertyChains;
        /// <summary>
        /// Created empty on first read, so callers can add entries without a null check; assigning
        /// null makes the next read start a new list.
        /// </summary>
        public List<RelationSetTypePropertyChains> TypeBasedPropertyChains
        {
            get
            {
                if (typeBasedPropertyChains == null)
                {
                    typeBasedPropertyChains = new List<RelationSetTypePropertyChains>();
                }
                return typeBasedPropertyChains;
            }
            set
            {
                typeBasedPropertyChains = value;
            }
        }

        public virtual bool IsMain
        {
            get
            {
                return GetWrappedManager().IsMain;
            }

            set
            {
                GetWrappedManager().IsMain = value;
            }
        }

        public virtual Type OriginalType
        {
            get
            {
                return GetWrappedManager().OriginalType;
            }

            set
            {
                GetWrappedManager().OriginalType = value;
            }
        }

        public virtual string DBRelationSetId
        {
            get
            {
                return GetWrappedManager().DBRelationSetId;
            }

            set
            {
                GetWrappedManager().DBRelationSetId = value;
            }
        }

        public virtual string DBRelationSetRelationId
        {
            get
            {
                return GetWrappedManager().DBRelationSetRelationId;
            }

            set
            {
                GetWrappedManager().DBRelationSetRelationId = value;
            }
        }

        public virtual SelfContainedDataBase SelfContainedDataBase
        {
            get
            {
                return GetWrappedManager().SelfContainedDataBase;
            }

            set
            {
                GetWrappedManager().SelfContainedDataBase = value;
            }
        }

        public BaseClass CurrentObject
        {
            get
            {
                return GetWrappedManager().CurrentObject;
            }

            set
            {
                GetWrappedManager().CurrentObject = value;
            }
        }

        public Dictionary<string, RelationSetManager> RelationSets
        {
            get
            {
                return GetWrappedManager().RelationSets;
            }

            set
            {
                GetWrappedManager().RelationSets = value;
            }
        }

        public bool AddedToParentSet
        {
            get
            {
                return GetWrappedManager().AddedToParentSet;
            }
            set
            {
                GetWrappedManager().AddedToParentSet = value;
            }
        }

        public IRelationSetManager<T> RegisterTypeToSet<T>(string name, bool IsOneToOne, params Expression<Func<T, object>>[] propertiesToIncludeExpressions)
        {
            // Uses this registration as the parent, so the new manager's parent-side CurrentObject
            // and RelationSets are those of the wrapped manager.
            return RegisterTypeToSet<T>(name, IsOneToOne, this, propertiesToIncludeExpressions);
        }

        public IRelationSetManager<T> RegisterTypeToSet<T>(string name, bool IsOneToOne, IRelationSetManager parentRelationSetManager, params Expression<Func<T, object>>[] propertiesToIncludeExpressions)
        {
            RelationSetManager<T> manager = new RelationSetManager<T>(GetWrappedManager().SelfContainedDataBase);
            manager.ParentRelationSetManager = parentRelationSetManager;
            // The new manager joins this set by copying its id. It is not placed in the parent's
            // RelationSets here; Insert does that while AddedToParentSet is false.
            manager.DBRelationSetId = DBRelationSetId;
            manager.OriginalType = typeof(T);



            // Entries are keyed by type and name together, so one type registered under two names
            // gets two entries.
            RelationSetTypePropertyChains rstp = TypeBasedPropertyChains.Where(p => p.OriginalType == typeof(T) && p.Name == name).FirstOrDefault();


            if (rstp == null)
            {
                rstp = new RelationSetTypePropertyChains();
                // Only the first registration for a type and name stores its manager's Id;
                // managers from later calls for that pair are not recorded.
                rstp.Id = manager.Id;
                rstp.OriginalType = typeof(T);
                rstp.Name = name;
                TypeBasedPropertyChains.Add(rstp);
            }
            // IsOneToOne can only change from false to true. Registering with false and then true
            // leaves the entry one-to-one, and a later call with false keeps it so.
            if (!rstp.IsOneToOne & IsOneToOne)
            { rstp.IsOneToOne = IsOneToOne; }

            // Reads the merged flag, so a call passing false still sets ParentIdField when an
            // earlier call marked the entry one-to-one.
            if (rstp.IsOneToOne)
            {
                manager.ParentIdField = name + SelfContainedDataBase.CodeExtension;
            }

            if (propertiesToIncludeExpressions != null)
            {
                foreach (Expression<Func<T, object>> expression in propertiesToIncludeExpressions)
                {
                    // Each expression becomes one chain of property infos resolved from the
                    // registered type; repeating an expression appends a duplicate chain.
                    rstp.ListOfOwnedPropertyChain.Add(ReflectionHelper.GetPropertyInfosFromPath(rstp.OriginalType, ReflectionHelper.GetPropertyNameWithPath(expression)));
                }
            }
            return manager;
        }

        public void SetPropertyValue(string propertyname, string value)
        {
            GetWrappedManager().SetPropertyValue(propertyname, value);
        }
    }
}
