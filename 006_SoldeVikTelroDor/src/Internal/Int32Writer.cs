using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class Int32Writer
    {
        public static void ygu(BinaryWriter writer, int value) => writer.Write((long)value);
    }
}
