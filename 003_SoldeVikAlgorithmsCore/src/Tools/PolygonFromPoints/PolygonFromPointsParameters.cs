/*
 * Holds the one option that adds bit 256 to the points-to-polygon header.
 */
namespace SoldeVik.Algorithms.Core.Tools.PolygonFromPoints
{
    public sealed class PolygonFromPointsParameters
    {
        public bool AllowClusters { get; set; }
    }
}
