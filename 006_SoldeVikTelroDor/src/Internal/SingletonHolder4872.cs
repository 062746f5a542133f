using System;
using System.Linq.Expressions;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4872
    {
        public static ParameterExpression taw(Type type) => Expression.Parameter(type);
    }
}
