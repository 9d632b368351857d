/*
 * Declares the contract for relation set managers: shared state such as the owning
 * SelfContainedDataBase, the current BaseClass object and nested RelationSetManager instances
 * keyed by string. The generic form adds typed Insert overloads that attach items to a parent by
 * its id and a property name.
 */
using galvotor.Storage.Sqlite.SelfContained.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using galvotor.Library.Generics;
using galvotor.Storage.Ef;
using galvotor.Storage.Sqlite.SelfContained;
using galvotor.Library.Orm.TypeInfo;
using System.Collections;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    public interface IRelationSetManager
    {
        System.Collections.Generic.Dictionary<string, RelationSetManager> RelationSets { get; set; }

        bool IsMain { get; set; }

        Type OriginalType { get; set; }

        string DBRelationSetId { get; set; }

        string DBRelationSetRelationId { get; set; }

        SelfContainedDataBase SelfContainedDataBase { get; set; }

        BaseClass CurrentObject { get; set; }

        void SetPropertyValue(string propertyname, string value);

        bool AddedToParentSet
        {
            get; set;
        }
    }

    public interface IRelationSetManager<T> : IRelationSetManager
    {
        void Insert(IEnumerable<T> source, string parentId, string propertyNameForParentReference);
        /// <summary>
        /// The single-item overload returns a string, while the collection overload returns
        /// nothing.
        /// </summary>
        string Insert(T source, string parentId, string propertyNameForParentReference);
    }
}
