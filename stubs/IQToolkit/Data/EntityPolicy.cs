// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using IQToolkit.Data.Common;

namespace IQToolkit.Data
{
    /// <summary>
    /// Names the association members whose related rows are loaded with their entities
    /// ("includes"). An include may carry an operation on the related rows, e.g.
    /// IncludeWith&lt;Order&gt;(o =&gt; o.Lines.Where(l =&gt; l.IsDeleted == false)).
    /// Members match by declaration, so a member reached through a derived type matches too.
    /// </summary>
    public class EntityPolicy : QueryPolicy
    {
        protected HashSet<MemberInfo> included = new HashSet<MemberInfo>(MemberComparer.Instance);
        protected HashSet<MemberInfo> deferred = new HashSet<MemberInfo>(MemberComparer.Instance);
        private readonly Dictionary<MemberInfo, LambdaExpression> operations = new Dictionary<MemberInfo, LambdaExpression>(MemberComparer.Instance);
        private readonly Dictionary<LambdaExpression, Delegate> compiledOperations = new Dictionary<LambdaExpression, Delegate>();

        public void Include(MemberInfo member)
        {
            Include(member, false);
        }

        public virtual void Include(MemberInfo member, bool deferLoad)
        {
            included.Add(member);
            if (deferLoad)
                Defer(member);
        }

        public void Include<TEntity>(Expression<Func<TEntity, object>> fnMember)
        {
            IncludeWith(fnMember, false);
        }

        public void IncludeWith<TEntity>(Expression<Func<TEntity, object>> fnMember)
        {
            IncludeWith(fnMember, false);
        }

        /// <summary>
        /// fnMember is x =&gt; x.Member, or an operation on x.Member (kept and applied to the
        /// loaded related rows).
        /// </summary>
        public virtual void IncludeWith(LambdaExpression fnMember, bool deferLoad)
        {
            MemberExpression root = RootMemberFinder.Find(fnMember, fnMember.Parameters[0]);
            if (root == null)
                throw new InvalidOperationException("Invalid root. Expected lambda of the form 'x => x.Member'");
            Include(root.Member, deferLoad);
            Expression body = fnMember.Body.NodeType == ExpressionType.Convert ? ((UnaryExpression)fnMember.Body).Operand : fnMember.Body;
            if (body != root)
                operations[root.Member] = fnMember;
        }

        protected void Defer(MemberInfo member)
        {
            deferred.Add(member);
        }

        public override bool IsIncluded(MemberInfo member)
        {
            return included.Contains(member);
        }

        public override bool IsDeferLoaded(MemberInfo member)
        {
            return deferred.Contains(member);
        }

        /// <summary>
        /// Applies the operation given with IncludeWith for this member to the related rows of
        /// one entity; without one the rows are returned unchanged.
        /// </summary>
        internal IEnumerable ApplyOperation(MemberInfo member, object entity, IEnumerable related)
        {
            LambdaExpression operation;
            if (!operations.TryGetValue(member, out operation))
                return related;
            Delegate fn;
            if (!compiledOperations.TryGetValue(operation, out fn))
            {
                // (x, items) => the operation's body with x.Member replaced by items
                ParameterExpression x = operation.Parameters[0];
                MemberExpression root = RootMemberFinder.Find(operation, x);
                ParameterExpression items = Expression.Parameter(root.Type, "items");
                Expression body = new Replacer(root, items).Visit(operation.Body);
                fn = Expression.Lambda(body, x, items).Compile();
                compiledOperations[operation] = fn;
            }
            return (IEnumerable)fn.DynamicInvoke(entity, related);
        }

        private sealed class Replacer : ExpressionVisitor
        {
            private readonly Expression from;
            private readonly Expression to;

            public Replacer(Expression from, Expression to)
            {
                this.from = from;
                this.to = to;
            }

            public override Expression Visit(Expression node)
            {
                return node == from ? to : base.Visit(node);
            }
        }

        /// <summary>
        /// Two members are the same when they are the same declaration, whatever type they were
        /// reflected from.
        /// </summary>
        private sealed class MemberComparer : IEqualityComparer<MemberInfo>
        {
            public static readonly MemberComparer Instance = new MemberComparer();

            public bool Equals(MemberInfo a, MemberInfo b)
            {
                if (ReferenceEquals(a, b))
                    return true;
                if (a == null || b == null)
                    return false;
                return a.MetadataToken == b.MetadataToken && a.Module == b.Module && a.DeclaringType == b.DeclaringType;
            }

            public int GetHashCode(MemberInfo member)
            {
                return member.MetadataToken;
            }
        }
    }
}
