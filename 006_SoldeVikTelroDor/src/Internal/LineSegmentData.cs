/*
 * A straight segment between two points.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LineSegmentData : Part
    {
        public LineSegmentData()
        {
        }

        public LineSegmentData(Point start, Point end)
        {
            Start = start;
            End = end;
        }
    }
}
