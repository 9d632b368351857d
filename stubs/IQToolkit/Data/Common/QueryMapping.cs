// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IQToolkit.Data.Common
{
    /// <summary>
    /// An entity type bound to a table.
    /// </summary>
    public abstract class MappingEntity
    {
        public abstract string TableId { get; }
        /// <summary>The type the table hands out.</summary>
        public abstract Type ElementType { get; }
        /// <summary>The type that is materialized from a row.</summary>
        public abstract Type EntityType { get; }
    }

    /// <summary>
    /// Says how entity types and their members lie in the database: the table of a type, which
    /// members are columns and keys, and how associations join.
    /// </summary>
    public abstract class QueryMapping
    {
        public virtual string GetTableId(Type type)
        {
            return type.Name;
        }

        public virtual MappingEntity GetEntity(Type type)
        {
            return GetEntity(type, GetTableId(type));
        }

        public abstract MappingEntity GetEntity(Type elementType, string tableId);
        public abstract string GetTableName(MappingEntity entity);
        public abstract IEnumerable<MemberInfo> GetMappedMembers(MappingEntity entity);
        public abstract bool IsMapped(MappingEntity entity, MemberInfo member);
        public abstract bool IsColumn(MappingEntity entity, MemberInfo member);
        public abstract bool IsPrimaryKey(MappingEntity entity, MemberInfo member);
        public abstract bool IsAssociationRelationship(MappingEntity entity, MemberInfo member);
        public abstract bool IsRelationshipSource(MappingEntity entity, MemberInfo member);
        public abstract bool IsRelationshipTarget(MappingEntity entity, MemberInfo member);
        public abstract MappingEntity GetRelatedEntity(MappingEntity entity, MemberInfo member);
        /// <summary>The members of the entity that hold the association's key.</summary>
        public abstract IEnumerable<MemberInfo> GetAssociationKeyMembers(MappingEntity entity, MemberInfo member);
        /// <summary>The members of the related entity that the key is matched against.</summary>
        public abstract IEnumerable<MemberInfo> GetAssociationRelatedKeyMembers(MappingEntity entity, MemberInfo member);
        public abstract QueryMapper CreateMapper(QueryTranslator translator);

        public virtual IEnumerable<MemberInfo> GetPrimaryKeyMembers(MappingEntity entity)
        {
            return GetMappedMembers(entity).Where(m => IsPrimaryKey(entity, m));
        }
    }

    /// <summary>
    /// A mapping by convention: every public field and property is mapped, scalar ones are
    /// columns, the table is named by TableId or else by the type, and there are no keys and no
    /// associations. Subclasses (OrmTypeInfoMapping) override what they know better.
    /// </summary>
    public class BasicMapping : QueryMapping
    {
        public class BasicMappingEntity : MappingEntity
        {
            private readonly string tableId;
            private readonly Type type;

            public BasicMappingEntity(Type type, string tableId)
            {
                this.type = type;
                this.tableId = tableId;
            }

            public override string TableId => tableId;
            public override Type ElementType => type;
            public override Type EntityType => type;
        }

        public override MappingEntity GetEntity(Type elementType, string tableId)
        {
            return new BasicMappingEntity(elementType, tableId ?? GetTableId(elementType));
        }

        public override string GetTableName(MappingEntity entity)
        {
            return string.IsNullOrEmpty(entity.TableId) ? entity.EntityType.Name : entity.TableId;
        }

        /// <summary>
        /// Public instance properties with a getter and public fields; a member hidden with
        /// "new" by a derived type is left out.
        /// </summary>
        public override IEnumerable<MemberInfo> GetMappedMembers(MappingEntity entity)
        {
            Type type = entity.EntityType;
            var members = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).Cast<MemberInfo>()
                .Concat(type.GetFields(BindingFlags.Public | BindingFlags.Instance));
            return members.GroupBy(m => m.Name)
                .Select(g => g.OrderByDescending(m => Depth(m.DeclaringType)).First())
                .Where(m => IsMapped(entity, m))
                .ToList();
        }

        private static int Depth(Type type)
        {
            int depth = 0;
            for (Type t = type; t != null; t = t.BaseType)
                depth++;
            return depth;
        }

        public override bool IsMapped(MappingEntity entity, MemberInfo member)
        {
            return true;
        }

        public override bool IsColumn(MappingEntity entity, MemberInfo member)
        {
            return IsMapped(entity, member) && FieldReader.IsScalar(TypeHelper.GetMemberType(member));
        }

        public override bool IsPrimaryKey(MappingEntity entity, MemberInfo member)
        {
            return false;
        }

        public override bool IsAssociationRelationship(MappingEntity entity, MemberInfo member)
        {
            return false;
        }

        public override bool IsRelationshipSource(MappingEntity entity, MemberInfo member)
        {
            return false;
        }

        public override bool IsRelationshipTarget(MappingEntity entity, MemberInfo member)
        {
            return false;
        }

        public override MappingEntity GetRelatedEntity(MappingEntity entity, MemberInfo member)
        {
            return GetEntity(TypeHelper.GetElementType(TypeHelper.GetMemberType(member)));
        }

        public override IEnumerable<MemberInfo> GetAssociationKeyMembers(MappingEntity entity, MemberInfo member)
        {
            return new MemberInfo[0];
        }

        public override IEnumerable<MemberInfo> GetAssociationRelatedKeyMembers(MappingEntity entity, MemberInfo member)
        {
            return new MemberInfo[0];
        }

        public override QueryMapper CreateMapper(QueryTranslator translator)
        {
            return new BasicMapper(this, translator);
        }
    }
}
