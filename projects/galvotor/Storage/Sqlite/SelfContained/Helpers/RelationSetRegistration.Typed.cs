/*
 * Gives the registration a typed form. It replaces the untyped manager that the base constructor
 * wraps with a RelationSetManager<T>, then forwards inserts, saves and the overridden properties
 * to that manager. The base constructor runs first, so the untyped manager lives only until this
 * constructor's body runs. After that, the base class's own forwarding through GetWrappedManager
 * and these overrides reach the same object.
 */
using galvotor.Storage.Ef.ORMappings;
using System;
using System.Collections.Generic;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    /// <summary>
    /// Saves all registrations
    /// Manages multiple sources of one type
    /// </summary>
    public class RelationSetRegistration<T> : RelationSetRegistration, IRelationSetManager<T> where T : class
    {
        private RelationSetManager<T> relationSetManager;

        public RelationSetRegistration(SelfContainedDataBase selfContainedDataBase) : base(selfContainedDataBase)
        {
            relationSetManager = new RelationSetManager<T>(selfContainedDataBase);
            // Must follow the creation above. It swaps out the untyped manager set by the base
            // constructor, so CurrentObject, RelationSets and the other non-overridden members
            // share state with the typed inserts.
            SetWrappedManager(relationSetManager);
        }
        /// <summary>
        /// Each item is inserted and then saved on its own, so when a later item fails, the earlier
        /// ones have already gone through Save.
        /// </summary>
        public void Insert(System.Collections.Generic.IEnumerable<T> source, string parentId, string propertyNameForParentReference)
        {
            relationSetManager.Insert(source, parentId, propertyNameForParentReference);
        }

        /// <summary>
        /// Returns the new GUID given to the stored object, or null when source is null or no table
        /// matches T.
        /// </summary>
        public string Insert(T source, string parentId, string propertyNameForParentReference)
        {
            return relationSetManager.Insert(source, parentId, propertyNameForParentReference);
        }

        public override bool IsMain
        {
            get
            {
                return relationSetManager.IsMain;
            }

            set
            {
                relationSetManager.IsMain = value;
            }
        }

        public override Type OriginalType
        {
            get
            {
                return relationSetManager.OriginalType;
            }

            set
            {
                relationSetManager.OriginalType = value;
            }
        }

        public override string DBRelationSetId
        {
            get
            {
                return relationSetManager.DBRelationSetId;
            }

            set
            {
                relationSetManager.DBRelationSetId = value;
            }
        }

        public override string DBRelationSetRelationId
        {
            get
            {
                return relationSetManager.DBRelationSetRelationId;
            }

            set
            {
                relationSetManager.DBRelationSetRelationId = value;
            }
        }

        public override SelfContainedDataBase SelfContainedDataBase
        {
            get
            {
                return relationSetManager.SelfContainedDataBase;
            }

            set
            {
                relationSetManager.SelfContainedDataBase = value;
            }
        }

        public void Save()
        {
            relationSetManager.Save();
        }
    }
}
