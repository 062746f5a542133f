using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fuv
    {
        public static void ykw(BinaryWriter writer, PolygonShape shape) => writer.WriteCountedItems(shape);
    }
}
