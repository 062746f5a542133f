using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fon
    {
        public static void xyi(ISerializable item, BinaryReader reader, int field) => item.Deserialize(reader, field);
    }
}
