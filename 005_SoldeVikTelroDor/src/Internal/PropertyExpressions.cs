/*
 * Builds LINQ expression trees for filtering by property value. The generic builders return typed
 * predicates like x => x.Prop == value, or over a property chain x => x.A.B == value. Lookup
 * wrappers call those builders through reflection when the element type is known only at run time.
 * Other helpers make a static method call from constant arguments, or pull the member or its
 * holder out of a () => member lambda.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PropertyExpressions
    {
        /// <summary>
        /// Returns only the comparison body, not a lambda; the caller must wrap it in a lambda that
        /// uses this same parameter.
        /// </summary>
        public static Expression BuildPropertyAccess(
          PropertyInfo propertyInfo,
          object value,
          ParameterExpression lambdaParameter)
        {
            if (propertyInfo == null)
                throw new ArgumentNullException(nameof(propertyInfo));
            if (lambdaParameter == null)
                throw new ArgumentNullException(nameof(lambdaParameter));
            MemberExpression memberExpression = Expression.Property(lambdaParameter, propertyInfo.Name);
            // A null value for a value-type property becomes that type's default, e.g. 0 for int.
            // Anything else goes through ChangeType with invariant culture, so "42" for an int
            // property becomes 42 regardless of locale.
            object constantValue = value == null && propertyInfo.PropertyType.GetTypeInfo().IsValueType
                ? Activator.CreateInstance(propertyInfo.PropertyType)
                : Convert.ChangeType(value, propertyInfo.PropertyType, CultureInfo.InvariantCulture);
            // The constant gets the converted value's runtime type, so it is converted to the
            // property type to let Equal see matching operand types.
            UnaryExpression constantExpression = Expression.Convert(Expression.Constant(constantValue), propertyInfo.PropertyType);
            return Expression.Equal(memberExpression, constantExpression);
        }

        public static Expression<Func<T, bool>> BuildEqualityPredicate<T>(
          PropertyInfo propertyInfo,
          object value)
        {
            ParameterExpression lambdaParameter = Expression.Parameter(typeof(T), "x");
            MemberExpression memberExpression = Expression.Property(lambdaParameter, propertyInfo);
            // Unlike BuildPropertyAccess, no conversion is done: the value must already be
            // assignable to the property type or Expression.Constant throws ArgumentException.
            ConstantExpression constantExpression = Expression.Constant(value, propertyInfo.PropertyType);
            return Expression.Lambda<Func<T, bool>>((Expression)Expression.Equal((Expression)memberExpression, (Expression)constantExpression), new ParameterExpression[1]
            {
        lambdaParameter
            });
        }

        public static Expression<Func<T, bool>> BuildChainedPredicate<T>(
          IEnumerable<PropertyInfo> path,
          object value)
        {
            ParameterExpression lambdaParameter = Expression.Parameter(typeof(T), "x");
            List<PropertyInfo> list = path.ToList<PropertyInfo>();
            // Folds the path from the parameter outward: [Address, City] builds x.Address, then
            // x.Address.City.
            Expression leftHandSide = list.Aggregate<PropertyInfo, Expression>(lambdaParameter, new Func<Expression, PropertyInfo, Expression>(Expression.Property));
            // An empty path makes Last throw InvalidOperationException; the constant is typed as
            // the final property.
            ConstantExpression constantExpression = Expression.Constant(value, list.Last<PropertyInfo>().PropertyType);
            return Expression.Lambda<Func<T, bool>>((Expression)Expression.Equal(leftHandSide, (Expression)constantExpression), new ParameterExpression[1]
            {
        lambdaParameter
            });
        }

        public static Expression BuildLookupExpression(
          PropertyInfo propertyInfo,
          object value,
          Type type)
        {
            // Lookup by exact parameter types selects the single-property builder. Exceptions from
            // inside it arrive wrapped in TargetInvocationException, and the result is the typed
            // lambda returned as a plain Expression.
            return (Expression)typeof(PropertyExpressions)
                .GetMethod(nameof(BuildEqualityPredicate), new Type[] { typeof(PropertyInfo), typeof(object) })
                .MakeGenericMethod(new Type[1]
                {
        type
                })
                .Invoke(null, new object[2]
                {
        (object) propertyInfo,
        value
                });
        }

        public static Expression BuildLookupExpressionFromList(
          IEnumerable<PropertyInfo> path,
          object value,
          Type type)
        {
            // Same reflection pattern as BuildLookupExpression, but it targets the chained-path
            // builder.
            return (Expression)typeof(PropertyExpressions)
                .GetMethod(nameof(BuildChainedPredicate), new Type[] { typeof(IEnumerable<PropertyInfo>), typeof(object) })
                .MakeGenericMethod(new Type[1]
                {
        type
                })
                .Invoke(null, new object[2]
                {
        (object) path,
        value
                });
        }

        public static Expression BuildMethodCall(MethodInfo candidate, IEnumerable<object> args)
        {
            if (candidate == null)
                throw new ArgumentNullException(nameof(candidate));
            if (args == null)
                throw new ArgumentNullException(nameof(args));
            // Each argument becomes a constant of its runtime type, and a null argument becomes a
            // constant typed object. The method must be static, and the argument count and types
            // must match its parameters or Expression.Call throws.
            return Expression.Call(candidate, args.Select<object, ConstantExpression>(Expression.Constant));
        }

        public static MemberInfo GetMemberInfo<T>(this Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException(nameof(propertyExpression));
            // For () => obj.Prop this yields Prop's MemberInfo; a body that is a method call or
            // constant is rejected.
            if (!(propertyExpression.Body is MemberExpression body))
                throw new ArgumentException("The expression body must be a member expression.", nameof(propertyExpression));
            return body.Member;
        }

        public static object GetConstantValue<T>(this Expression<Func<T>> target)
        {
            if (target == null)
                throw new ArgumentNullException(nameof(target));
            if (!(target.Body is MemberExpression body))
                throw new ArgumentException("The expression body must be a member expression.", nameof(target));
            // Returns the object the member is read from. For () => someLocal, that is the
            // compiler's closure instance holding the captured variable, not the variable's value.
            // A static member has no holder expression, so the cast gives null and reading Value
            // throws NullReferenceException.
            return ((ConstantExpression)body.Expression).Value;
        }
    }

}
