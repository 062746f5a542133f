using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3352
    {
        public static IntPtr spe(CachedHandle handle) => handle.Handle;
    }
}
