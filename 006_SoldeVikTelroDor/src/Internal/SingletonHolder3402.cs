using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3402
    {
        public static IntPtr spo(string text) => NativeInterop.ToNativeUtf8(text);
    }
}
