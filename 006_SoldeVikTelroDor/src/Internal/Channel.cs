/*
 * The solver a native codec is opened for, numbered as the algorithms library's Solver.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal enum Channel
    {
        Default = 0,
        Geometry = 0,
        Features = 1,
        PolylineToPolygon = 2,
        PolylinesToPolygons = 3,
        Native = 4,
        PointsToPolylines = 6
    }
}
