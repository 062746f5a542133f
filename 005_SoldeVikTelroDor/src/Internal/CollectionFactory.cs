using System.Collections.Generic;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The statistics collection of a usage-statistics record (product, property, property group).
/// </summary>
internal static class CollectionFactory
{
    public static ICollection<Statistic> CreateCollection() => new HashSet<Statistic>();
}
