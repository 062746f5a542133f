using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3262
    {
        public static IntPtr som(IntPtr handle, string symbol) => NativeLibraryLoader.DlSym(handle, symbol);
    }
}
