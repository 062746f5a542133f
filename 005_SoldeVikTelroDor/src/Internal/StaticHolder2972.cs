using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The columns and rows of a grid of square cells that covers a width and a height.
/// </summary>
internal static class StaticHolder2972
{
    public static Tuple<int, int> GetGridSize(double width, double height, double cellSize, int maxCount) => RasterExtensions.ComputeGridDimensions(width, height, cellSize, maxCount);
}
