 /*
  * Builds asynchronous property objects whose getter and setter delegates are always run through
  * QueuedTask.Run, so every read and write happens on the ArcGIS Pro queued worker thread rather
  * than the caller's thread. Each factory method checks its delegates for null and then wraps them
  * in one of two private subclasses of AsyncValue or MutableAsyncValue, passing the cache flag
  * through unchanged. The expression overload reflects over a property access to find a matching
  * public Set method, compiles a getter and a setter from it, and then hands both to the
  * synchronous mutable overload.
  */
 using ArcGIS.Desktop.Framework.Threading.Tasks;

using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Objects
{
	internal static class AgpAsyncProperty
	{

		/// <summary>
		/// Create <see cref="IAsyncValue{TObj}"/> that is synchronized via <see cref="QueuedTask"/>.
		/// </summary>
		public static IAsyncValue<TValue> CreateAsyncProp<TValue>(
			Func<TValue> getFunc, bool cache = true)
		{
			if (getFunc == null)
			{
				throw new ArgumentNullException(nameof(getFunc));
			}

			return new AgpReadonlyProperty<TValue>(getFunc, cache);
		}
		/// <summary>
		/// Create <see cref="IAsyncValue{TObj}"/> that is synchronized via <see cref="QueuedTask"/>.
		/// </summary>
		public static IAsyncValue<TValue> CreateAsyncProp<TValue>(
			Func<Task<TValue>> getFuncAsync, bool cache = true)
		{
			if (getFuncAsync == null)
			{
				throw new ArgumentNullException(nameof(getFuncAsync));
			}

			return new AgpReadonlyProperty<TValue>(getFuncAsync, cache);
		}
		/// <summary>
		/// Create <see cref="IMutableAsyncValue{TValue}"/> that is synchronized via <see cref="QueuedTask"/>.
		/// </summary>
		public static IMutableAsyncValue<TValue> CreateMutableAsyncProp<TValue>(
			Func<TValue> getFunc, Action<TValue> setAction, bool cache = true)
		{
			if (getFunc == null)
			{
				throw new ArgumentNullException(nameof(getFunc));
			}
			if (setAction == null)
			{
				throw new ArgumentNullException(nameof(setAction));
			}
			return new AgpMutableProperty<TValue>(getFunc, setAction, cache);
		}
		/// <summary>
		/// Create <see cref="IMutableAsyncValue{TValue}"/> that is synchronized via <see cref="QueuedTask"/>.
		/// </summary>
		public static IMutableAsyncValue<TValue> CreateMutableAsyncProp<TValue>(
			Func<Task<TValue>> getFuncAsync, Func<TValue, Task> setActionAsync, bool cache = true)
		{
			if (getFuncAsync == null)
			{
				throw new ArgumentNullException(nameof(getFuncAsync));
			}
			if (setActionAsync == null)
			{
				throw new ArgumentNullException(nameof(setActionAsync));
			}
			return new AgpMutableProperty<TValue>(getFuncAsync, setActionAsync, cache);
		}
		/// <summary>
		/// Create <see cref="IMutableAsyncValue{TValue}"/> that is synchronized via <see cref="QueuedTask"/>.
		/// </summary>
		/// <param name="propExpression">This must be an expression that is like <code>() => this.PropName</code>.</param>
		public static IMutableAsyncValue<TValue> CreateMutableAsyncProp<TValue>(
			Expression<Func<TValue>> propExpression, bool cache = true)
		{
			if (propExpression == null)
			{
				throw new ArgumentNullException(nameof(propExpression));
			}

			// The body must be a member access: a lambda such as () => a + b fails this cast with
			// InvalidCastException, and a field access fails the next cast.
			var memberExpression = (MemberExpression)propExpression.Body;
			var property = (PropertyInfo)memberExpression.Member;
			var setPropMethodName = "Set" + property.Name;
			// The lookup requires the exact property type, so a property Name of type string needs
			// a public SetName(string); an overload taking object would not match.
			var setPropMethod = property.DeclaringType.GetMethod(setPropMethodName, new[] { property.PropertyType });
			if (setPropMethod == null)
			{
				throw new MissingMethodException($"This type {property.DeclaringType} does not have the public method {setPropMethodName}.");
			}

			// Builds v => target.SetName(v), where target is the same instance expression the
			// property was read from, such as this, so the setter acts on the same object as the
			// getter.
			var parameterExpression = Expression.Parameter(property.PropertyType);
			var setterExpression = Expression.Lambda<Action<TValue>>(
				Expression.Call(memberExpression.Expression, setPropMethod, parameterExpression),
				parameterExpression);
			var propFunc = setterExpression.Compile();

			// The compiled original expression serves as the getter, so reads use the property
			// while writes go through the Set method, both queued.
			return CreateMutableAsyncProp<TValue>(propExpression.Compile(), propFunc, cache);
		}

		private class AgpReadonlyProperty<TValue> : AsyncValue<TValue>
		{
			/// <summary>
			/// Overloads of QueuedTask.Run for Func&lt;T&gt; and for Func&lt;Task&lt;T&gt;&gt; are
			/// chosen by delegate type; the async one waits for the inner task and yields its
			/// value.
			/// </summary>
			public AgpReadonlyProperty(Func<TValue> getFunc, bool cache)
				: base(() => QueuedTask.Run(getFunc), cache) { }
			public AgpReadonlyProperty(Func<Task<TValue>> getFuncAsync, bool cache)
				: base(() => QueuedTask.Run(getFuncAsync), cache) { }
		}
		private class AgpMutableProperty<TValue> : MutableAsyncValue<TValue>
		{
			public AgpMutableProperty(Func<TValue> getFunc, Action<TValue> setAction, bool cache)
				: base(() => QueuedTask.Run(getFunc),
					newValue => QueuedTask.Run(() => setAction(newValue)),
					cache) { }
			public AgpMutableProperty(Func<Task<TValue>> getFuncAsync, Func<TValue, Task> setActionAsync, bool cache)
				: base(() => QueuedTask.Run(getFuncAsync),
					newValue => QueuedTask.Run(() => setActionAsync(newValue)),
					cache) { }
		}
	}
}
