using System.Collections.Generic;
using System.Linq.Expressions;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an expression tree: the objects whose members it reads (a command's can-execute expression watches them).
/// </summary>
internal static class ExpressionHelper
{
    public static IEnumerable<object> ExtractObservedObjects(Expression expression)
    {
        var collector = new ObservedObjectsCollector();
        collector.Visit(expression);
        return collector.Objects;
    }

    private sealed class ObservedObjectsCollector : ExpressionVisitor
    {
        private readonly ParameterFinder parameters = new ParameterFinder();

        public List<object> Objects { get; } = new List<object>();

        protected override Expression VisitMember(MemberExpression node)
        {
            if (node.Expression != null && !parameters.Uses(node.Expression)
                && Expression.Lambda(node.Expression).Compile().DynamicInvoke() is object target)
            {
                Objects.Add(target);
            }
            return base.VisitMember(node);
        }
    }

    private sealed class ParameterFinder : ExpressionVisitor
    {
        private bool found;

        public bool Uses(Expression expression)
        {
            found = false;
            Visit(expression);
            return found;
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            found = true;
            return node;
        }
    }
}
