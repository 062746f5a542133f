using System.IO;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0842
    {
        public static BinaryReader rvv(Stream stream, Encoding encoding) => new BinaryReader(stream, encoding);
    }
}
