using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3652
    {
        public static byte[] srm(IntPtr pointer) => NativeInterop.FromNativeByteArray(pointer);
    }
}
