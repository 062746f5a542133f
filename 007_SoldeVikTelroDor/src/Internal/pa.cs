using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal static class pa
{
    public static void edu(PersistedState state, BinaryReader reader) => state.ReadFrom(reader);
}
