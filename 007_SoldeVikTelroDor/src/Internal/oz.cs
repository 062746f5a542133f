using System.IO;
using System.Text;

namespace SoldeVik.TelroDor.Internal;

internal static class oz
{
    public static BinaryReader eds(Stream stream, Encoding encoding) => new BinaryReader(stream, encoding);
}
