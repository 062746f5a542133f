using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a value is a database null.
/// </summary>
internal static class NullValueChecker
{
    public static bool IsNull(object value) => Convert.IsDBNull(value);
}
