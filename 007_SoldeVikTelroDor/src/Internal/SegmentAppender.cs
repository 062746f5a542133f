namespace SoldeVik.TelroDor.Internal;

internal static class SegmentAppender
{
    public static void Append(GpxLink link, string text) => link.Text = text;
}
