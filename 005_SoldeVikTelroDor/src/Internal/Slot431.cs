using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an object's type.
/// </summary>
internal static class Slot431
{
    public static Type cppe(object value) => value.GetType();
    public static TypeCode GetTypeCode(object value) => Convert.GetTypeCode(value);
}
