/*
 * Lists the algorithm kinds the library can name, from hulls and triangulations to center lines,
 * clustering and Thiessen variants.
 */
namespace SoldeVik.Algorithms.Core
{
    public enum Algorithm
    {
        ConcaveHull,
        ConvexHull,
        MST,
        Delaunay,
        DivideOverlappingAreas,
        Polygon2CenterLines,
        Polylines2Polygons,
        MinMaxPolygonWidth,
        GridFromPoints,
        OutsideCenterLines,
        LKH,
        Clusters,
        Thiessen,
        WeightedThiessen,
        DelaunayTriangulate
    }
}
