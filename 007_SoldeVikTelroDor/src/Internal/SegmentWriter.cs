namespace SoldeVik.TelroDor.Internal;

internal static class SegmentWriter
{
    public static void Write(GpxLink link, string href) => link.Href = href;
}
