namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the map point of a pixel.
/// </summary>
internal static class acvu
{
    public static (double, double) efrc(PixelGrid grid, int column, int row) => grid.ToMapCoordinates(column, row);
}
