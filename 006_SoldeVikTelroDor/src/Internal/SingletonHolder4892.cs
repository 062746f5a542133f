using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4892
    {
        public static object tba(Func<IntPtr, object> factory, IntPtr pointer) => factory(pointer);
    }
}
