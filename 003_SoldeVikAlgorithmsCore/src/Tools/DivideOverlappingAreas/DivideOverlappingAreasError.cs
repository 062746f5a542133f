/*
 * Negative error codes from -1 through -10, each naming one failure condition; casting any other
 * number gives an unnamed value.
 */
namespace SoldeVik.Algorithms.Core.Tools.DivideOverlappingAreas
{
    public enum DivideOverlappingAreasError
    {
        InternalError = -1,
        BadHoleSequence = -2,
        DegeneratedPolygon = -3,
        FixAnglesFailed = -4,
        FixGeometryFailed = -5,
        FixInversedGeometry = -6,
        TooBigGeometry = -7,
        PreventCycling = -8,
        BadXPointSequence = -9,
        InterExError = -10
    }
}
