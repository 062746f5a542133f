using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new, empty list of directed transformations.
/// </summary>
internal static class InstanceHolder46711
{
    public static List<DatumTransforms.DirectedTransform> duge() => new List<DatumTransforms.DirectedTransform>();
}
