using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The number of directed transformations in a list.
/// </summary>
internal static class InstanceHolder46511
{
    public static int duga(List<DatumTransforms.DirectedTransform> transforms) => transforms.Count;
}
