namespace SoldeVik.TelroDor.Internal;

internal static class ayg
{
    public static void gwe(IGpxLink link, string text) => link.Parse(text);
}
