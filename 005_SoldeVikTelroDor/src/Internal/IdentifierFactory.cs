using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes a new unique identifier in its text form.
/// </summary>
internal static class IdentifierFactory
{
    public static string Create() => Guid.NewGuid().ToString();
}
