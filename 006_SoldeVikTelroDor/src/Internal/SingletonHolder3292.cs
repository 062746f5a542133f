using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3292
    {
        public static int sos(IntPtr handle) => NativeLibraryLoader.DlClose(handle);
    }
}
