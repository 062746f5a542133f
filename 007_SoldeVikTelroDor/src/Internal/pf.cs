using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class pf
{
    public static void eee(PersistedState state, BinaryWriter writer) => state.WriteTo(writer);
}
