using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder0954
{
    public static void cnnd(IDisposable item) => item.Dispose();
}
