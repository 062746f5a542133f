/*
 * The kind code sent in a native-engine header: a shape kind (numbered as the algorithms
 * library's geometry types) or a processing stage.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal enum Stage
    {
        Header = 0,
        Point = 1,
        Multipoint = 4,
        Polyline = 5,
        Polygon = 6,
        Multipatch = 7,
        Multipart = 8,
        Polygons = 9,
        Final = 10,
        FinalMerge = 11
    }
}
