/*
 * Options mapped to header flag bits: CloseLine 128, AllowClusters 256.
 */
namespace SoldeVik.Algorithms.Core.Tools.PolylineFromPoints
{
    public sealed class PolylineFromPointsParameters
    {
        public bool CloseLine { get; set; }

        public bool AllowClusters { get; set; }
    }
}
