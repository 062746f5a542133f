using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ReaderFactory
{
    public static List<byte> Invoke() => new List<byte>();
}
