using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class StreamFlusher
{
    public static void Invoke(List<byte> output, IEnumerable<byte> bytes) => output.AddRange(bytes);
}
