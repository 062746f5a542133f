using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A subtype field's value as the subtype code it names (the codes are integers).
/// </summary>
internal static class NoSubtypeConverter
{
    public static object Convert(object value) => System.Convert.ToInt32(value);
}
