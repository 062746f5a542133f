namespace SoldeVik.TelroDor.Internal;

internal static class pc
{
    public static void edy(PersistedState state, int version) => state.Version = version;
}
