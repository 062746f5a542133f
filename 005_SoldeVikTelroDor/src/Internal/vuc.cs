using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Output extensions are compared without case.
/// </summary>
internal static class vuc
{
    public static IEqualityComparer<string> drog() => StringComparer.OrdinalIgnoreCase;
}
