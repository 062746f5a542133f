using System;

namespace SoldeVik.TelroDor.Internal;

internal static class NativeStringReader
{
    public static string Read(IntPtr pointer) => NativeBridge.NativeToString(pointer);
}
