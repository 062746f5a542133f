namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a KML icon's address.
/// </summary>
internal static class acqo
{
    public static void efgq(Icon icon, string href) => icon.Href = href;
}
