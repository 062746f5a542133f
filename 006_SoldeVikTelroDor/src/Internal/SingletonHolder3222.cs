using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3222
    {
        public static IntPtr soe() => NativeLibraryLoader.DlError();
    }
}
