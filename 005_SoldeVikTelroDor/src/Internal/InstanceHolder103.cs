using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder103
{
    public static List<FieldAccumulator> Invoke(IEnumerable<FieldAccumulator> accumulators) => accumulators.ToList();
}
