using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1944
    {
        public static void wxw(byte[] data, BinaryWriter writer) => writer.Write(data);
    }
}
