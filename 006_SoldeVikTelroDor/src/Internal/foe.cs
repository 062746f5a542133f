using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class foe
    {
        // A record of a tuple list is read whole, without a field count: its closing part.
        public static void xxq(ISerializable item, BinaryReader reader) => item.DeserializeFooter(reader);
    }
}
