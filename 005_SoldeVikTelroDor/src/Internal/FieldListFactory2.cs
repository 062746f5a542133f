using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a list of extension attributes.
/// </summary>
internal static class FieldListFactory2
{
    public static List<ValueConverter> fiji() => new List<ValueConverter>();
}
