using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class WeakReferenceExtensions
    {
        public static WeakReference<TTarget> AsWeakRef<TTarget>(this TTarget target)
            where TTarget : class => new WeakReference<TTarget>(target);

        public static TTarget GetTarget<TTarget>(this WeakReference<TTarget> @this)
            where TTarget : class
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));

            TTarget target;
            return @this.TryGetTarget(out target) ? target : null;
        }

        /// <summary>
        /// Tries to perform an action if the weak reference is still alive
        /// </summary>
        public static void InvokeIfAlive<TTarget>(this WeakReference<TTarget> @this, Action<TTarget> action)
            where TTarget : class
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            if (@this == null) return;

            TTarget target;
            if (@this.TryGetTarget(out target))
                action(target);
        }

        /// <summary>
        /// Tries to perform a function if the weak reference is still alive 
        /// </summary>
        /// <returns>Returns the default value if the target was garbage collected, otherwise the result of the function</returns>
        public static TReturn SelectIfAlive<TTarget, TReturn>(this WeakReference<TTarget> @this, Func<TTarget, TReturn> func)
            where TTarget : class
        {
            if (func == null) throw new ArgumentNullException(nameof(func));
            if (@this == null) return default(TReturn);

            TTarget target;
            return @this.TryGetTarget(out target) ? func(target) : default(TReturn);
        }

        /// <summary>
        /// Gets the targets alive for a list of <see cref="WeakReference{T}"/>
        /// </summary>
        public static IEnumerable<T> GetAliveTargets<T>(this IEnumerable<WeakReference<T>> @this)
            where T : class
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));

            return from e in (from d in @this select new { reference = d, target = d.GetTarget() })
                   where e.target != null
                   select e.target;
        }

        /// <summary>
        /// Performs an action on the targets of the given <see cref="WeakReference{T}"/>
        /// </summary>
        public static void ForEachAlive<T>(this IEnumerable<WeakReference<T>> @this, Action<T> action) where T : class
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));
            if (action == null) throw new ArgumentNullException(nameof(action));

            foreach (T d in @this.GetAliveTargets())
            {
                action(d);
            }
        }

        /// <summary>
        /// Removes all weak references with dead targets from the current <see cref="ICollection{T}"/>
        /// </summary>
        /// <returns>Returning true indicates that the collection contains no usable references anymore</returns>
        public static bool RemoveDeads<TTarget>(this ICollection<WeakReference<TTarget>> @this) where TTarget : class
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));

            var linked = @this as LinkedList<WeakReference<TTarget>>;
            if (linked != null)
            {
                // Optimized algorithm for linked lists
                linked.RemoveWhere(wr => wr.GetTarget() == null);
            }
            else
            {
                // Copying algorithm for generic lists
                foreach (var wr in @this.Where(wr => wr.GetTarget() == null).ToList())
                {
                    @this.Remove(wr);
                }
            }

            return @this.Count == 0;
        }

        /// <summary>
        /// Adds a weak reference to the item. Linked lists get it at the start of the list
        /// </summary>
        public static void AddTarget<TTarget>(this ICollection<WeakReference<TTarget>> @this, TTarget item)
            where TTarget : class
        {
            if (@this == null) throw new ArgumentNullException(nameof(@this));
            if (item == null) throw new ArgumentNullException(nameof(item));

            var linked = @this as LinkedList<WeakReference<TTarget>>;
            if (linked != null)
            {
                // Linked lists are optimized (AddFirst)
                linked.AddFirst(new WeakReference<TTarget>(item));
            }
            else
            {
                // For all other types we simply use the default Add method
                @this.Add(new WeakReference<TTarget>(item));
            }
        }
    }
}
