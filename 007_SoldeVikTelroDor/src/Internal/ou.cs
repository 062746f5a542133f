namespace SoldeVik.TelroDor.Internal;

internal static class ou
{
    public static string edi(PersistedState state) => state.Label;
}
