using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4674
{
    public static BinaryWriter ffuq(Stream stream) => new BinaryWriter(stream);
}
