/*
 * Converts map coordinates to column and row indices of a grid laid over an envelope, with row 0
 * along the top edge, and converts indices back to cell centres.
 */
using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class MapGrid
{
    private readonly int width;
    private readonly int height;
    private readonly Envelope gridExtent;

    public MapGrid(int width, int height, Envelope gridExtent)
    {
        this.width = width;
        this.height = height;
        this.gridExtent = gridExtent;
    }

    public int Width => this.width;
    public int Height => this.height;

    public Envelope Extent => this.gridExtent;

    public (int X, int Y) MapToCell(double x, double y)
    {
        double column = (x - gridExtent.XMin) / gridExtent.Width * width;
        double row = (-y + gridExtent.YMax) / gridExtent.Height * height;
        // Floor makes points left of or above the extent negative, and x at XMax gives a column
        // equal to width. For example, with XMin 0, Width 100 and 10 columns, x = 35 gives 3.5,
        // which becomes column 3.
        return ((int)Math.Floor(column), (int)Math.Floor(row));
    }

    public (double X, double Y) CellToMap(int x, int y)
    {
        // Column 3 of that grid maps back to 35, its centre.
        double xPos = (x + 0.5d) * gridExtent.Width / width + gridExtent.XMin;
        double yPos = (gridExtent.YMax) - (y + 0.5d) * gridExtent.Height / height;
        return (xPos, yPos);
    }
}
