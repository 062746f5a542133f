namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Converts a size in screen pixels (96 a inch) to points (72 a inch).
/// </summary>
internal static class SymbolSizeConverter
{
    public static double PixelsToPoints(double pixels) => pixels * 72.0 / 96.0;
}
