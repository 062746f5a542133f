/*
 * Walks a LINQ expression tree recursively and lazily, yielding the INotifyPropertyChanged objects
 * whose properties it reads, so a caller can watch for changes that could alter the expression's
 * result. Only member accesses produce objects: the owner sub-expression is compiled into a
 * parameterless lambda and run, and properties typed as notifier sequences add their current
 * items. Every other handled node type just concatenates the results of its children, while
 * unlisted node types, such as constants and parameters, yield nothing. A null node matches no
 * branch, so absent children are harmless.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class ExpressionWalker
{
	/// <summary>收集所有能引起传入表达式树中变化的 <see cref="T:System.ComponentModel.INotifyPropertyChanged" /> 元素。</summary>
	/// <param name="expression">要检查的表达式树。</param>
	/// <returns>一个定义了延迟与变化可观察性树相关联的集合。</returns>
	public static IEnumerable<INotifyPropertyChanged> EnumerateNotifiers(this Expression expression)
	{
		if (expression is MemberExpression member)
		{
			// For x.Name where x is a notifier, the owner x itself is yielded, evaluated now; an
			// owner that references a lambda parameter cannot be compiled this way.
			if (member.Member is PropertyInfo && member.Expression != null && typeof(INotifyPropertyChanged).IsAssignableFrom(member.Expression.Type))
			{
				yield return Expression.Lambda<Func<INotifyPropertyChanged>>(member.Expression, Array.Empty<ParameterExpression>()).Compile()();
			}
			// A property whose type is a sequence of notifiers yields each element it holds at
			// this moment; a null property value yields nothing.
			if (member.Member is PropertyInfo property && member.Expression != null && typeof(IEnumerable<INotifyPropertyChanged>).IsAssignableFrom(property.PropertyType))
			{
				object owner = Expression.Lambda<Func<object>>(member.Expression, Array.Empty<ParameterExpression>()).Compile()();
				foreach (INotifyPropertyChanged item in (IEnumerable<INotifyPropertyChanged>)property.GetValue(owner) ?? Enumerable.Empty<INotifyPropertyChanged>())
				{
					yield return item;
				}
			}
			// Recursing into the owner makes a.B.C yield both a.B and a when each is a notifier; a
			// static member's null owner adds nothing.
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(member.Expression))
			{
				yield return item;
			}
			yield break;
		}
		if (expression is UnaryExpression unary)
		{
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(unary.Operand))
			{
				yield return item;
			}
			yield break;
		}
		// No duplicates are removed, so a.X + a.Y yields a twice.
		if (expression is BinaryExpression binary)
		{
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(binary.Left).Concat(EnumerateNotifiers(binary.Right)))
			{
				yield return item;
			}
			yield break;
		}
		if (expression is ConditionalExpression conditional)
		{
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(conditional.Test).Concat(EnumerateNotifiers(conditional.IfTrue)).Concat(EnumerateNotifiers(conditional.IfFalse)))
			{
				yield return item;
			}
			yield break;
		}
		if (expression is BlockExpression block)
		{
			foreach (INotifyPropertyChanged item in block.Expressions.SelectMany(EnumerateNotifiers))
			{
				yield return item;
			}
			yield break;
		}
		if (expression is NewArrayExpression newArray)
		{
			foreach (INotifyPropertyChanged item in newArray.Expressions.SelectMany(EnumerateNotifiers))
			{
				yield return item;
			}
			yield break;
		}
		// Only the indexed object is walked, not the index arguments.
		if (expression is IndexExpression index)
		{
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(index.Object))
			{
				yield return item;
			}
			yield break;
		}
		if (expression is LoopExpression loop)
		{
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(loop.Body))
			{
				yield return item;
			}
			yield break;
		}
		// A static call has a null Object, so only its arguments contribute.
		if (expression is MethodCallExpression call)
		{
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(call.Object).Concat(call.Arguments.SelectMany(EnumerateNotifiers)))
			{
				yield return item;
			}
			yield break;
		}
		if (expression is SwitchExpression switchExpression)
		{
			IEnumerable<INotifyPropertyChanged> notifiers = EnumerateNotifiers(switchExpression.SwitchValue)
				.Concat(EnumerateNotifiers(switchExpression.DefaultBody))
				.Concat(switchExpression.Cases.SelectMany(switchCase => EnumerateNotifiers(switchCase.Body)))
				.Concat(switchExpression.Cases.SelectMany(switchCase => switchCase.TestValues.SelectMany(EnumerateNotifiers)));
			foreach (INotifyPropertyChanged item in notifiers)
			{
				yield return item;
			}
			yield break;
		}
		if (expression is TryExpression tryExpression)
		{
			// A handler's filter and the Finally and Fault parts may be null and then add nothing.
			foreach (INotifyPropertyChanged item in EnumerateNotifiers(tryExpression.Body).Concat(tryExpression.Handlers.SelectMany(handler => EnumerateNotifiers(handler.Filter).Concat(EnumerateNotifiers(handler.Body)))).Concat(EnumerateNotifiers(tryExpression.Finally)).Concat(EnumerateNotifiers(tryExpression.Fault)))
			{
				yield return item;
			}
		}
	}
}
