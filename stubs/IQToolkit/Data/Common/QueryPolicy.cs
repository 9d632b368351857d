// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System.Linq.Expressions;
using System.Reflection;

namespace IQToolkit.Data.Common
{
    /// <summary>
    /// Decides which association members are loaded with their entities. The plain policy loads
    /// none.
    /// </summary>
    public class QueryPolicy
    {
        public virtual bool IsIncluded(MemberInfo member)
        {
            return false;
        }

        public virtual bool IsDeferLoaded(MemberInfo member)
        {
            return false;
        }
    }

    /// <summary>
    /// Finds the first access x.Member on the given parameter, e.g. x.Lines in
    /// x => x.Lines.Where(l => l.IsDeleted == false); null when there is none.
    /// </summary>
    public class RootMemberFinder : ExpressionVisitor
    {
        private readonly ParameterExpression parameter;
        private MemberExpression found;

        private RootMemberFinder(ParameterExpression parameter)
        {
            this.parameter = parameter;
        }

        public static MemberExpression Find(Expression query, ParameterExpression parameter)
        {
            var finder = new RootMemberFinder(parameter);
            finder.Visit(query);
            return finder.found;
        }

        public override Expression Visit(Expression node)
        {
            return found != null ? node : base.Visit(node);
        }

        protected override Expression VisitMember(MemberExpression node)
        {
            if (node.Expression == parameter)
            {
                found = node;
                return node;
            }
            return base.VisitMember(node);
        }
    }
}
