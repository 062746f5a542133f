using System;

namespace SoldeVik.TelroDor.Internal;

internal static class RandomProvider
{
    public static Random Invoke() => new Random();
}
