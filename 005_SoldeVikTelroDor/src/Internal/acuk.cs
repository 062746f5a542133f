namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the pixel of a map point.
/// </summary>
internal static class acuk
{
    public static (int, int) efoi(PixelGrid grid, double x, double y) => grid.ToPixel(x, y);
}
