using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3839
{
    public static int dkvb(int value) => Math.Abs(value);
}
