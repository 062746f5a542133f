using System.IO;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0892
    {
        public static BinaryWriter rwf(Stream stream, Encoding encoding) => new BinaryWriter(stream, encoding);
    }
}
