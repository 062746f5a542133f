using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class pd
{
    public static MemoryStream eea() => new MemoryStream();
}
