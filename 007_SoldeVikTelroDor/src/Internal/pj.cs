using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class pj
{
    public static void eem(BinaryWriter writer, int value) => writer.Write(value);
}
