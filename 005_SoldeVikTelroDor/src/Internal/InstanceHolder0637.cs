using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0637
{
    public static SoldeVik.Algorithms.Core.Geometry.Geometry fgcm(IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry> enumerator) => enumerator.Current;
}
