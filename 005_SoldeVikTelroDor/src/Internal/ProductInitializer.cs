using System.Collections.Generic;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;

internal static class ProductInitializer
{
    public static void Initialize(Product product, ICollection<Statistic> statistics) => product.Statistics = statistics;
}
