/*
 * A circular arc segment, or a full circle given by its centre and radius.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ArcSegmentData : Part
    {
        public ArcSegmentData(Point center, double radius, Presence orientation)
        {
            CenterPoint = center;
            Radius = radius;
            Orientation = orientation;
            IsCircle = true;
        }

        public ArcSegmentData(Point start, Point end, Point center, Presence orientation, double radius)
        {
            Start = start;
            End = end;
            CenterPoint = center;
            Orientation = orientation;
            Radius = radius;
        }

        public Point CenterPoint { get; }

        public double Radius { get; }

        public Presence Orientation { get; }

        public bool IsCircle { get; }
    }
}
