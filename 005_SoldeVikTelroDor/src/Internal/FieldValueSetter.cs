using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Appends an extension's attributes to a list.
/// </summary>
internal static class FieldValueSetter
{
    public static void fijo(List<ValueConverter> list, ValueConverter[] attributes) => list.AddRange(attributes);
}
