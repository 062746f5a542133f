using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3812
    {
        public static void sss(IntPtr handle) => SingletonHolder0722.rux().ReleaseHandle(handle);
    }
}
