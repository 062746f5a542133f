using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0662
    {
        public static string rul(BinaryReader reader) => reader.ReadString();
    }
}
