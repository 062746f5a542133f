/*
 * Lists solver kinds; seven of its eight names also appear in Algorithm.
 */
namespace SoldeVik.Algorithms.Core
{
    public enum Solver
    {
        ConcaveHull,
        DivideOverlappingAreas,
        Polygon2CenterLines,
        Polylines2Polygons,
        GridFromPoints,
        OutsideCenterLines,
        LKH,
        SplitToComponents
    }
}
