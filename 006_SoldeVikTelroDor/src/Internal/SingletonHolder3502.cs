using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3502
    {
        public static int sqi() => IntPtr.Size;
    }
}
