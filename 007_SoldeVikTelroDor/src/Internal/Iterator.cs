namespace SoldeVik.TelroDor.Internal;

internal static class Iterator
{
    public static void eoc(ResourceSession session, LoadMode state) => session.SetState(state);
}
