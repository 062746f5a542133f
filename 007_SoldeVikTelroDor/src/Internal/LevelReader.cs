namespace SoldeVik.TelroDor.Internal;

internal static class LevelReader
{
    public static LevelKind Get(ResourceSession session) => session.Level;
}
