namespace SoldeVik.TelroDor.Internal;

internal static class TextExtractor
{
    public static string Extract(GpxLink link) => link.Text;
}
