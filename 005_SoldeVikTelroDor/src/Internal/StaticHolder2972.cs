using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The columns and rows of a grid of square cells that covers a width and a height (at least one each, at most the limit).
/// </summary>
internal static class StaticHolder2972
{
    public static Tuple<int, int> GetGridSize(double width, double height, double cellSize, int maxCount)
    {
        if (cellSize <= 0d)
            throw new ArgumentOutOfRangeException(nameof(cellSize));
        int columns = (int)Math.Min(maxCount, Math.Max(1d, Math.Ceiling(width / cellSize)));
        int rows = (int)Math.Min(maxCount, Math.Max(1d, Math.Ceiling(height / cellSize)));
        return Tuple.Create(columns, rows);
    }
}
