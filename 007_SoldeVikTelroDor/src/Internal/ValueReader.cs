namespace SoldeVik.TelroDor.Internal;

internal static class ValueReader
{
    public static string Read(GpxLink link) => link.Href;
}
