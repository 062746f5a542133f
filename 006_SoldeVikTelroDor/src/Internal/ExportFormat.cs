/*
 * The algorithm a native codec call runs, numbered as the algorithms library's Algorithm.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal enum ExportFormat
    {
        Default = 0,
        Geometry = 1,
        Native = 2,
        Markers = 11,
        Binary = 4,
        Polygon = 5,
        Polygons = 6,
        PolylineFeatures = 4,
        Polylines = 10,
        Polyline = 12,
        PointSet = 8,
        Object = 6,
        Compressed = 5,
        TupleList = 7,
        IntegerList = 6,
        Settings = 0
    }
}
