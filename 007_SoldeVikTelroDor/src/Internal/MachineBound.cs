namespace SoldeVik.TelroDor.Internal;

internal static class MachineBound
{
    public static bool Check(ResourceSession session) => session.IsLocked;
}
