using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class pg
{
    public static byte[] eeg(MemoryStream stream) => stream.ToArray();
}
