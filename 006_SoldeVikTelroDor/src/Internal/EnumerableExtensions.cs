/*
 * Lazily drops consecutive repeats from a sequence. It yields the first element, then each element
 * that differs from the last one yielded. By default it compares with the type's default equality,
 * and an empty source yields nothing.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	internal static class EnumerableExtensions
	{
		public static IEnumerable<T> DistinctUntilChanged<T>(this IEnumerable<T> source, Func<T, T, bool> comparer = null)
		{
			using (IEnumerator<T> enumerator = source.GetEnumerator())
			{
				if (!enumerator.MoveNext())
				{
					yield break;
				}
				if (comparer == null)
				{
					comparer = new Func<T, T, bool>(EqualityComparer<T>.Default.Equals);
				}
				T previous = enumerator.Current;
				yield return previous;
				while (enumerator.MoveNext())
				{
					// Compares with the last yielded item, so A, A, B, A yields A, B, A.
					if (comparer(enumerator.Current, previous))
					{
						continue;
					}
					previous = enumerator.Current;
					yield return previous;
				}
			}
		}
	}
}
