using System;

namespace SoldeVik.TelroDor.Internal
{
    // The kinds of dataset a field belongs to.
    [Flags]
    internal enum FieldFlags
    {
        None = 0,
        Point = 1,
        Polyline = 2,
        Polygon = 4,
        Raster = 8,
        Table = 16
    }
}
