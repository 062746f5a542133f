using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnumeratorDisposer
    {
        public static void nfj(IDisposable item) => item.Dispose();

        public static void Dispose(IDisposable item) => item.Dispose();
    }
}
