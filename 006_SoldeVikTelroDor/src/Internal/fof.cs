using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fof
    {
        public static float xxs(BinaryReader reader) => reader.ReadSingle();
    }
}
