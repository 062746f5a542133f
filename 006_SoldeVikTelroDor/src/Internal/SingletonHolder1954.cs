using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1954
    {
        public static void wxy(BinaryWriter writer, double value) => writer.Write(value);

        public static void WriteDouble(BinaryWriter writer, double value) => writer.Write(value);
    }
}
