using System;

namespace SoldeVik.TelroDor.Internal;

internal static class BlockCopier
{
    public static void Invoke(Array source, int sourceIndex, Array target, int targetIndex, int length) => Array.Copy(source, sourceIndex, target, targetIndex, length);
}
