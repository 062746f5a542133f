/*
 * Holds delegates that FeatureGenerator2 creates once and then reuses: the test for an unused cell
 * count and the filter selecting cells whose point lies inside.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class FeatureGenerator2
    {
        [Serializable]
        internal sealed class PredicateCache
        {
            public static readonly PredicateCache Instance = PredicateCacheFactory.Create();

            public static Func<LayerEntry, bool> MatchFilter;

            public static Predicate<int> IsZeroPredicate;
        }
    }
}
