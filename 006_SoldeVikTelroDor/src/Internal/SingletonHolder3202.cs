using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3202
    {
        public static IntPtr soa(string fileName, int flags) => NativeLibraryLoader.DlOpen(fileName, flags);
    }
}
