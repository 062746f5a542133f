using System.IO;
using System.Text;

namespace SoldeVik.TelroDor.Internal;

internal static class pe
{
    public static BinaryWriter eec(Stream stream, Encoding encoding) => new BinaryWriter(stream, encoding);
}
