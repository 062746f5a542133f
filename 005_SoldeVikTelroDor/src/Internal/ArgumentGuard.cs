using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Refuses a null argument.
/// </summary>
internal static class ArgumentGuard
{
    public static void NotNull(object value, string name)
    {
        if (value is null)
            throw new ArgumentNullException(name);
    }
}
