using System.Collections.Generic;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

internal static class PropertyGroupInitializer
{
    public static void Initialize(PropertyGroup group, ICollection<Statistic> statistics) => group.Statistics = statistics;
}
