using System;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeStringFactory
{
    public static IntPtr Create(string value) => NativeBridge.StringToNative(value);
}
