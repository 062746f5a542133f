using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class Serializer
{
    public static byte[] Invoke(List<byte> output) => output.ToArray();

    public static PageSourceScope enc(PageSource source) => new PageSourceScope(source);
}
