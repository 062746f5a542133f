using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a delegate's type.
/// </summary>
internal static class Slot431
{
    public static Type cppe(Delegate callback) => callback.GetType();
}
