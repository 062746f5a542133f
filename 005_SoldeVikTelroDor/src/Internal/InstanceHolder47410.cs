using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a directed transformation to a list.
/// </summary>
internal static class InstanceHolder47410
{
    public static void dugs(List<DatumTransforms.DirectedTransform> transforms, DatumTransforms.DirectedTransform transform) => transforms.Add(transform);
}
