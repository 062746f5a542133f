/*
 * A circular arc segment, or a full circle.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ArcData : Segment2
    {
        /// <summary>
        /// A full circle: it starts and ends at the point due east of the centre.
        /// </summary>
        public ArcData(MapPoint2 center, double radius, ByteOrderKind orientation)
            : this(new MapPoint2(center.X + radius, center.Y), new MapPoint2(center.X + radius, center.Y), center, orientation, radius)
        {
            IsCircle = true;
        }

        public ArcData(MapPoint2 start, MapPoint2 end, MapPoint2 center, ByteOrderKind orientation, double radius)
        {
            StartPoint = start;
            EndPoint = end;
            Center = center;
            Orientation = orientation;
            Radius = radius;
        }

        public MapPoint2 Center { get; }

        public double Radius { get; }

        public ByteOrderKind Orientation { get; }

        public bool IsCircle { get; }
    }
}
