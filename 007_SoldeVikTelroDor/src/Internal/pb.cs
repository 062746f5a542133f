namespace SoldeVik.TelroDor.Internal;

internal static class pb
{
    public static void edw(PersistedState state, string label) => state.Label = label;
}
