using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Closes a stream.
/// </summary>
internal static class SingletonHolder125
{
    public static void Close(Stream stream) => stream.Close();
}
