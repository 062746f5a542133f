/*
 * A cubic Bezier segment: end points and two control points.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class BezierSegmentData : Part
    {
        public Point ControlPoint1 { get; set; }

        public Point ControlPoint2 { get; set; }
    }
}
