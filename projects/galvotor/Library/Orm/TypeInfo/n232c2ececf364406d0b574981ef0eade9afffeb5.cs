/*
 * Defines three field kinds and the IField contract covering kind, localized texts, field and ORM
 * type names, and tags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Orm.TypeInfo
{
    public enum FieldType
    {
        System,
        Mapped,
        Custom
    }

    public interface IField
    {
        FieldType FieldType { get; }
        ILocalizedString DisplayName { get; }
        ILocalizedString Description { get; }
        string FieldName { get; }

        string OrmTypeName { get; }

        /// <summary>
        /// Being a dictionary keyed by Type, it holds at most one object per tag type.
        /// </summary>
        Dictionary<Type, object> Tags { get; }
        bool HasTag(Type tagType);
    }
}
