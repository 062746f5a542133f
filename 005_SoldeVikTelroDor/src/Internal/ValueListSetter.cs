using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's extension values.
/// </summary>
internal static class ValueListSetter
{
    public static void fijm(GpxFeatureBase feature, List<object> values) => feature.ExtensionValues = values;
}
