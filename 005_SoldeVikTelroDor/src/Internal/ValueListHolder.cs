using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a GPX feature's extension values.
/// </summary>
internal static class ValueListHolder
{
    public static List<object> fiic(GpxFeatureBase feature) => feature.ExtensionValues;
}
