/*
 * Builds entity expressions for the query translator from an OrmTypeInfoMapping.
 * GetEntityExpression walks the entity's mapped members, skips association relationships, and
 * pairs each remaining member with the expression the base mapper produces for it against the
 * given root. GetQueryExpression passes straight through to BasicMapper.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using galvotor.Library.Generics;
using IQToolkit;
using IQToolkit.Data;
using IQToolkit.Data.Common;
using Sqlite = IQToolkit.Data.SQLite;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Storage.Sqlite
{
    public class OrmTypeInfoMapper : BasicMapper
    {
        /// <summary>
        /// Kept with its concrete type so its association check is reachable.
        /// </summary>
        private OrmTypeInfoMapping typeMapping;
        private QueryTranslator queryTranslator;
        public OrmTypeInfoMapper(OrmTypeInfoMapping mapping, QueryTranslator translator)
            : base(mapping, translator)
        {
            this.typeMapping = mapping;
            queryTranslator = translator;
        }
        
        public override EntityExpression GetEntityExpression(Expression root, MappingEntity entity)
        {
            // make sure all relationships are typed to the same root
            var members = new List<EntityAssignment>();
            var ormMapping = typeMapping;

            foreach (var m in typeMapping.GetMappedMembers(entity))
            {
                // Associations get no assignment here, so related entities are not built into this
                // entity expression.
                if (!ormMapping.IsAssociationRelationship(entity, m))
                {
                    var me = GetMemberExpression(root, entity, m);
                    // A null member expression means the member is left out of the entity rather
                    // than assigned.
                    if (me != null)
                    {
                        members.Add(new EntityAssignment(m, me));
                    }
                }
            }

            return new EntityExpression(entity, BuildEntityExpression(entity, members));
        }
        public override ProjectionExpression GetQueryExpression(MappingEntity entity)
        {
            return base.GetQueryExpression(entity);
        }
    }
}
