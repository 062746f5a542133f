using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ByteArrayReader
{
    public static byte[] FromNative(IntPtr pointer) => NativeBridge.NativeToByteArray(pointer);
}
