using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a value is null or a database null.
/// </summary>
internal static class SingletonHolder4236
{
    public static bool IsNull(object value) => value == null || value is DBNull;
}
