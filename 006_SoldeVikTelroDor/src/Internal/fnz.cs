using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fnz
    {
        public static void xxg(IFlagSerializable item, BinaryReader reader, bool flagged) => item.Deserialize(reader, flagged);
    }
}
