using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2994
    {
        public static void xfy(IDisposable item) => item.Dispose();
    }
}
