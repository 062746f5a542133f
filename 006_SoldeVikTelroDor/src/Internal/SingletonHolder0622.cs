using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0622
    {
        public static void rud(BinaryWriter writer, string value) => writer.Write(value);
    }
}
