using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3532
    {
        public static string sqo(IntPtr pointer) => NativeInterop.FromNativeUtf8(pointer);
    }
}
