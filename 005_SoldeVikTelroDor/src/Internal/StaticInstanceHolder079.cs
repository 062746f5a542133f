using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder079
{
    public static MemoryStream cqbs() => new MemoryStream();
}
