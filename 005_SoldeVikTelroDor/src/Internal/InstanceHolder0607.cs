using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0607
{
    public static IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry> fgcg(IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> geometries) => geometries.GetEnumerator();
}
