using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's extension attributes.
/// </summary>
internal static class FieldListSetter
{
    public static void fijk(GpxFeatureBase feature, List<ValueConverter> attributes) => feature.ExtensionAttributes = attributes;
}
