namespace SoldeVik.Algorithms.Core.Geometry
{
    public abstract class Segment
    {
        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }
    }

    public sealed class LineSegment : Segment
    {
        public LineSegment()
        {
        }

        public LineSegment(Point from, Point to)
        {
            StartPoint = from;
            EndPoint = to;
        }
    }

    public sealed class CircularArcSegment : Segment
    {
        /// <summary>
        /// A full circle: it starts and ends at the point due east of the centre.
        /// </summary>
        public CircularArcSegment(Point center, double radius, ArcOrientation orientation)
            : this(new Point(center.X + radius, center.Y), new Point(center.X + radius, center.Y), center, orientation, radius)
        {
        }

        public CircularArcSegment(Point start, Point end, Point center, ArcOrientation orientation, double radius)
        {
            StartPoint = start;
            EndPoint = end;
            CenterPoint = center;
            Orientation = orientation;
            Radius = radius;
        }

        public Point CenterPoint { get; }

        public double Radius { get; }

        public ArcOrientation Orientation { get; }
    }
}
