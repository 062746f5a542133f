namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The KML encodings of the style modes: the member name in lower case ("normal", "random", "default", "hide").
/// </summary>
internal static class EnumUtilities
{
    public static string FromColorMode(ColorStyle.ColorMode2 mode) => mode.ToString().ToLowerInvariant();

    public static string FromDisplayMode(BalloonStyle.BalloonDisplayMode mode) => mode.ToString().ToLowerInvariant();
}
