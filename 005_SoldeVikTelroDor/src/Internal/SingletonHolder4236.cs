using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a field value is empty (null or the database null).
/// </summary>
internal static class SingletonHolder4236
{
    public static bool IsNull(object value) => value == null || Convert.IsDBNull(value);
}
