/*
 * Option flags with power-of-two values, so several can be combined in one integer; for example,
 * 1|4 = 5.
 */
namespace SoldeVik.Algorithms.Core.Interop
{
    public enum AlgoOptionsFlags
    {
        FillHoles = 1,
        ClustersAllowed = 2,
        HolesAllowed = 4,
        ExtentPresent = 8,
        AllPointCountPresent = 16,
        LinearApproximatePolygon = 32,
        InterpolateMode = 64,
        closedTspFlag = 128,
        clusterTspFlag = 256,
    }
}
