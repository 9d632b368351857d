using galvotor.Library.Generics;
using galvotor.Storage.Ef.ORMappings;
using galvotor.Storage.Sqlite.SelfContained.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    /// <summary>
    /// Typed manager for one object type T; its base holds the shared database, child relation sets
    /// and the object currently pending save.
    /// </summary>
    public class RelationSetManager<T> : RelationSetManager, IRelationSetManager<T>
    {
      
        public RelationSetManager(SelfContainedDataBase selfContainedDataBase) :
            base(selfContainedDataBase)
        {

        }
        /// <summary>
        /// Pushes a new instance for every item and saves after each one
        /// </summary>
        public void Insert(IEnumerable<T> source, string parentId, string propertyNameForParentReference)
        {
            foreach (T item in source)
            {
                // Each item gets its own new id and is saved before the next, so a later item
                // never shares an unsaved pending object with an earlier one.
                Insert(item, parentId, propertyNameForParentReference);
                //One by one to avoid to big save changes and because probalbly one type needs to be saved before the next
                Save();
            }
        }

        private RelationSetManager GetRelationSetManager(DBRelation relation)
        {
            RelationSetManager relationSetManager;
            // Child managers are cached per parent property name, so every item of a collection
            // reuses one child manager and its relation id.
            if (!RelationSets.TryGetValue(relation.ParentPropertyName, out relationSetManager))
            {
                // The generic type is built at run time because the child type is only known from
                // the relation metadata.
                relationSetManager = (RelationSetManager)Activator.CreateInstance(typeof(RelationSetManager<>).MakeGenericType(relation.OriginalType), new object[] { SelfContainedDataBase });
                // Marked as already registered so the child does not add itself to this parent's
                // RelationSets a second time.
                relationSetManager.AddedToParentSet = true;
                relationSetManager.Id = relation.GalvotorId;
                RelationSets.Add(relation.ParentPropertyName, relationSetManager);
            }
            return relationSetManager;
        }

        /// <summary>
        /// Only when parent is not a set.
        /// Pushes a new instance and does all relations first. So usually inserts all from beginning
        /// Asumes it has been initilized only after tthat the relations get inserted
        /// Id prop has to be maintained outside
        /// </summary>
        /// <returns>The id used for the insert</returns>
        public string Insert(T source, string parentId, string propertyNameForParentReference)
        {
            // Stays null when nothing was stored: null source or no table found for T.
            string result = null;

            if (source == null)
            {
                return result;
            }

            //Self healing
            if (!SelfContainedDataBase.IsInitialized)
            {
                SelfContainedDataBase.Init();
            }

            DBTable relatedTable;//will be filles for child setmanagers
            // A pending object from an earlier call is flushed first, because CurrentObject is
            // about to be replaced.
            if (CurrentObject != null)//Save not executed
            {
                Save();
            }

            //One to One and references
            DBRelation relationForProperty = SelfContainedDataBase.CurrentRelations.Where(r => r.GalvotorId == Id).FirstOrDefault();
            // A manager whose Id matches a relation takes its table from that relation; otherwise
            // the table is looked up by T.
            if (relationForProperty != null)
            {
                relatedTable = relationForProperty.DBRelatedTable;

            }
            else
            {
                //resolve from the Id
                relatedTable = SelfContainedDataBase.CurrentTables.Where(t => t.OriginalType == typeof(T)).FirstOrDefault();
            }

            if (relatedTable != null)
            {
                // The mapper is generic over source and target types, so Map is bound by
                // reflection to the actual type and the table's generated type.
                Type actualType = SelfContainedDataBase.InternalOrmTypeInfoContainer.GetActualType(typeof(T));
                BaseClass toStore = (BaseClass)typeof(InsertMapper2).GetMethod("Map").MakeGenericMethod(actualType, relatedTable.NewType).Invoke(new InsertMapper2(SelfContainedDataBase.InsertMapper), new object[] { source });

                //Mark for parent relation resolution
                string id = Guid.NewGuid().ToString();
                // The fresh id is set before children are inserted, since they receive it as their
                // parent id.
                toStore.GalvotorId = id;

                CurrentObject = toStore;

                //Set parent reference
                if (propertyNameForParentReference != null)
                {
                    // Relies on relationForProperty being found whenever a parent reference name
                    // is passed.
                    SetPropertyValue(relationForProperty.ParentPropertyName + SelfContainedDataBase.CodeExtension, parentId);
                }

                result = id;

                // Only relations this table owns are inserted recursively; other relations are
                // left alone.
                foreach (DBRelation relation in relatedTable.DBRelations.Where(r => r.DBTableId == relatedTable.GalvotorId && r.OwnsRelationShip))
                {
                    if (relation.IsOneToOne)
                    {
                        object toSave = actualType.GetProperty(relation.ParentPropertyName).GetValue(source);
                        if (toSave != null)
                        {
                            //Fill Child with parent data and save object with the id of the set. When operation is finished the set has the parent id
                            RelationSetManager rsm = this.GetRelationSetManager(relation);

                            //Recursive
                            string relationId = (string)rsm.GetInsertMethodInfo().Invoke(rsm, new object[] { toSave, id, relation.ParentPropertyName });
                            // The child's id is written into the parent's code column only when
                            // the child was actually stored.
                            if (relationId != null)
                            {
                                relatedTable.NewType.GetProperty(relation.ParentPropertyName + SelfContainedDataBase.CodeExtension).SetValue(toStore, relationId);
                            }
                        }
                    }
                    else
                    {
                        PropertyInfo propertyInrelation = actualType.GetProperty(relation.ParentPropertyName);

                        RelationSetManager rsm = this.GetRelationSetManager(relation);

                        MethodInfo childSetInsert = rsm.GetInsertForSetMethodInfo();

                        System.Collections.IEnumerable toSave = (System.Collections.IEnumerable)propertyInrelation.GetValue(source);
                        // A null collection is skipped; an empty one inserts nothing.
                        if (toSave != null)
                        {
                            //Recursive
                            childSetInsert.Invoke(rsm, new object[] { toSave, id, relation.ParentPropertyName });
                        }

                    }

                }

                if (ParentRelationSetManager != null)
                {
                    if (!AddedToParentSet)//Just added once, somehow still called the second time. Just to make sure
                    {
                        // Dictionary.Add throws on a duplicate key, which the AddedToParentSet
                        // flag prevents.
                        ParentRelationSetManager.RelationSets.Add(relationForProperty.ParentPropertyName, this);
                        AddedToParentSet = true;
                    }
                    // One-to-one: the parent points to this row. Collection: this row points to
                    // the parent's pending object, or null when there is none.
                    if (relationForProperty.IsOneToOne)
                    {
                        ParentRelationSetManager.SetPropertyValue(relationForProperty.ParentPropertyName + SelfContainedDataBase.CodeExtension, id);
                    }
                    else
                    {
                        //Parent is a set
                        SetPropertyValue(relationForProperty.ParentPropertyName + SelfContainedDataBase.CodeExtension, ParentRelationSetManager.CurrentObject?.GalvotorId);
                    }
                }



            }
            return result;
        }

    }
}
