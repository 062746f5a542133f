using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder407
{
    public static BinaryReader cray(Stream stream) => new BinaryReader(stream);
}
