using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1824
{
    public static void feys(IDisposable disposable) => disposable.Dispose();
}
