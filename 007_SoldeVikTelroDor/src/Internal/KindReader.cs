namespace SoldeVik.TelroDor.Internal;

internal static class KindReader
{
    public static ItemKind Get(ResourceSession session) => session.Kind;
}
