using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3342
    {
        public static IntPtr spc(IntPtr pointer, int offset) => IntPtr.Add(pointer, offset);
    }
}
