using System.Collections.Generic;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

internal static class PropertyInitializer
{
    public static void Initialize(Property property, ICollection<Statistic> statistics) => property.Statistics = statistics;
}
