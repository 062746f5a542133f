using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes bytes to a stream.
/// </summary>
internal static class StreamWriteHelper
{
    public static void Write(Stream stream, byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
}
