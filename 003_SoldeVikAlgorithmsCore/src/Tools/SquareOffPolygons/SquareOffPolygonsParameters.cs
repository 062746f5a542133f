/*
 * XYTolerance sets the minimum vertex spacing at one hundredth of its value; MaxDelta bounds angle
 * snapping and alignment shifts, in radians.
 */
namespace SoldeVik.Algorithms.Core.Tools.SquareOffPolygons
{
    public sealed class SquareOffPolygonsParameters
    {
        public double XYTolerance { get; set; }
        public double MaxDelta { get; set; }

        public SquareOffPolygonsParameters()
        {
        }
    }
}
