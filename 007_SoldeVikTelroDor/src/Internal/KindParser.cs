namespace SoldeVik.TelroDor.Internal;

internal static class KindParser
{
    public static ValueKind Parse(ResourceSession session, string text) => session.ParseKind(text);
}
