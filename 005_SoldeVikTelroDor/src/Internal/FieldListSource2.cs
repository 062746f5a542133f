using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's extension attributes.
/// </summary>
internal static class FieldListSource2
{
    public static List<ValueConverter> fiik(GpxFeatureBase feature) => feature.ExtensionAttributes;
}
