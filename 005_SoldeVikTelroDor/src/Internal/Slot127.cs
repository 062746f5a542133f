using System;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot127
{
    public static Delegate Combine(Delegate first, Delegate second) => Delegate.Combine(first, second);
}
