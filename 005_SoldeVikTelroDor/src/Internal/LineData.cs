/*
 * A straight segment.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LineData : Segment2
    {
        public LineData()
        {
        }

        public LineData(MapPoint2 from, MapPoint2 to)
        {
            StartPoint = from;
            EndPoint = to;
        }
    }
}
