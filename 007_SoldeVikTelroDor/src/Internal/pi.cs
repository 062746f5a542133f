namespace SoldeVik.TelroDor.Internal;

internal static class pi
{
    public static int eek(PersistedState state) => state.Version;
}
