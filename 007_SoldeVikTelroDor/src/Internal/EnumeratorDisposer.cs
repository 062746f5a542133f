using System;

namespace SoldeVik.TelroDor.Internal;

internal static class EnumeratorDisposer
{

    public static void Dispose(IDisposable disposable) => disposable.Dispose();
}
