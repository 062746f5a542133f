/*
 * A cubic Bezier segment and its two control points.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class BezierData : Segment2
    {
        public MapPoint2 PB1 { get; set; }

        public MapPoint2 PB2 { get; set; }
    }
}
