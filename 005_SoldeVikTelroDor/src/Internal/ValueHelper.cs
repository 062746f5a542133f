using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a field value is empty (null or DBNull).
/// </summary>
internal static class ValueHelper
{
    public static bool IsNull(object value) => value is null or DBNull;
}
