/*
 * Extension helpers for sequences and collections. They cover key-based join and distinct,
 * adjacent-pair checks, flattening, and walking or mapping tree-shaped data, where an item that is
 * itself an enumerable of items counts as a branch. Most results are lazy LINQ pipelines, so the
 * selectors and predicates run only when the result is enumerated. DistinctBy goes through
 * DistinctByWithComparer to getUnique, RemoveWhere walks linked lists with
 * EnumerateLinkedListNodes, and SelectIntoCollection fills results with AddRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// Uses second as the outer side of Join, so results follow the order of second. Each key
        /// in second yields every element of first whose selected key matches it, so a key repeated
        /// in second repeats its matches.
        /// </summary>
        public static IEnumerable<T> JoinBy<T, T2>(this IEnumerable<T> first, IEnumerable<T2> second, Func<T, T2> selector)
        {
            return second.Join(first, v => v, selector, (_, r) => r);
        }

        public static IEnumerable<T> DistinctBy<T, T2>(this IEnumerable<T> src, Func<T, T2> selector)
        {
            return src.DistinctByWithComparer(selector, EqualityComparer<T2>.Default);
        }

        public static IEnumerable<T> DistinctByWithComparer<T, T2>(this IEnumerable<T> src, Func<T, T2> selector, IEqualityComparer<T2> cmp)
        {
            if (src == null) throw new ArgumentNullException(nameof(src));
            if (selector == null) throw new ArgumentNullException(nameof(selector));
            if (cmp == null) throw new ArgumentNullException(nameof(cmp));

            return getUnique(src, selector, cmp);
        }

        /// <summary>
        /// HashSet.Add returns false for a key already seen, so Where keeps only the first element
        /// for each key and keeps source order. For keys 1,2,1 the third element is dropped.
        /// </summary>
        static IEnumerable<T> getUnique<T, T2>(IEnumerable<T> src, Func<T, T2> selector, IEqualityComparer<T2> cmp)
        {
            HashSet<T2> uniqueData = new HashSet<T2>(cmp);
            return src.Where(x => uniqueData.Add(selector(x)));
        }
        
        /// <summary>
        /// Calls cmp(previous, next) for each neighbouring pair and stops at the first false. For
        /// [1,2,3] with (a,b) =&gt; a &lt; b it checks (1,2) and then (2,3), and returns true.
        /// </summary>
        public static bool AllAdjacentPairs<T>(this IEnumerable<T> src, Func<T, T, bool> cmp)
        {
            if (src == null) throw new ArgumentNullException(nameof(src));
            if (cmp == null) throw new ArgumentNullException(nameof(cmp));

            // The list is built once so the source is enumerated a single time. An empty list or a
            // single item has no pairs and gives true.
            var srcList = src.ToList();
            if (srcList.Count() <= 1) return true;
            var current = default(T);
            int current_i = 0;
            foreach (T v in srcList)
            {
                if (current_i++ == 0) { current = v; continue; }
                if (!cmp(current, v)) return false;
                current = v;
            }
            return true;
        }

        /// <summary>
        /// The reference check returns true for the same instance, including both null, before any
        /// element comparison.
        /// </summary>
        public static bool SequenceEqualOrBothNull<T>(this IEnumerable<T> src, IEnumerable<T> other)
        {
            return src == other || src.SequenceEqual(other);
        }

        public static IEnumerable<T> Flatten<T>(this IEnumerable<IEnumerable<T>> src)
        {
            // Builds a lazy chain of Concat calls, so the inner sequences appear in their original
            // order and are read only when the result is enumerated.
            return src.Aggregate(Enumerable.Empty<T>(), (v, i) => v.Concat(i));
        }

        /// <summary>
        /// Depth-first, pre-order: each item comes before its descendants. For A with children B
        /// and C, where B has child D, the output is A, B, D, C. A null source gives an empty
        /// sequence, so subItems may return null for leaves. Without subItems, an item's children
        /// are its own elements when it is an IEnumerable&lt;T&gt;.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(this IEnumerable<T> src, Func<T, IEnumerable<T>> subItems = null) where T : class
        {
            if (src == null) return Enumerable.Empty<T>();
            return subItems != null ? src.Select(v => new T[] { v }.Concat(subItems(v).Descendants(subItems))).Flatten() : src.Select(v=> new T[]{ v }.Concat(v is IEnumerable<T> vv ? vv.Descendants() : Enumerable.Empty<T>())).Flatten();
        }

        /// <summary>
        /// Converts each node with subItems and passes the resulting collection to
        /// ObjectExtensions.Tap. The action given to Tap adds the node's children, converted
        /// recursively in the same way, with AddRange.
        /// </summary>
        public static IEnumerable<T1> SelectIntoCollection<T0, T1>(this IEnumerable<T0> src, Func<T0, T1> subItems) where T0 : IEnumerable<T0> where T1 : ICollection<T1>
        {
            if (src == null) throw new ArgumentNullException();
            if (subItems == null) throw new ArgumentNullException();
            return src.Select(v => ObjectExtensions.Tap(subItems(v), l => l.AddRange(v.SelectIntoCollection(subItems))));
        }

        /// <summary>
        /// A branch, meaning an item that enumerates T0s, has its elements mapped recursively and
        /// the lazy result passed to selector. A leaf is mapped by subItems alone. The constraint
        /// that T2 is a T1 lets branches and leaves share one result type.
        /// </summary>
        public static IEnumerable<T1> SelectRecursive<T0, T1, T2>(this IEnumerable<T0> src, Func<T0, T1> subItems, Func<IEnumerable<T1>, T2> selector) where T2 : IEnumerable<T1>, T1
        {
            if (src == null) throw new ArgumentNullException();
            if (subItems == null) throw new ArgumentNullException();
            if (selector == null) throw new ArgumentNullException();
            return src.Select(v => v is IEnumerable<T0> vv ? selector(vv.SelectRecursive(subItems, selector)) : subItems(v));
        }

        /// <summary>
        /// Works like SelectRecursive, except that selector also receives the branch item, so it
        /// can use the parent when building the group.
        /// </summary>
        public static IEnumerable<T1> SelectRecursiveWithParent<T0, T1, T2>(this IEnumerable<T0> src, Func<T0, T1> subItems, Func<IEnumerable<T1>, T0, T2> selector) where T2 : IEnumerable<T1>, T1
        {
            if (src == null) throw new ArgumentNullException();
            if (subItems == null) throw new ArgumentNullException();
            if (selector == null) throw new ArgumentNullException();
            return src.Select(v => v is IEnumerable<T0> vv ? selector(vv.SelectRecursiveWithParent(subItems, selector), v) : subItems(v));
        }

        public static IEnumerable<T0> WhereNotNull<T0>(this IEnumerable<T0> a)
        {
            if (a == null) throw new ArgumentNullException();
            return a.Where(b => b != null);
        }

        /// <summary>
        /// This is not an iterator, so the null check runs at the call rather than on first
        /// enumeration.
        /// </summary>
        public static IEnumerable<Func<ValueHolder2<T0>>> ToDeferredGroups<T0>(this IEnumerable<T0> a) => 
            a == null ? throw new ArgumentNullException() : new DeferredFuncSequence<T0>(a);

        /// <summary>
        /// Yields at most b items from the enumerator's current position onward. As an iterator
        /// method, its argument checks run on the first MoveNext, not at the call.
        /// </summary>
        public static IEnumerable<T0> TakeFromEnumerator<T0>(this IEnumerator<T0> a, int b)
        {
            if (a == null) throw new ArgumentNullException();
            if (b < 0) throw new ArgumentOutOfRangeException();
            while (a.MoveNext())
            {
                if (b-- <= 0) yield break;
                yield return a.Current;
            }
        }

        public static void AddRange<T0>(this ICollection<T0> a, IEnumerable<T0> b)
        {
            if (a == null) throw new ArgumentNullException();
            if (b == null) throw new ArgumentNullException();
            foreach (var v in b)
                a.Add(v);
        }

        /// <summary>
        /// Passes each element of b to Remove once. Elements not in the collection are skipped
        /// because Remove reports false.
        /// </summary>
        public static void RemoveRange<T>(this ICollection<T> a, IEnumerable<T> b)
        {
            if (a == null) throw new ArgumentNullException();
            if (b == null) throw new ArgumentNullException();
            foreach (var v in b)
                a.Remove(v);
        }

        public static int RemoveWhere<T>(this ICollection<T> a, Func<T, bool> b)
        {
            if (a == null) throw new ArgumentNullException();
            if (b == null) throw new ArgumentNullException();
            var remItemCount = 0;
            // Removes linked list nodes by reference, so each matching node is removed even when
            // several hold equal values.
            if (a is LinkedList<T> ai) {
                foreach (var v in ai.EnumerateLinkedListNodes().Where(x=> b(x.Value)))
                {
                    ai.Remove(v);
                    ++remItemCount;
                }
            }
            else {
                // Matches are copied into an array first because removing from the collection
                // while enumerating it would break that enumeration.
                var remove = a.Where(b).ToArray();
                for (var i = 0; i < remove.Length; a.Remove(remove[i]), ++remItemCount, ++i);
            }
            return remItemCount;
        }

        public static IEnumerable<LinkedListNode<T0>> EnumerateLinkedListNodes<T0>(this LinkedList<T0> a)
        {
            if (a == null) throw new ArgumentNullException();
            if (!a.Any()) yield break; 
            var e = a.First;
            while(e != null) {
                // Next is read before yielding, so the caller may remove the yielded node without
                // losing its place in the list.
                var g = e.Next;
                yield return e;
                e = g;
            }
        }

        private class DeferredFuncSequence<T0> : IEnumerable<Func<ValueHolder2<T0>>>
        {
            private readonly IEnumerable<T0> source;

            public DeferredFuncSequence(IEnumerable<T0> source)
            {
                this.source = source;
            }

            /// <summary>
            /// One source enumerator and one current func are captured for each GetEnumerator call.
            /// The first delegate given to FuncEnumerator installs a new func with its own flags,
            /// and the second delegate returns whichever func is installed.
            /// </summary>
            public IEnumerator<Func<ValueHolder2<T0>>> GetEnumerator()
            {
                Func<ValueHolder2<T0>> current = null;
                var enumerator = source.GetEnumerator();
                return new FuncEnumerator<Func<ValueHolder2<T0>>>(() =>
                {
                    var invoked = false;
                    var hasValue = false;
                    // Each call advances the shared source enumerator. It wraps Current in a
                    // ValueHolder2 when an item exists and returns an empty ValueHolder2 once the
                    // source is exhausted.
                    current = () =>
                    {
                        invoked = true;
                        hasValue = enumerator.MoveNext();
                        return hasValue ? new ValueHolder2<T0>(enumerator.Current) : new ValueHolder2<T0>();
                    };
                    if (!invoked) throw new InvalidOperationException();
                    return hasValue;
                }, () => current, null, null);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
