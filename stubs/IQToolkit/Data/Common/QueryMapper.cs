// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace IQToolkit.Data.Common
{
    /// <summary>
    /// Holds what one query is built with: the language and the mapping's mapper.
    /// </summary>
    public class QueryTranslator
    {
        public QueryTranslator(QueryLanguage language, QueryMapping mapping)
        {
            Language = language;
            Mapper = mapping.CreateMapper(this);
        }

        public QueryLanguage Language { get; }
        public QueryMapper Mapper { get; }
    }

    /// <summary>
    /// Turns a mapping entity into the query that reads its table and the expression that builds
    /// one entity from a row.
    /// </summary>
    public abstract class QueryMapper
    {
        public abstract ProjectionExpression GetQueryExpression(MappingEntity entity);
        public abstract EntityExpression GetEntityExpression(Expression root, MappingEntity entity);
    }

    public class BasicMapper : QueryMapper
    {
        private readonly BasicMapping mapping;
        private readonly QueryTranslator translator;

        public BasicMapper(BasicMapping mapping, QueryTranslator translator)
        {
            this.mapping = mapping;
            this.translator = translator;
        }

        /// <summary>
        /// SELECT * over the entity's table; the projector reads each row (an IDataRecord) into
        /// one entity.
        /// </summary>
        public override ProjectionExpression GetQueryExpression(MappingEntity entity)
        {
            ParameterExpression row = Expression.Parameter(typeof(IDataRecord), "row");
            EntityExpression projector = GetEntityExpression(row, entity);
            string tableName = translator.Language.Quote(mapping.GetTableName(entity));
            return new ProjectionExpression(new QueryCommand("SELECT * FROM " + tableName, null), projector, row);
        }

        /// <summary>
        /// Assigns every mapped column member from the row.
        /// </summary>
        public override EntityExpression GetEntityExpression(Expression root, MappingEntity entity)
        {
            var assignments = new List<EntityAssignment>();
            foreach (MemberInfo m in mapping.GetMappedMembers(entity))
            {
                if (mapping.IsColumn(entity, m))
                {
                    Expression me = GetMemberExpression(root, entity, m);
                    if (me != null)
                        assignments.Add(new EntityAssignment(m, me));
                }
            }
            return new EntityExpression(entity, BuildEntityExpression(entity, assignments));
        }

        /// <summary>
        /// For a column: its value in the row (root), named like the member, converted to the
        /// member's type. Null for anything else.
        /// </summary>
        public virtual Expression GetMemberExpression(Expression root, MappingEntity entity, MemberInfo member)
        {
            if (!mapping.IsColumn(entity, member))
                return null;
            Type memberType = TypeHelper.GetMemberType(member);
            return Expression.Convert(
                Expression.Call(FieldReader.ReadMethod, root, Expression.Constant(member.Name), Expression.Constant(memberType, typeof(Type))),
                memberType);
        }

        /// <summary>
        /// new EntityType { member = value, ... } for the writable members.
        /// </summary>
        public virtual Expression BuildEntityExpression(MappingEntity entity, IList<EntityAssignment> assignments)
        {
            var bindings = assignments
                .Where(a => a.Member is FieldInfo fi ? !fi.IsInitOnly : ((PropertyInfo)a.Member).CanWrite)
                .Select(a => (MemberBinding)Expression.Bind(a.Member, a.Expression));
            return Expression.MemberInit(Expression.New(entity.EntityType), bindings);
        }
    }

    /// <summary>
    /// The value of one member of a new entity.
    /// </summary>
    public class EntityAssignment
    {
        public EntityAssignment(MemberInfo member, Expression expression)
        {
            Member = member;
            Expression = expression;
        }

        public MemberInfo Member { get; }
        public Expression Expression { get; }
    }

    /// <summary>
    /// The construction of one entity (Expression) marked with its mapping entity; it reduces to
    /// that construction.
    /// </summary>
    public class EntityExpression : Expression
    {
        public EntityExpression(MappingEntity entity, Expression expression)
        {
            Entity = entity;
            Expression = expression;
        }

        public MappingEntity Entity { get; }
        public Expression Expression { get; }
        public override ExpressionType NodeType => ExpressionType.Extension;
        public override Type Type => Expression.Type;
        public override bool CanReduce => true;

        public override Expression Reduce()
        {
            return Expression;
        }
    }

    /// <summary>
    /// A query (Select) and the projector that builds one result from each row (Row).
    /// </summary>
    public class ProjectionExpression : Expression
    {
        public ProjectionExpression(QueryCommand select, Expression projector, ParameterExpression row)
        {
            Select = select;
            Projector = projector;
            Row = row;
        }

        public QueryCommand Select { get; }
        public Expression Projector { get; }
        public ParameterExpression Row { get; }
        public override ExpressionType NodeType => ExpressionType.Extension;
        public override Type Type => typeof(IEnumerable<>).MakeGenericType(Projector.Type);
    }
}
