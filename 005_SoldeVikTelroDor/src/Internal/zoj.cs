namespace SoldeVik.TelroDor.Internal;

internal static class zoj
{
    public static bool dzcg(IMessageLog log) => log.HasErrors;
}
