using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1924
    {
        public static void wxs(BinaryWriter writer, long value) => writer.Write(value);
    }
}
