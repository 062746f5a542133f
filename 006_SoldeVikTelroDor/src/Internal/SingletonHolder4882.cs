using System.Linq.Expressions;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4882
    {
        public static NewExpression tay(ConstructorInfo constructor, Expression[] arguments) => Expression.New(constructor, arguments);
    }
}
