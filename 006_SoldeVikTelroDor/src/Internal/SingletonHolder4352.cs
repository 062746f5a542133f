using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4352
    {
        public static int sww(ref IntPtr pointer) => pointer.ToInt32();
    }
}
